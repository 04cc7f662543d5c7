using System.Windows;
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.BusinessLogic
{
    /// <summary>
    /// Both handlers block on a modal MessageBox, so they must run on the UI thread. They neither
    /// log nor rethrow.
    /// </summary>
    public class ErrorManager
    {
        /// <summary>
        /// Shows error caused by exceptions where thrown in server-side
        /// </summary>
        public static void HandleServiceError()
        {
		    MessageBox.Show(AppResources.ErrorMessage);
        }

        /// <summary>
        /// Shows error of not existing internet connection
        /// </summary>
        public static void HandleNoInternetConnectionError()
        {
            MessageBox.Show(AppResources.NoInternetConnection);
        }
    }
}
