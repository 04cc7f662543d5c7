// Stand-in for the Live SDK for Windows Phone (Microsoft.Live): sign-in always connects; SkyDrive is a local folder of the phone's.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows;

namespace Microsoft.Live
{
    public enum LiveConnectSessionStatus { Unknown, Connected, NotConnected }

    public sealed class LiveConnectSession
    {
        internal LiveConnectSession() { }
    }

    public sealed class LoginCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal LoginCompletedEventArgs(LiveConnectSessionStatus status, LiveConnectSession session, object userState) : base(null, false, userState)
        {
            Status = status;
            Session = session;
        }

        public LiveConnectSessionStatus Status { get; }
        public LiveConnectSession Session { get; }
    }

    public sealed class LiveOperationCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal LiveOperationCompletedEventArgs(IDictionary<string, object> result, Exception error, object userState) : base(error, false, userState)
        {
            Result = result;
        }

        public IDictionary<string, object> Result { get; }
    }

    public sealed class LiveDownloadCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal LiveDownloadCompletedEventArgs(Stream result, Exception error, object userState) : base(error, false, userState)
        {
            Result = result;
        }

        public Stream Result { get; }
    }

    public sealed class LiveAuthClient
    {
        public LiveAuthClient(string clientId) { }

        public event EventHandler<LoginCompletedEventArgs> LoginCompleted;

        /// <summary>
        /// Sign-in in this stub never contacts the service or shows a page. It ignores the client
        /// ID and the scopes and always reports Connected with an empty session, unlike the Live
        /// SDK, which runs the account sign-in and can report NotConnected.
        /// </summary>
        public void LoginAsync(IEnumerable<string> scopes, object userState)
        {
            Console.WriteLine("[Live] signed in (" + string.Join(", ", scopes) + ")");
            LiveConnectClient.Post(() => LoginCompleted?.Invoke(this, new LoginCompletedEventArgs(LiveConnectSessionStatus.Connected, new LiveConnectSession(), userState)));
        }
    }

    public sealed class LiveConnectClient
    {
        public LiveConnectClient(LiveConnectSession session) { }

        // The user's SkyDrive: skydrive/ in the phone's folder.
        public static string SkyDriveFolder => Path.Combine(IsolatedStorageSettings.Folder, "skydrive");

        public event EventHandler<LiveOperationCompletedEventArgs> UploadCompleted;
        public event EventHandler<LiveOperationCompletedEventArgs> GetCompleted;
        public event EventHandler<LiveDownloadCompletedEventArgs> DownloadCompleted;

        internal static void Post(Action action) => Deployment.Current.Dispatcher.BeginInvoke(action);

        /// <summary>
        /// The folder path is ignored here, so every upload goes into the one local skydrive folder
        /// under its bare file name.
        /// </summary>
        public void UploadAsync(string path, string fileName, bool overwriteExisting, Stream inputStream, object userState)
        {
            Exception error = null;
            var file = Path.Combine(SkyDriveFolder, Path.GetFileName(fileName));
            try
            {
                Directory.CreateDirectory(SkyDriveFolder);
                if (!overwriteExisting && File.Exists(file)) throw new IOException("The file exists: " + fileName);
                using (var output = File.Create(file)) inputStream.CopyTo(output);
                Console.WriteLine("[Live] uploaded " + file);
            }
            catch (Exception e) { error = e; }
            var result = new Dictionary<string, object> { { "id", "file." + fileName }, { "name", fileName } };
            Post(() => UploadCompleted?.Invoke(this, new LiveOperationCompletedEventArgs(error == null ? result : null, error, userState)));
        }

        /// <summary>
        /// Any path other than me/skydrive/files gives an empty data list and no error in this
        /// stub, whereas the Live SDK fetches whatever object the path names.
        /// </summary>
        public void GetAsync(string path)
        {
            var data = new List<object>();
            if (path == "me/skydrive/files" && Directory.Exists(SkyDriveFolder))
                foreach (var file in Directory.GetFiles(SkyDriveFolder))
                    data.Add(new Dictionary<string, object> { { "id", "file." + Path.GetFileName(file) }, { "name", Path.GetFileName(file) }, { "type", "file" } });
            Post(() => GetCompleted?.Invoke(this, new LiveOperationCompletedEventArgs(new Dictionary<string, object> { { "data", data } }, null, null)));
        }

        public void DownloadAsync(string path)
        {
            Stream result = null;
            Exception error = null;
            try
            {
                var id = path.EndsWith("/content") ? path.Substring(0, path.Length - 8) : path;
                result = new MemoryStream(File.ReadAllBytes(Path.Combine(SkyDriveFolder, Path.GetFileName(id.StartsWith("file.") ? id.Substring(5) : id))));
                Console.WriteLine("[Live] downloaded " + id);
            }
            catch (Exception e) { error = e; }
            Post(() => DownloadCompleted?.Invoke(this, new LiveDownloadCompletedEventArgs(result, error, null)));
        }
    }
}
