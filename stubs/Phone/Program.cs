// Stand-in for the Windows Phone 7 device: starts the app (and the outside services) and plays the user's gestures, one a line from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Net.NetworkInformation;
using Microsoft.Phone.Shell;
using Services;
using GestureEventArgs = Microsoft.Phone.Controls.GestureEventArgs;

namespace Phone
{
    public static class Program
    {
        static Blackboard_Calculator_WP7.App app;
        static PhoneApplicationFrame Frame => app.RootFrame;
        static UIElement Page => Frame.Content as UIElement;

        public static int Main()
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            Console.InputEncoding = new UTF8Encoding(false);
            try
            {
                Start();
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    if (Play(line)) break;
                }
                PhoneApplicationService.Current.RaiseClosing();
                Pump();
                IsolatedStorageSettings.ApplicationSettings.Save();
                Console.WriteLine("[Phone] closed");
                return 0;
            }
            catch (PhoneException e)
            {
                Console.WriteLine("[Phone] the app crashed: " + e.InnerException);
                return 1;
            }
            finally { OutsideServices.Stop(); }
        }

        // Starts the services and the app, and shows MainPage (the tests start the phone this way too).
        public static void Start()
        {
            OutsideServices.Start();
            // Service replies are held from the start, so completions reach the app only during a
            // wait command. On a device they arrive whenever the network answers.
            OutsideServices.HoldReplies = true;
            app = new Blackboard_Calculator_WP7.App();
            PhoneApplicationService.Current.RaiseLaunching();
            Frame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            Pump();
        }

        // Plays one command; answers whether the app is closing (the tests play commands this way too).
        public static bool Play(string line)
        {
            Console.WriteLine("> " + line);
            try { bool closing = Run(line); Pump(); return closing; }
            catch (CommandException e) { Console.WriteLine("[Phone] " + e.Message); return false; }
            catch (Exception e) when (!(e is PhoneException)) { Crash(e); return false; }
        }

        // An exception the app's code let through: the app's UnhandledException gets it; if unhandled, the app is gone.
        static void Crash(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            if (!Application.Current.RaiseUnhandledException(e)) throw new PhoneException(e);
            Pump();
        }

        class PhoneException : Exception { public PhoneException(Exception inner) : base(inner.Message, inner) { } }

        class CommandException : Exception { public CommandException(string message) : base(message) { } }

        // Runs what the app queued on the dispatcher (RunPending hands the app its own exceptions; one it did not handle ends it).
        static void Pump()
        {
            try { while (Dispatcher.RunPending() > 0) { } }
            catch (Exception e) { throw new PhoneException(e); }
        }

        static bool Run(string line)
        {
            var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string Arg(int i) => words.Length > i ? words[i] : throw new CommandException("usage: see README (" + words[0] + ")");
            double Num(int i) => double.TryParse(Arg(i), NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : throw new CommandException("not a number: " + words[i]);
            switch (words[0])
            {
                case "tap" when words.Length == 4 && words[1] == "board":
                    var board = Find<UIElement>("Board");
                    var at = board.TransformToVisual(null).Transform(new Point(Num(2), Num(3)));
                    var hit = VisualTreeHelper.FindElementsInHostCoordinates(at, board).FirstOrDefault() ?? board;
                    GestureService.Raise(hit, "Tap", new GestureEventArgs(at));
                    break;
                case "tap": Gesture(Arg(1), "Tap", words.Length > 2 ? (int)Num(2) : 0); break;
                case "doubletap": Gesture(Arg(1), "DoubleTap"); break;
                case "hold":
                    Gesture(Arg(1), "Hold");
                    if (Find<UIElement>(Arg(1)) is ButtonBase held && held.IsEnabled) held.PerformClick(); // the finger lifts: a held button clicks (Silverlight's Click on release)
                    break;
                case "drag":
                    var dragged = Find<UIElement>(Arg(1));
                    Point from = Host.CenterOf(dragged), to = new Point(from.X + Num(2), from.Y + Num(3));
                    var direction = Math.Abs(Num(2)) >= Math.Abs(Num(3)) ? Orientation.Horizontal : Orientation.Vertical;
                    GestureService.Raise(dragged, "DragStarted", new DragStartedGestureEventArgs(from, direction));
                    GestureService.Raise(dragged, "DragDelta", new DragDeltaGestureEventArgs(to, Num(2), Num(3)));
                    GestureService.Raise(dragged, "DragCompleted", new DragCompletedGestureEventArgs(to, Num(2), Num(3)));
                    break;
                case "press":
                    var name = line.Substring(line.IndexOf(' ') + 1).Trim();
                    var pressed = Shown().FirstOrDefault(e => (e is ButtonBase || e is ToggleSwitch) && (((FrameworkElement)e).Name == name || ContentText(e) == name))
                        ?? throw new CommandException("no button or toggle switch '" + name + "' on the screen");
                    if (pressed is ToggleSwitch ts) ts.PerformClick(); else ((ButtonBase)pressed).PerformClick();
                    break;
                case "type": Focused().Type(line.Substring(line.IndexOf(' ') + 1)); break;
                case "key": Focused().PressKey(Enum.TryParse(Arg(1), true, out Key key) ? key : throw new CommandException("no key " + words[1])); break;
                case "select": Find<ListBox>(Arg(1)).SelectedIndex = (int)Num(2); break;
                case "check":
                case "uncheck":
                    var boxes = Shown().OfType<CheckBox>().ToList();
                    var box = int.TryParse(Arg(1), out var index) && index < boxes.Count ? boxes[index] : Find<CheckBox>(Arg(1));
                    box.IsChecked = words[0] == "check";
                    break;
                case "slide": Find<RangeBase>(Arg(1)).Value = Num(2); break;
                case "back":
                    if (Frame.RaiseBackKey()) Console.WriteLine("[Phone] back cancelled by the page");
                    else if (Frame.BackedOutOfApp) return true;
                    break;
                // The next message box answer is set ahead of time by command, whereas a device
                // waits for the user to choose.
                case "answer": MessageBox.NextAnswer = Arg(1) == "cancel" ? MessageBoxResult.Cancel : MessageBoxResult.OK; break;
                // Network availability is a switch set by command here, whereas on a device it
                // follows the phone's connection.
                case "network": NetworkInterface.Available = Arg(1) != "off"; break;
                case "deactivate":
                    PhoneApplicationService.Current.RaiseDeactivated();
                    Pump();
                    // The app is reactivated immediately, whereas on a device it stays deactivated
                    // until the user returns to it.
                    PhoneApplicationService.Current.RaiseActivated(true);
                    break;
                case "wait": Wait(TimeSpan.FromSeconds(3)); break;
                case "screen":
                    Host.LayoutAll();
                    Console.Write(Host.Describe(Page));
                    break;
                default: throw new CommandException("unknown command '" + words[0] + "'");
            }
            return false;
        }

        // Lets the services answer and runs their completions as they come, until none came for a while or the time is up.
        static void Wait(TimeSpan limit)
        {
            OutsideServices.HoldReplies = false;
            var end = DateTime.UtcNow + limit;
            DateTime? last = null;
            int answered = OutsideServices.Answered;
            while (DateTime.UtcNow < end && (last == null || DateTime.UtcNow - last < TimeSpan.FromMilliseconds(500)))
            {
                if (OutsideServices.Answered != answered) { answered = OutsideServices.Answered; last = DateTime.UtcNow; }
                if (Dispatcher.Pending > 0) { Pump(); last = DateTime.UtcNow; }
                else Thread.Sleep(20);
            }
            OutsideServices.HoldReplies = true;
        }

        static void Gesture(string name, string gesture, int index = 0)
        {
            var target = Find<UIElement>(name, index);
            GestureService.Raise(target, gesture, new GestureEventArgs(Host.CenterOf(target)));
        }

        static IEnumerable<UIElement> All() => Host.Walk(Page);
        static IEnumerable<UIElement> Shown() => Host.Walk(Page).Where(Host.IsShown);

        // By x:Name or Name on the current page (shown ones first; the index-th of them), then in any case.
        static T Find<T>(string name, int index = 0) where T : UIElement
        {
            var named = All().OfType<T>().Where(e => (e as FrameworkElement)?.Name == name).ToList();
            if (named.Count == 0) named = All().OfType<T>().Where(e => string.Equals((e as FrameworkElement)?.Name, name, StringComparison.OrdinalIgnoreCase)).ToList();
            return named.OrderBy(e => Host.IsShown(e) ? 0 : 1).ElementAtOrDefault(index) ?? throw new CommandException("no " + typeof(T).Name + " '" + name + "' on the page");
        }

        static string ContentText(UIElement e) =>
            e is ContentControl c && c.Content != null && !(c.Content is UIElement) ? c.Content.ToString()
            : Host.Walk(e).Skip(1).Select(Host.TextOf).FirstOrDefault(t => !string.IsNullOrEmpty(t));

        static TextBox Focused() => Host.FocusedElement as TextBox ?? throw new CommandException("no text box has the focus");
    }
}
