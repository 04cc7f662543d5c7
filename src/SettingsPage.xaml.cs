/*
 * Shows and edits the calculator's rounding precision and exit-confirmation settings, clears
 * stored data, and backs up or restores the board through SkyDrive with Live Connect. A backup or
 * restore click passes its checks, shows the progress panel, then calls LoginAsync with the chosen
 * SkyDriveOperations value as user state. authClient_LoginCompleted reads that value back and
 * either uploads the board text or lists the SkyDrive files. A restore then finds the backup file
 * by name, downloads it and rebuilds the board. The OperationInProgress flag is set by
 * ShowProgressBar and cleared by HideProgressBar, and it blocks the other buttons, the slider and
 * the back key while an operation runs.
 */
using System;
using System.Windows;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Live;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.ComponentModel;
using Blackboard_Calculator_WP7.BusinessLogic;
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7
{
    public partial class SettingsPage : PhoneApplicationPage
    {

        /// <summary>
        /// Shared busy flag; only ShowProgressBar and HideProgressBar change it after construction.
        /// </summary>
        private bool OperationInProgress { get; set; }
        /// <summary>
        /// Replaced with a new client on each successful login, so the later Get, Upload and
        /// Download handlers use the latest session.
        /// </summary>
        private LiveConnectClient client;
        private LiveAuthClient authClient = new LiveAuthClient(Settings.LiveConnectClientId);

        public SettingsPage()
        {
            InitializeComponent();
            VideoList.ShowVideoList();
            // Settings are loaded into the controls here, before OperationInProgress is set to
            // false.
            LoadSettings();
            OperationInProgress = false;
            // The login handler is attached once here, and every backup or restore reuses it.
            authClient.LoginCompleted += new EventHandler<LoginCompletedEventArgs>(authClient_LoginCompleted);
            DataContext = this;
        }

        public void LoadSettings()
        {
            SliderRoundingPrecision.Value = Settings.RoundingPrecision;
            toggleSwitchConfirmExit.IsChecked = Settings.ConfirmationOnExit;
        }

        private void ButtonClearStoredData_Click(object sender, RoutedEventArgs e)
        {
            if (!OperationInProgress)
            {
                // Resets settings and clears the board and history, then reloads the controls so
                // they show the reset values.
                Settings.Reset();
                Controller.ClearBoard();
                Controller.ClearHistoryButtonClicked();
                LoadSettings();
            }
        }

        private void ButtonReview_Click(object sender, RoutedEventArgs e)
        {
            if (!OperationInProgress)
            {
                Controller.ReviewApplication();
            }
        }

        private void ButtonBackup_Click(object sender, RoutedEventArgs e)
        {

            // When IsTrial(false) returns false, the work is handed to Controller.PaidOptionChosen
            // and the backup does not start.
            if (!Settings.IsTrial(false))
            {
                Controller.PaidOptionChosen();
                return;
            }

            if (!OperationInProgress)
            {
                if (!Settings.NetworkIsAvailable)
                {
                    ErrorManager.HandleNoInternetConnectionError();
                    return;
                }

                try
                {
                    ShowProgressBar(SkyDriveOperations.Backup);

                    List<string> scopes = new List<string>();
                    // Asks for SkyDrive read and update permission, which the upload needs.
                    scopes.Add("wl.skydrive");
                    scopes.Add("wl.skydrive_update");
                    authClient.LoginAsync(scopes, SkyDriveOperations.Backup);
                }
                catch
                {
                    HideProgressBar();
                    ErrorManager.HandleServiceError();
                }
            }

        }

        private void ButtonRestore_Click(object sender, RoutedEventArgs e)
        {

            if (!Settings.IsTrial(false))
            {
                Controller.PaidOptionChosen();
                return;
            }

            if (!OperationInProgress)
            {
                if (!Settings.NetworkIsAvailable)
                {
                    ErrorManager.HandleNoInternetConnectionError();
                    return;
                }

                try
                {
                    // Restore goes ahead only while the progress panel is collapsed (height 0) and
                    // the user presses OK in the confirmation box.
                    if (PanelProgress.Height == 0 && MessageBox.Show(AppResources.RestoreConfirmationMessage, string.Empty, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    {
                        ShowProgressBar(SkyDriveOperations.Restore);
                        List<string> scopes = new List<string>();
                        scopes.Add("wl.skydrive");
                        scopes.Add("wl.skydrive_update");
                        authClient.LoginAsync(scopes, SkyDriveOperations.Restore);
                    }

                }
                catch
                {
                    HideProgressBar();
                    ErrorManager.HandleServiceError();
                }
            }

        }

        public void authClient_LoginCompleted(object sender, LoginCompletedEventArgs args)
        {
            // Any status other than Connected hides the progress panel with no error message.
            if (args.Status == LiveConnectSessionStatus.Connected)
            {
                client = new LiveConnectClient(args.Session);

                // UserState is the SkyDriveOperations value passed to LoginAsync, so it tells this
                // handler which operation the user asked for.
                if ((SkyDriveOperations)args.UserState == SkyDriveOperations.Backup)
                {
                    client.UploadCompleted += new EventHandler<LiveOperationCompletedEventArgs>(client_UploadCompleted);

                    // The board's backup text is encoded as UTF-8 bytes for the upload.
                    byte[] fileBytes = UTF8Encoding.UTF8.GetBytes(Controller.Board.Backup());

                    MemoryStream fileStream = new MemoryStream(fileBytes);
                    // Sends the bytes to the root SkyDrive folder under Settings.BackupFileName,
                    // with overwrite set to true so an earlier backup is replaced.
                    client.UploadAsync("me/skydrive", Settings.BackupFileName, true, fileStream, null);
                   
                }
                else if ((SkyDriveOperations)args.UserState == SkyDriveOperations.Restore)
                {
                    client.GetCompleted += new EventHandler<LiveOperationCompletedEventArgs>(clientReadFolder_GetCompleted);
                    client.GetAsync("me/skydrive/files");
                }
            }
            else
            {
                HideProgressBar();
            }
        }

        public void clientReadFolder_GetCompleted(object sender, LiveOperationCompletedEventArgs args)
        {
            if (args.Result != null)
            {
                string fileId = null;

                // Takes the first value of the result dictionary as the list of file entries, each
                // one a dictionary with type, name and id keys.
                List<object> data = args.Result.Values.First() as List<object>;

                foreach (object item in data)
                {
                    Dictionary<string, object> file = item as Dictionary<string, object>;
                    // The first entry that is a file with the backup name wins, and the search
                    // stops there.
                    if (Convert.ToString(file["type"]) == "file" && Convert.ToString(file["name"]) == Settings.BackupFileName)
                    {
                        fileId = Convert.ToString(file["id"]);
                        break;
                    }
                }

                if (!string.IsNullOrEmpty(fileId))
                {
                    client.DownloadCompleted += new EventHandler<Microsoft.Live.LiveDownloadCompletedEventArgs>(clientFile_DownloadCompleted);
                    // The "/content" suffix on the file id asks for the file's bytes rather than
                    // its metadata.
                    client.DownloadAsync(fileId + "/content");
                }
                else
                {
                    MessageBox.Show(AppResources.NoBackupMessage);
                    HideProgressBar();
                }
            }
            else
            {
                ErrorManager.HandleServiceError();
                HideProgressBar();
            }
        }

        public void client_UploadCompleted(object sender, LiveOperationCompletedEventArgs args)
        {
            // A failed upload is reported, but the progress panel is hidden either way.
            if (args.Error != null)
            {
                ErrorManager.HandleServiceError();
            }

            HideProgressBar();
        }

        public void clientFile_DownloadCompleted(object sender, LiveDownloadCompletedEventArgs args)
        {
            try
            {
                // The downloaded stream is read whole as text, in the same form that Board.Backup
                // produced.
                StreamReader reader = new StreamReader(args.Result);
                string backup = reader.ReadToEnd();
                reader.Close();

                // The board is replaced only if Board.Restore succeeds; any exception in reading
                // or parsing gives a service error and leaves the old board.
                Controller.Board = Board.Restore(backup);
                Controller.DrawBoard();
            }
            catch
            {
                ErrorManager.HandleServiceError();
            }

            // Runs after success or failure, so the panel is always closed and the controls are
            // refreshed.
            HideProgressBar();
            LoadSettings();
        }

        public void ShowProgressBar(SkyDriveOperations operationInProgress)
        {
            // The guard keeps a second call from restarting the show animation or changing the
            // label while busy.
            if (!OperationInProgress)
            {
                OperationInProgress = true;
                TextBlockOperationInProgress.Text = operationInProgress == SkyDriveOperations.Backup ? AppResources.BackupInProgress : AppResources.RestoreInProgress;
                pBarIndetermined.IsIndeterminate = true;
                PanelProgressShowStoryBoard.Begin();
            }
        }

        public void HideProgressBar()
        {
            // Hiding runs only when busy, so repeated calls from several error paths start the
            // hide animation once.
            if (OperationInProgress)
            {
                OperationInProgress = false;
                pBarIndetermined.IsIndeterminate = false;
                PanelProgressHideStoryBoard.Begin();
            }
        }

        public void SliderRoundingPrecision_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> args)
        {
            if (!OperationInProgress)
            {
                // Convert.ToInt32 rounds to the nearest integer and sends halves to the even
                // number: 2.5 becomes 2 and 3.5 becomes 4.
                Settings.RoundingPrecision = Convert.ToInt32(args.NewValue);
                TextBlockRoundingPrecision.Text = Convert.ToString(Settings.RoundingPrecision);
            }
        }

        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the back navigation keeps the page alive until the Live callbacks finish.
            if (OperationInProgress)
            {
                e.Cancel = true;
            }

            base.OnBackKeyPress(e);
        }

        private void toggleSwitchConfirmExit_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable, and a null value is stored as true.
            Settings.ConfirmationOnExit = toggleSwitchConfirmExit.IsChecked.GetValueOrDefault(true);
        }
    }
}
