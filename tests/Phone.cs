// Test helper: the phone (stubs/Phone) started once for the whole run, as the app and Controller are one per process;
// each test begins from an empty board on MainPage with a trial licence, and plays the user's commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Blackboard_Calculator_WP7;
using Blackboard_Calculator_WP7.BusinessLogic;
using Blackboard_Calculator_WP7.TextResources;
using Microsoft.Phone.Marketplace;
using Microsoft.Phone.Net.NetworkInformation;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Blackboard_Calculator.Tests
{
    public static class Phone
    {
        /// <summary>
        /// A fresh folder per run, so files stored by earlier runs cannot leak in.
        /// </summary>
        public static readonly string Data = Path.Combine(Path.GetTempPath(), "bbc-tests-" + Guid.NewGuid().ToString("N"));
        static bool started;

        public static void Reset()
        {
            if (!started)
            {
                // Set before Start, the only time the phone is started.
                Environment.SetEnvironmentVariable("PHONE_DATA", Data);
                CaptureOutput(global::Phone.Program.Start);
                started = true;
            }
            LicenseInformation.SetIsTrialForTests(true);
            NetworkInterface.Available = true;
            // Back is pressed until the board page is the frame's content with nothing left to go
            // back to.
            while (!(Controller.BoardPage.NavigationService.CanGoBack == false && System.Windows.Application.Current.RootVisual is Microsoft.Phone.Controls.PhoneApplicationFrame f && f.Content == Controller.BoardPage))
                Play("back");
            // Settings are reset before the board is cleared and drawn, so drawing uses the
            // default settings.
            Settings.Reset();
            Controller.ClearBoard();
            CaptureOutput(Controller.DrawBoard);
        }

        // Plays the commands and answers what the phone printed; a command the phone could not play fails the test.
        public static string Play(params string[] lines)
        {
            string output = CaptureOutput(() => { foreach (var line in lines) global::Phone.Program.Play(line); });
            // Any "[Phone] " line is a failure except "back cancelled", which is an expected
            // outcome.
            var error = output.Split('\n').FirstOrDefault(l => l.StartsWith("[Phone] ") && !l.Contains("back cancelled"));
            if (error != null) throw new InvalidOperationException(error + "\n" + output);
            return output;
        }

        static string CaptureOutput(Action action)
        {
            var writer = new StringWriter();
            var console = Console.Out;
            Console.SetOut(writer);
            // The console is restored even when the action throws, so later output is not lost.
            try { action(); }
            finally { Console.SetOut(console); }
            return writer.ToString();
        }

        public static string Screen() => Play("screen");

        // A message box's text as the phone prints it, and the purchase prompt
        public static string Box(string text) => "[MessageBox] " + text.Replace("\r", "").Replace("\n", " ");
        public static string Paid => Box(AppResources.PaidOption);

        // The scroller's items, and choosing the one showing this name or icon (the list's order follows the last usage)
        public static List<ListBoxScrollerItem> ScrollerItems() =>
            System.Windows.Host.Walk(Controller.BoardPage).OfType<System.Windows.Controls.ListBox>().First(l => l.Name == "ScrollerItemsListBox").ItemsSource.Cast<ListBoxScrollerItem>().ToList();

        public static string Choose(string name)
        {
            // An item matches by its name or by its icon file name.
            int index = ScrollerItems().FindIndex(item => item.Name == name || (item.IconSource as System.Windows.Media.Imaging.BitmapImage)?.UriSource.OriginalString == "../Images/" + name + ".png");
            Assert.True(index >= 0, "'" + name + "' is not in the scroller");
            return Play("select ScrollerItemsListBox " + index);
        }

        // The board element showing this content, or its id
        public static Element Element(string content) => Controller.Board.Elements.Values.First(e => e.Content == content);
        public static string Id(string content) => Element(content).Id;
        /// <summary>
        /// Throws unless exactly one element has no parent.
        /// </summary>
        public static Element Top => Controller.Board.Elements.Values.Single(e => e.ParentElementId == null);
    }
}
