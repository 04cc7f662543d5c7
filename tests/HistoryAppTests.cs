/*
 * Drives the calculator through Phone.Play commands to check the history panel, Excel export, demo
 * videos, the back key, the settings page, SkyDrive backup, the purchase prompt, saving on
 * deactivation and closing, crash reports and trimming of old history. Each fact starts from the
 * state Reset leaves: an empty board on the main page, a trial licence and the network on. Tests
 * that need paid features switch the licence off trial themselves. Play fails a test as soon as
 * the phone prints an error line. Screen returns the printed visual tree, and the assertions
 * search it for quoted texts.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Net;
using Blackboard_Calculator_WP7;
using Blackboard_Calculator_WP7.BusinessLogic;
using Blackboard_Calculator_WP7.TextResources;
using Microsoft.Live;
using Microsoft.Phone.Marketplace;
using Microsoft.Phone.Shell;
using Xunit;
using static Blackboard_Calculator.Tests.Phone;

namespace Blackboard_Calculator.Tests
{
    // History, export, watch demo, back key, settings, backup, trial gate, lifetime, error reports, old history.
    public class HistoryAppTests
    {
        /// <summary>
        /// The app and Controller are shared by every test in the run, so without this call one
        /// fact's board, settings, licence or open panel would carry over into the next.
        /// </summary>
        public HistoryAppTests() { Reset(); }

        [Fact]
        public void HistoryPanelInsertsItemsOfTheBoardFreeAndAsksToBuyOthers()
        {
            // Clear stores a board holding 5 in the history. Then 7 goes on the current board and
            // a new spot below it is selected before Ref opens the history panel. Category 0
            // therefore lists both stored values, shown as (7) and (5).
            Play("tap board 40 60", "press 5", "press Clear", "tap board 40 60", "press 7", "tap board 40 260", "tap board 40 260", "press Ref", "select ListBoxHistoryCategories 0");
            string screen = Screen();
            foreach (var text in new[] { "History", "Favourites", "Templates", "\"(7)\"", "\"(5)\"" })
                Assert.Contains(text, screen);
            // "answer cancel" presets the reply to the next message box. The purchase prompt
            // raised by the scroller option on a history item is therefore declined instead of
            // opening the store.
            Assert.Contains(Paid, Play("select ListBoxHistoryItems 1", "answer cancel", "select ScrollerItemsListBox 2"));
            Play("select ListBoxHistoryCategories 2");
            // Category 2 holds the templates, drawn with the template's name followed by its
            // arguments.
            Assert.Contains("\"Circle area(", Screen());
            // Inserting a template is a paid option, so under the trial licence imgInsert only
            // shows the declined purchase prompt.
            Assert.Contains(Paid, Play("answer cancel", "tap imgInsert"));
            // Inserting from the plain History category is free. It turns the element selected
            // before Ref into a reference to the stored 7, which is drawn with the $ marker.
            Play("select ListBoxHistoryCategories 0", "tap imgInsert");
            Element reference = Controller.Board.SelectedElements.Single();
            Assert.True(reference.IsReference);
            Assert.Equal("7", reference.Content);
            Assert.Contains("\"$\"", Screen());
        }

        [Fact]
        public void HistoryOptionsBehindTheGateMarkFavouritesDeleteAndInsertTemplates()
        {
            // With a full licence the history options act directly instead of asking to buy.
            LicenseInformation.SetIsTrialForTests(false);
            Play("tap board 40 60", "press 5", "press Clear", "tap board 40 60", "press Ref", "select ListBoxHistoryCategories 0", "select ListBoxHistoryItems 0");
            // The options for a history item include the Excel export icon.
            Assert.Contains("Image \"../Images/ExportToExcel.png\"", Screen());
            // Choose matches the option by its icon file name, because the scroller's order
            // follows last use and a fixed index would break.
            Choose("AddAsFavourite");
            Play("press Ref", "select ListBoxHistoryCategories 1");
            Assert.Contains("\"(5)\"", Screen());
            Play("select ListBoxHistoryItems 0");
            // Deleting the item from Favourites also removes it from the History category, as the
            // next two lines check.
            Choose("Delete");
            Play("press Ref", "select ListBoxHistoryCategories 0");
            Assert.DoesNotContain("\"(5)\"", Screen());
            // Inserting template 0 puts on the board a selected element named after the template.
            Play("select ListBoxHistoryCategories 2", "tap imgInsert");
            Assert.Equal("Circle area", Controller.Board.SelectedElements.Single().Name);
            Play("press Ref", "select ListBoxHistoryItems 0");
            Choose("Delete"); // a template's Delete
            Assert.Contains("\"Circle area\"", Screen());
            System.Threading.Thread.Sleep(1100); // timestamps are stored to the second: (8) comes first in the history
            // Clear stores the board holding the inserted template. Then a board holding 8 is
            // stored, and a fresh spot is selected before the history opens, so imgInsert takes
            // the newest item.
            Play("press Clear", "tap board 40 60", "press 8", "press Clear", "tap board 40 60", "press Ref", "select ListBoxHistoryCategories 0", "tap imgInsert");
            Assert.Equal("8", Controller.Board.SelectedElements.Single().Content); // a copy from a stored board
        }

        [Fact]
        public void ExportToExcelOpensAWorkbookWithTheElementsNameValueAndFormula()
        {
            // Export is behind the purchase gate, so the licence is switched off trial first.
            LicenseInformation.SetIsTrialForTests(false);
            // The element is named Total and holds 12 + 7, so its value is 19.
            Play("tap board 40 60", "press ABC", "type Total", "press 1", "press 2", "press +", "press 7", "press Ref", "select ListBoxHistoryCategories 0", "select ListBoxHistoryItems 0");
            // With the network off, the export option reports the missing connection instead of
            // building a workbook.
            Assert.Contains(Box(AppResources.NoInternetConnection), Play("network off", "select ScrollerItemsListBox 1"));
            // The history item is reopened because the failed attempt closed its options. "wait"
            // lets the asynchronous export finish and print its browser task.
            string output = Play("network on", "press Ref", "select ListBoxHistoryItems 0", "select ScrollerItemsListBox 1", "wait");
            // The browser task line is found by its 20-character prefix "[Task] Web browser: ",
            // and the URL is what remains after that prefix. The URL points at a local server.
            string url = output.Split('\n').Select(l => l.Trim()).Single(l => l.StartsWith("[Task] Web browser: ")).Substring(20);
            Assert.StartsWith("http://127.0.0.1:", url);
            // The download is an .xlsx package, which is a zip archive. Its first worksheet XML
            // carries the element's name, formula and value as cell text.
            using (var zip = new ZipArchive(new MemoryStream(new WebClient().DownloadData(url))))
            using (var reader = new StreamReader(zip.GetEntry("xl/worksheets/sheet1.xml").Open()))
            {
                string sheet = reader.ReadToEnd();
                Assert.Contains(">Total<", sheet);
                // The sum is written as SUM(12,7) with its computed value 19 next to it.
                Assert.Contains(">SUM(12,7)<", sheet);
                Assert.Contains(">19<", sheet);
            }
        }

        [Fact]
        public void ExportOfAGridCarriesItsCellsAndTheColumnsResultFormula()
        {
            LicenseInformation.SetIsTrialForTests(false);
            // Pressing ButtonEnter twice stacks 5, 7 and 9 into a one-column grid whose result is
            // their sum.
            Play("tap board 40 60", "press 5", "press ButtonEnter", "press 7", "press ButtonEnter", "press 9", "press Ref", "select ListBoxHistoryCategories 0", "select ListBoxHistoryItems 0");
            string output = Play("select ScrollerItemsListBox 1", "wait");
            string url = output.Split('\n').Select(l => l.Trim()).Single(l => l.StartsWith("[Task] Web browser: ")).Substring(20);
            using (var zip = new ZipArchive(new MemoryStream(new WebClient().DownloadData(url))))
            using (var reader = new StreamReader(zip.GetEntry("xl/worksheets/sheet1.xml").Open()))
            {
                string sheet = reader.ReadToEnd();
                Assert.Contains(">5<", sheet);
                Assert.Contains(">9<", sheet);
                // The grid's three cells land in B2:B4, and the column result is exported as a
                // real formula over them rather than as text. Its value is 5 + 7 + 9 = 21.
                Assert.Contains("<f>SUM(B2:B4)</f>", sheet);
                Assert.Contains(">21<", sheet);
            }
        }

        [Fact]
        public void WatchDemoOpensTheVideoListAndPlaysAVideoUntilItsBoxIsUnchecked()
        {
            // A fresh board offers the Watch demo option while Settings.ShowWatchDemoOption is on.
            Assert.Contains("\"Watch demo\"", Screen());
            Play("select ScrollerItemsListBox 0");
            string screen = Screen();
            // Every entry in Settings.DemoVideos is listed by its key.
            foreach (var video in Settings.DemoVideos)
                Assert.Contains("\"" + video.Key + "\"", screen);
            // A video starts the media player task with the entry's value.
            Assert.Contains("[Task] Media player: " + Settings.DemoVideos[1].Value, Play("select ListBoxItems 1"));
            // Offline, picking a video shows the no-connection box and starts no player.
            Assert.Contains(Box(AppResources.NoInternetConnection), Play("network off", "select ListBoxItems 2"));
            // Back is cancelled while the video list is open and closes the list instead, which is
            // why the first key is no longer on screen.
            Assert.Contains("back cancelled", Play("network on", "back"));
            Assert.DoesNotContain(Settings.DemoVideos[0].Key, Screen());
            // Unchecking the box and then working on the board hides the option and stores the
            // choice in Settings.
            Play("uncheck CheckBoxWatchDemo", "tap board 40 60", "press 5", "tap board 40 60");
            Assert.DoesNotContain("Watch demo", Screen());
            Assert.False(Settings.ShowWatchDemoOption);
        }

        [Fact]
        public void BackKeyClosesPanelsThenAsksForAReviewOnceThenToConfirmExit()
        {
            // A digit and Ref leave the history panel open.
            Play("tap board 40 60", "press 5", "press Ref");
            // The first back closes the panel, and the phone reports the key as cancelled.
            Assert.Contains("back cancelled", Play("back"));
            Assert.DoesNotContain("ListBoxHistoryCategories", Screen());
            // With nothing open, back offers a review. Declining it starts no marketplace task.
            string review = Play("answer cancel", "back");
            Assert.Contains(Box(AppResources.Rate + ": " + AppResources.ReviewApplication), review);
            Assert.DoesNotContain("[Task]", review); // declined: the app closes, and the next start asks to confirm instead
            // The following back asks to confirm exit. The declined answer keeps the app, so the
            // key is cancelled again.
            string exit = Play("answer cancel", "back");
            Assert.Contains(Box(AppResources.Exit + ": " + AppResources.ExitMessage), exit);
            Assert.Contains("back cancelled", exit);
            // With no preset answer the exit prompt is accepted, so this back is let through.
            Assert.DoesNotContain("back cancelled", Play("back"));
        }

        [Fact]
        public void SettingsPageChangesDecimalsKeepsConfirmExitClearsDataAndOpensReview()
        {
            // A stored board holds 1÷3. The current one holds 2÷3, which shows as 0.67 at the
            // default two decimals.
            Play("tap board 40 60", "press 1", "press ÷", "press 3", "press Clear", "tap board 40 60", "press 2", "press ÷", "press 3");
            Assert.Contains("\"= 0.67\"", Screen());
            // The slider sets four decimals, and the toggle turns exit confirmation off.
            Play("press ButtonMenu", "slide SliderRoundingPrecision 4", "press toggleSwitchConfirmExit");
            string screen = Screen();
            Assert.Contains("SettingsPage", screen);
            // The settings page also lists the demo videos.
            Assert.Contains("\"" + Settings.DemoVideos[0].Key + "\"", screen);
            Assert.Contains("[Task] Marketplace review", Play("press ButtonReview"));
            Play("back");
            // Back on the board, the same 2÷3 is redrawn with four decimals as 0.6667.
            Assert.Contains("\"= 0.6667\"", Screen());
            Play("press ButtonMenu");
            Assert.Contains("[Off]", Screen());
            Assert.False(Settings.ConfirmationOnExit);
            // Clearing stored data empties the board and the history, and returns rounding to 2
            // and exit confirmation to on.
            Play("press ButtonClearStoredData");
            Assert.Empty(Controller.Board.Elements);
            Assert.Empty(Settings.History.Container);
            Assert.Equal(2, Settings.RoundingPrecision);
            Assert.True(Settings.ConfirmationOnExit);
        }

        [Fact]
        public void BackupToSkyDriveAndRestoreBringBackBoardHistoryAndSettings()
        {
            // The backup lives in the stub SkyDrive folder. Deleting it first lets the restore
            // step meet the no-backup case.
            string file = Path.Combine(LiveConnectClient.SkyDriveFolder, Settings.BackupFileName);
            File.Delete(file);
            Play("tap board 40 60", "press 5", "press Clear", "tap board 40 60", "press 7", "press ButtonMenu", "slide SliderRoundingPrecision 4");
            // Backup is gated, so under the trial licence it only raises the declined purchase
            // prompt.
            Assert.Contains(Paid, Play("answer cancel", "press ButtonBackup"));
            LicenseInformation.SetIsTrialForTests(false);
            // Restoring with no backup file reports that nothing exists.
            Assert.Contains(Box(AppResources.NoBackupMessage), Play("press ButtonRestore", "wait"));
            Play("press ButtonBackup", "wait");
            Assert.True(File.Exists(file));
            // Data is cleared before restoring, so anything found afterwards came from the backup.
            // The confirmation is accepted because no answer is preset.
            string restore = Play("press ButtonClearStoredData", "press ButtonRestore", "wait");
            Assert.Contains(Box(AppResources.RestoreConfirmationMessage) + " [OK/Cancel] -> OK", restore);
            // The board holds 7, the single history board holds 5, and four decimals come back.
            Assert.Equal("7", Controller.Board.Elements.Values.Single().Content);
            Assert.Contains("5", Board.Deserialize(Settings.History.Container.Values.Single()).Elements.Values.Select(e => e.Content));
            Assert.Equal(4, Settings.RoundingPrecision);
            // Back returns to the main page, which redraws the restored 7.
            Play("back");
            Assert.Contains("\"7\"", Screen());
        }

        [Fact]
        public void PaidChoiceAsksToBuyAndOkOpensTheStore()
        {
            // The options of a history item are opened under the trial licence.
            Play("tap board 40 60", "press 5", "press Ref", "select ListBoxHistoryCategories 0", "select ListBoxHistoryItems 0");
            // With no preset answer the purchase prompt is accepted and opens the store's detail
            // page. The chosen option itself is not applied, so 5 stays no favourite.
            string ok = Play("select ScrollerItemsListBox 0");
            Assert.Contains(Paid + " [OK/Cancel] -> OK", ok);
            Assert.Contains("[Task] Marketplace detail", ok);
            Assert.False(Element("5").IsFavourite);
            // A declined prompt opens nothing.
            Assert.DoesNotContain("[Task]", Play("answer cancel", "select ScrollerItemsListBox 1"));
            // Offline, the prompt leads to the no-connection box instead of the store.
            string offline = Play("network off", "select ScrollerItemsListBox 2");
            Assert.Contains(Box(AppResources.NoInternetConnection), offline);
            Assert.DoesNotContain("[Task]", offline);
            // None of the three options changed the board.
            Assert.Single(Controller.Board.Elements);
        }

        [Fact]
        public void DeactivationAndClosingSaveTheBoardAndAnUnhandledExceptionClearsIt()
        {
            // The stub phone keeps application settings as settings.xml under the PHONE_DATA
            // folder set in Reset.
            string stored = Path.Combine(Data, "settings.xml");
            // Deactivation writes the board as it stands, with content 42.
            Play("tap board 40 60", "press 4", "press 2", "deactivate");
            Assert.Contains("Content=\"42\"", File.ReadAllText(stored));
            Play("press 1");
            // Closing writes the board again, now 421, along with the unit preferences.
            PhoneApplicationService.Current.RaiseClosing();
            Assert.Contains("Content=\"421\"", File.ReadAllText(stored));
            Assert.Contains("key=\"OperationUnitPreferences\"", File.ReadAllText(stored));
            // The app's handler marks the exception handled, so the call returns true.
            Assert.True(System.Windows.Application.Current.RaiseUnhandledException(new InvalidOperationException("crash in a test")));
            // "wait" lets the crash handling finish. It clears the board and the stored copy and
            // appends the message to the exception log.
            Play("wait");
            Assert.Empty(Controller.Board.Elements);
            Assert.DoesNotContain("Content=\"421\"", File.ReadAllText(stored));
            Assert.Contains("crash in a test", File.ReadAllText(Services.ExceptionsService.LogFile));
        }

        [Fact]
        public void ExceptionWhileDrawingIsReportedWithDeviceAndBoard()
        {
            Play("tap board 40 60", "press 8", "press +", "press 9");
            Settings.RoundingPrecision = 16; // beyond what Math.Round takes: drawing the result throws
            // Pressing 1 turns 9 into 91, and the redraw of 8 + 91 throws. The report is the log's
            // last section, after the final "---- report" marker.
            Play("press 1", "wait");
            Assert.Empty(Controller.Board.Elements);
            string report = File.ReadAllText(Services.ExceptionsService.LogFile).Split(new[] { "---- report" }, StringSplitOptions.None).Last();
            Assert.Contains("DeviceName: " + Microsoft.Phone.Info.DeviceExtendedProperties.GetValue("DeviceName"), report);
            // The report carries the board's XML as custom data, so it contains the 91.
            Assert.Contains("CustomData: <Board", report);
            Assert.Contains("91", report);
        }

        [Fact]
        public void ClearOlderHistoryDropsOldElementsAndEmptyBoardsAndStoresTheRest()
        {
            // The board holding 5 is stored by Clear. Then 6 and 7 are entered at two spots and
            // stored by the second Clear.
            Play("tap board 40 60", "press 5", "press Clear", "tap board 40 60", "press 6", "tap board 40 260", "tap board 40 260", "press 7", "press Clear");
            foreach (var key in Settings.History.Container.Keys.ToList())
            {
                Board board = Board.Deserialize(Settings.History.Container[key]);
                foreach (var e in board.Elements.Values)
                    e.Timestamp = DateTime.Now.AddDays(e.Content == "7" ? 1 - Settings.HistoryDaysSaved : -1 - Settings.HistoryDaysSaved);
                // The re-dated board is written back under its own key, so the history keeps its
                // order.
                Settings.History.Replace(key, board);
            }
            // Old elements are dropped, and boards left empty by that go too.
            Controller.ClearOlderHistory();
            // The check reads the persisted "History" entry from isolated storage, which proves
            // the trimmed history was stored and not only held in memory.
            var stored = History.Deserialize((string)IsolatedStorageSettings.ApplicationSettings["History"]);
            Assert.Equal(new[] { "7" }, stored.Container.Values.Select(b => Board.Deserialize(b).Elements.Values.Single().Content));
            // The history panel now lists only (7).
            Play("tap board 40 60", "press Ref", "select ListBoxHistoryCategories 0");
            string screen = Screen();
            Assert.Contains("\"(7)\"", screen);
            Assert.DoesNotContain("\"(6)\"", screen);
        }
    }
}
