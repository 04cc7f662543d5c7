/*
 * Reports an exception to a remote SOAP exceptions service, together with device and application
 * details and a board string from the caller. HandleException gathers values from
 * ExtendedPropertyHelper and the exception into a HandleExceptionRequestBody. It then sends that
 * body's fields through an asynchronous call whose completion handler does nothing. Reporting is
 * fire-and-forget: no result is read, and any failure while building or sending the report is
 * swallowed, so callers can use it inside their own catch blocks.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Blackboard_Calculator_WP7.ServiceReferenceExceptions;
using System.Windows.Resources;
using Microsoft.Phone.Info;
using Blackboard_Calculator_WP7.Units;
using Microsoft.Live;
using Microsoft.Phone.Net.NetworkInformation;
using Microsoft.Phone.Controls;
using System.Diagnostics;
using System.Reflection;

namespace Blackboard_Calculator_WP7.BusinessLogic
{
    public class HandleExceptionHelper
    {
        /// <summary>
        /// The board argument goes to the request body as its last constructor value; the shown
        /// caller passes the serialized board at the time of the failure.
        /// </summary>
        public static void HandleException(Exception ex, string board)
        {
            if (ex == null)
            {
                return;
            }

            try
            {
                // Application id, locale, source and target site name are sent as empty strings.
                // Only the message of the immediate inner exception is kept, so exceptions nested
                // deeper are not reported.
                HandleExceptionRequestBody request = new HandleExceptionRequestBody(ExtendedPropertyHelper.DeviceUniqueID,
                                                                                    ExtendedPropertyHelper.DeviceName,
                                                                                    ExtendedPropertyHelper.WindowsLiveAnonymousID,
                                                                                    string.Empty,
                                                                                    ExtendedPropertyHelper.AssemblyVersion.ToString(),
                                                                                    ExtendedPropertyHelper.DeviceFirmwareVersion,
                                                                                    ExtendedPropertyHelper.DeviceHardwareVersion,
                                                                                    ExtendedPropertyHelper.DeviceTotalMemory.ToString(),
                                                                                    string.Empty,
                                                                                    ex.Message,
                                                                                    string.Empty,
                                                                                    ex.StackTrace,
                                                                                    string.Empty,
                                                                                    ex.InnerException != null ? ex.InnerException.Message.ToString() : string.Empty,
                                                                                    board);

                ExceptionsServiceSoapClient exceptionsClient = new ExceptionsServiceSoapClient();

                // A new client is created for each report, and the handler is subscribed before
                // the asynchronous call starts so the completion event already has a listener.
                exceptionsClient.HandleExceptionCompleted += new EventHandler<HandleExceptionCompletedEventArgs>(exceptionsClient_HandleExceptionCompleted);
                // Every argument is read back from the request object, which is also passed as the
                // final argument of the asynchronous call.
                exceptionsClient.HandleExceptionAsync(request.DeviceUniqueId,
                                                      request.DeviceName,
                                                      request.UserLiveID,
                                                      request.ApplicationID,
                                                      request.ApplicationVersion,
                                                      request.DeviceFirmwareVersion,
                                                      request.DeviceHardwareVersion,
                                                      request.DeviceTotalMemory,
                                                      request.DeviceLocale,
                                                      request.Message,
                                                      request.Source,
                                                      request.StackTrace,
                                                      request.TargetSiteName,
                                                      request.InnerException,
                                                      request.CustomData,
                                                      request);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Ignores the outcome, so a failed report is neither retried nor surfaced.
        /// </summary>
        public static void exceptionsClient_HandleExceptionCompleted(object sender, HandleExceptionCompletedEventArgs args)
        {

        }

    }
}
