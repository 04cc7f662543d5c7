using System.Windows.Controls;

namespace Blackboard_Calculator_WP7.BusinessLogic
{
    /// <summary>
    /// Wrapper for phone keyboard
    /// </summary>
    public class Keyboard
    {
        /// <summary>
        /// To which mode is keyboard set
        /// </summary>
        public KeyboardModes ActiveMode { get; set; }
    }
}
