using System;
using System.ServiceModel;
using Blackboard_Calculator_WP7.ServiceReferenceExport;
using Blackboard_Calculator_WP7.TextResources;
using Microsoft.Phone.Tasks;
using System.Windows;

namespace Blackboard_Calculator_WP7.BusinessLogic
{
    /// <summary>
    /// Sends an export to the export web service and opens the address it answers with in the
    /// browser.
    /// </summary>
    public class HandleExportHelper
    {
        /// <summary>
        /// Handles click on export menu option
        /// </summary>
        public static void HandleExport(String content)
        {
            // Only failures while starting the call land in this catch; errors of the call itself
            // arrive in exportClient_ExportFileCompleted.
            try
            {
                // Create WCF exportClient

                ExportServiceSoapClient exportClient = new ExportServiceSoapClient();

                // Assign the method we want to use as callback when the async operation has completed.
                exportClient.ExportFileCompleted +=
                    new EventHandler<ExportFileCompletedEventArgs>(exportClient_ExportFileCompleted);
                
                // Start the export asynchronously
                exportClient.ExportFileAsync(content);
            }
            catch
            {
                // True hides the progress message ElementExport showed before calling this.
                Controller.SwitchScroller(true);
                ErrorManager.HandleServiceError();
            }

        }

        /// <summary>
        /// Handles export event
        /// </summary>
        public static void exportClient_ExportFileCompleted(object sender, ExportFileCompletedEventArgs args)
        {
            // Show drawing canvas
            Controller.SwitchScroller(true);

            // Show export results
            try
            {
                // Reading Result throws when the call failed, and the Uri constructor throws on a
                // result that isn't an absolute address; both end in the catch below.
                new WebBrowserTask() { Uri = new System.Uri(args.Result) }.Show();
            }
            catch(Exception exception)
            {
                MessageBox.Show(AppResources.ErrorMessage);
                // The current board goes along with the exception as serialized text.
                HandleExceptionHelper.HandleException(exception, Controller.Board.Serialize());
            }
        }
    }
}
