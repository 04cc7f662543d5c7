/*
 * Sets up the phone frame and a global exception handler, and saves the current board and unit
 * preferences to isolated storage when the app is deactivated, closed or hits an unhandled
 * exception. The constructor subscribes the handler, loads XAML and builds the frame in that
 * order. The frame becomes the visual root only after its first navigation completes. The three
 * save paths write the same two settings and then flush them.
 */
using System.Diagnostics;
using System.Resources;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

using Blackboard_Calculator_WP7.BusinessLogic;
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7
{
    public partial class App : Application
    {
        public PhoneApplicationFrame RootFrame { get; private set; }

        public App()
        {
            // Subscribing before InitializeComponent lets exceptions raised while the XAML loads
            // reach the handler too.
            UnhandledException += Application_UnhandledException;    //Global handler for uncaught exceptions. 
            InitializeComponent();
            InitializePhoneApplication();

            // These settings apply only under a debugger: a frame rate overlay, and no idle lock
            // that would deactivate the app mid-session.
            if (Debugger.IsAttached)
            {
                Application.Current.Host.Settings.EnableFrameRateCounter = true;
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }

        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            try
            {
                // A failure while serializing or saving is swallowed so deactivation still
                // proceeds; the board is then left as last saved.
                Settings.CurrentBoard = Controller.Board.Serialize();
                Settings.OperationUnitPreferences = BusinessLogic.Board.SerializeUnitOperationPreferences();
                IsolatedStorageSettings.ApplicationSettings.Save();
            }
            catch { }
        }

        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            try
            {
                // Same save as on deactivation, because closing does not raise Deactivated first.
                Settings.CurrentBoard = Controller.Board.Serialize();
                Settings.OperationUnitPreferences = BusinessLogic.Board.SerializeUnitOperationPreferences();
                IsolatedStorageSettings.ApplicationSettings.Save();
            }
            catch { }
        }

        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            { Debugger.Break(); }
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
            { Debugger.Break(); }

            if (e.ExceptionObject != null)
            {
                // The board is serialized for the report before ClearBoard so it reflects the
                // state at the failure. Handled keeps the app running on a fresh board.
                HandleExceptionHelper.HandleException(e.ExceptionObject, Controller.Board.Serialize());
                Controller.ClearBoard();
                Controller.OnBoardChanged();
                e.Handled = true;
            }

            try
            {
                // This runs after ClearBoard, so the saved board is the cleared one rather than
                // the one that failed.
                Settings.CurrentBoard = Controller.Board.Serialize();
                Settings.OperationUnitPreferences = BusinessLogic.Board.SerializeUnitOperationPreferences();
                IsolatedStorageSettings.ApplicationSettings.Save();
            }
            catch { }
        }

        #region Phone application initialization

        // Avoid double-initialization
        private bool phoneApplicationInitialized = false;

        // Do not add any additional code to this method
        private void InitializePhoneApplication()
        {
            // The flag guards against building and wiring a second frame.
            if (phoneApplicationInitialized)
                return;

            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            phoneApplicationInitialized = true;
        }

        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Assigning RootVisual here, not in the constructor, keeps the splash screen up until
            // the first page has navigated in.
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;
            // Unsubscribing makes this one-time setup.
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
