using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.BusinessLogic
{
    /// <summary>
    /// Instance of viewmodel, which is contained in application resources
    /// </summary>
    public class LocalizedResources
    {
        /// <summary>
        /// Created once per instance and returned unchanged by Resources, so every binding through
        /// it reads the same AppResources object.
        /// </summary>
        private AppResources resources = new AppResources();

        public LocalizedResources()
        {
        }

        /// <summary>
        /// the instance of AppResource
        /// </summary>
        public AppResources Resources
        {
            get
            {
                return resources;
            }
        }
    }
}
