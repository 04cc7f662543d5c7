using System.Collections.Generic;
using System.Globalization;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Marketplace;
using Microsoft.Phone.Net.NetworkInformation;

namespace Blackboard_Calculator_WP7.BusinessLogic
{
    /// <summary>
    /// Application settings, the changeable ones kept in the isolated storage
    /// </summary>
    public static class Settings
    {
        #region Values

        /// <summary>
        /// Shown instead of a result which can't be counted
        /// </summary>
        public static readonly string ErrorResult = "Error";

        public static readonly string ResultSeparator = "= ";
        public static readonly string InSeparator = "(";
        public static readonly string OutSeparator = ")";
        public static readonly string ArgumentsSeparator = ";";

        public static readonly double EqualSignFontSize = 32;

        /// <summary>
        /// Distance from the screen's edge an element being worked on is kept
        /// </summary>
        public static readonly double EndOfScreenBufferSize = 20;

        /// <summary>
        /// Controller.ClearOlderHistory drops history elements stamped at or before now minus this
        /// many days.
        /// </summary>
        public static readonly int HistoryDaysSaved = 30;

        public static readonly string BackupFileName = "BlackboardCalculatorBackup.xml";

        public static readonly string LiveConnectClientId = "0000000000000000";

        /// <summary>
        /// Marketplace id of the full version (used by a free version only)
        /// </summary>
        public static readonly string AppId = "00000000-0000-0000-0000-000000000000";

        /// <summary>
        /// When false, NavigateToMarketPlaceForPurchase leaves the detail task without a content id
        /// and AppId is not used.
        /// </summary>
        public static readonly bool IsFreeVersion = false;

        /// <summary>
        /// Demo videos: name and address
        /// </summary>
        public static readonly List<KeyValuePair<string, string>> DemoVideos = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("Expressions", "http://www.example.com/videos/expressions.mp4"),
            new KeyValuePair<string, string>("Grids", "http://www.example.com/videos/grids.mp4"),
            new KeyValuePair<string, string>("Units", "http://www.example.com/videos/units.mp4")
        };

        /// <summary>
        /// Culture the numbers are written and read in
        /// </summary>
        public static CultureInfo UICulture
        {
            // Read on every call, so it follows a culture change while the app runs; text written
            // in one culture may not parse back in another.
            get { return CultureInfo.CurrentCulture; }
        }

        public static bool NetworkIsAvailable
        {
            get { return NetworkInterface.GetIsNetworkAvailable(); }
        }

        #endregion

        #region Stored settings

        /// <summary>
        /// Cache of the stored history. Null means it is read again on the next get, which Reset
        /// relies on.
        /// </summary>
        private static History history;

        public static string CurrentBoard
        {
            get { return Read("CurrentBoard", string.Empty); }
            set { Write("CurrentBoard", value); }
        }

        public static string OperationUnitPreferences
        {
            get { return Read("OperationUnitPreferences", string.Empty); }
            set { Write("OperationUnitPreferences", value); }
        }

        /// <summary>
        /// Boards kept in history; stored again each time it is set
        /// </summary>
        public static History History
        {
            get
            {
                if (history == null)
                {
                    // Nothing stored yet reads as an empty string, which deserializes to an empty
                    // History.
                    history = History.Deserialize(Read("History", string.Empty));
                }
                return history;
            }
            set
            {
                history = value;
                // The whole history is serialized and written on every set, so value must not be
                // null.
                Write("History", value.Serialize());
            }
        }

        /// <summary>
        /// Number of decimals a result is shown with
        /// </summary>
        public static int RoundingPrecision
        {
            // 2 until the user stores a value.
            get { return Read("RoundingPrecision", 2); }
            set { Write("RoundingPrecision", value); }
        }

        public static bool ConfirmationOnExit
        {
            get { return Read("ConfirmationOnExit", true); }
            set { Write("ConfirmationOnExit", value); }
        }

        /// <summary>
        /// Asks for a review on exit once: reading it as true marks it as asked
        /// </summary>
        public static bool ReviewDialogOnExit
        {
            get
            {
                // The first read that sees true stores false, so only one caller gets true; a
                // later read returns false.
                bool value = Read("ReviewDialogOnExit", true);
                if (value)
                {
                    Write("ReviewDialogOnExit", false);
                }
                return value;
            }
            set { Write("ReviewDialogOnExit", value); }
        }

        public static bool ShowWatchDemoOption
        {
            get { return Read("ShowWatchDemoOption", true); }
            set { Write("ShowWatchDemoOption", value); }
        }

        /// <summary>
        /// Removes all stored settings
        /// </summary>
        public static void Reset()
        {
            // Clearing also drops the stored history, so the cached copy is dropped too; Save
            // writes the cleared settings at once.
            IsolatedStorageSettings.ApplicationSettings.Clear();
            history = null;
            IsolatedStorageSettings.ApplicationSettings.Save();
        }

        private static T Read<T>(string key, T defaultValue)
        {
            T value;
            return IsolatedStorageSettings.ApplicationSettings.TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Only changes the in-memory settings; nothing here calls Save.
        /// </summary>
        private static void Write(string key, object value)
        {
            IsolatedStorageSettings.ApplicationSettings[key] = value;
        }

        #endregion

        #region Licence

        /// <summary>
        /// Whether a feature may be used: with the full licence, or in trial if the feature is open in trial
        /// </summary>
        public static bool IsTrial(bool featureInTrial)
        {
            // True means the feature may be used, not that the app runs as a trial, e.g.
            // IsTrial(false) is true only with a full licence.
            return featureInTrial || !new LicenseInformation().IsTrial();
        }

        /// <summary>
        /// Whether a feature open in trial may be used
        /// </summary>
        public static bool IsTrial()
        {
            // Always true, whatever the licence.
            return IsTrial(true);
        }

        #endregion
    }
}
