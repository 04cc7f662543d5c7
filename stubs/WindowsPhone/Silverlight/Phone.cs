// Stand-in for Windows Phone 7 (Microsoft.Phone.Controls, Microsoft.Phone.Shell) and the Silverlight for Windows Phone Toolkit (GestureService, GestureListener and its args, ToggleSwitch): pages, frame navigation, lifetime events, system tray; gestures raised by the phone.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace Microsoft.Phone.Controls
{
    public enum SupportedPageOrientation { Portrait = 1, Landscape = 2, PortraitOrLandscape = 3 }
    public enum PageOrientation { None = 0, Portrait = 1, Landscape = 2, PortraitUp = 5, PortraitDown = 9, LandscapeLeft = 18, LandscapeRight = 34 }

    public class PhoneApplicationPage : Page
    {
        public SupportedPageOrientation SupportedOrientations { get; set; } = SupportedPageOrientation.Portrait;
        public PageOrientation Orientation { get; set; } = PageOrientation.Portrait;
        public event EventHandler<CancelEventArgs> BackKeyPress;
        protected virtual void OnBackKeyPress(CancelEventArgs e) => BackKeyPress?.Invoke(this, e);
        internal void RaiseBackKeyPress(CancelEventArgs e) => OnBackKeyPress(e);
    }

    public class PhoneApplicationFrame : ContentControl
    {
        readonly Stack<JournalEntry> back = new Stack<JournalEntry>();
        readonly NavigationService service;

        public PhoneApplicationFrame() { service = new NavigationService(this); }

        public event NavigatedEventHandler Navigated;
        public event NavigationFailedEventHandler NavigationFailed;

        public bool CanGoBack => back.Count > 0;
        public Uri Source { get; private set; }
        public bool BackedOutOfApp { get; private set; }

        /// <summary>
        /// Unlike the phone, where navigation is asynchronous, this stub builds the page and raises
        /// NavigatedFrom, Navigated and NavigatedTo before Navigate returns.
        /// </summary>
        public bool Navigate(Uri source)
        {
            try
            {
                var rel = Application.RelPath(source);
                var asm = Application.Current?.GetType().Assembly ?? Assembly.GetCallingAssembly();
                XElement root;
                using (var s = asm.GetManifestResourceStream(rel))
                {
                    if (s == null) throw new InvalidOperationException("No XAML page '" + rel + "' in " + asm.GetName().Name + ".");
                    root = XDocument.Load(s).Root;
                }
                var cls = (string)root.Attribute(XName.Get("Class", System.Windows.Xaml.XamlLoader.XNs));
                var type = asm.GetType(cls) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(cls)).FirstOrDefault(t => t != null);
                if (type == null) throw new InvalidOperationException("No class '" + cls + "' for page '" + rel + "'.");
                var old = Content as Page;
                Page page;
                try { page = (Page)Activator.CreateInstance(type); }
                catch (TargetInvocationException ex) when (ex.InnerException != null) { throw ex.InnerException; }
                if (old != null)
                {
                    back.Push(new JournalEntry(Source, old));
                    old.NavigatedFrom(new NavigationEventArgs(page, source) { NavigationMode = NavigationMode.New });
                }
                Show(page, source, NavigationMode.New);
                return true;
            }
            catch (Exception ex)
            {
                var args = new NavigationFailedEventArgs(source, ex);
                NavigationFailed?.Invoke(this, args);
                if (!args.Handled) throw;
                return false;
            }
        }

        /// <summary>
        /// Going back happens at once here, unlike the phone, where GoBack finishes asynchronously.
        /// </summary>
        public void GoBack()
        {
            if (!CanGoBack) throw new InvalidOperationException("Cannot go back: the back stack is empty.");
            var entry = back.Pop();
            var old = Content as Page;
            old?.NavigatedFrom(new NavigationEventArgs(entry.Page, entry.Source) { NavigationMode = NavigationMode.Back });
            Show((Page)entry.Page, entry.Source, NavigationMode.Back);
        }

        void Show(Page page, Uri source, NavigationMode mode)
        {
            page.NavigationService = service;
            Source = source;
            Content = page;
            var e = new NavigationEventArgs(page, source) { NavigationMode = mode };
            Navigated?.Invoke(this, e);
            page.NavigatedTo(e);
        }

        public bool RaiseBackKey()
        {
            var e = new CancelEventArgs();
            (Content as PhoneApplicationPage)?.RaiseBackKeyPress(e);
            if (e.Cancel) return true;
            // With an empty back stack this stub only sets BackedOutOfApp, unlike the phone, which
            // closes the app.
            if (CanGoBack) GoBack(); else BackedOutOfApp = true;
            return false;
        }
    }

    public class GestureEventArgs : EventArgs
    {
        public GestureEventArgs() { }
        public GestureEventArgs(Point hostPosition) { HostPosition = hostPosition; }
        public Point HostPosition { get; set; }
        public object OriginalSource { get; set; }
        public bool Handled { get; set; }
        public Point GetPosition(UIElement relativeTo) => Host.Relative(HostPosition, relativeTo);
    }

    public class DragStartedGestureEventArgs : GestureEventArgs
    {
        public DragStartedGestureEventArgs() { }
        public DragStartedGestureEventArgs(Point hostPosition, Orientation direction) : base(hostPosition) { Direction = direction; }
        public Orientation Direction { get; set; }
    }

    public class DragDeltaGestureEventArgs : GestureEventArgs
    {
        public DragDeltaGestureEventArgs() { }
        public DragDeltaGestureEventArgs(Point hostPosition, double horizontalChange, double verticalChange) : base(hostPosition)
        {
            HorizontalChange = horizontalChange; VerticalChange = verticalChange;
            Direction = Math.Abs(horizontalChange) >= Math.Abs(verticalChange) ? Orientation.Horizontal : Orientation.Vertical;
        }
        public double HorizontalChange { get; set; }
        public double VerticalChange { get; set; }
        public Orientation Direction { get; set; }
    }

    public class DragCompletedGestureEventArgs : GestureEventArgs
    {
        public DragCompletedGestureEventArgs() { }
        public DragCompletedGestureEventArgs(Point hostPosition, double horizontalChange, double verticalChange) : base(hostPosition)
        {
            HorizontalChange = horizontalChange; VerticalChange = verticalChange;
            Direction = Math.Abs(horizontalChange) >= Math.Abs(verticalChange) ? Orientation.Horizontal : Orientation.Vertical;
        }
        public double HorizontalChange { get; set; }
        public double VerticalChange { get; set; }
        public Orientation Direction { get; set; }
    }

    public class GestureListener : DependencyObject
    {
        public event EventHandler<GestureEventArgs> Tap;
        public event EventHandler<GestureEventArgs> DoubleTap;
        public event EventHandler<GestureEventArgs> Hold;
        public event EventHandler<DragStartedGestureEventArgs> DragStarted;
        public event EventHandler<DragDeltaGestureEventArgs> DragDelta;
        public event EventHandler<DragCompletedGestureEventArgs> DragCompleted;

        internal void Fire(string gesture, object sender, GestureEventArgs e)
        {
            switch (gesture)
            {
                case "Tap": Tap?.Invoke(sender, e); break;
                case "DoubleTap": DoubleTap?.Invoke(sender, e); break;
                case "Hold": Hold?.Invoke(sender, e); break;
                case "DragStarted": DragStarted?.Invoke(sender, (DragStartedGestureEventArgs)e); break;
                case "DragDelta": DragDelta?.Invoke(sender, (DragDeltaGestureEventArgs)e); break;
                case "DragCompleted": DragCompleted?.Invoke(sender, (DragCompletedGestureEventArgs)e); break;
                default: throw new ArgumentException("Unknown gesture '" + gesture + "'.");
            }
        }
    }

    public static class GestureService
    {
        public static readonly DependencyProperty GestureListenerProperty = DependencyProperty.RegisterAttached("GestureListener", typeof(GestureListener), typeof(GestureService), null);

        public static GestureListener GetGestureListener(DependencyObject obj)
        {
            var l = (GestureListener)obj.GetValue(GestureListenerProperty);
            if (l == null) { l = new GestureListener(); obj.SetValue(GestureListenerProperty, l); }
            return l;
        }

        public static void SetGestureListener(DependencyObject obj, GestureListener value) => obj.SetValue(GestureListenerProperty, value);

        static List<UIElement> dragChain;

        public static bool Raise(UIElement target, string gesture, GestureEventArgs args)
        {
            if (args.OriginalSource == null) args.OriginalSource = target;
            var routed = new System.Windows.Input.GestureEventArgs { OriginalSource = target, HostPosition = args.HostPosition };
            if (gesture == "Tap")
            {
                var item = Host.Ancestor<ListBoxItem>(target);
                for (var e = target; item != null && e != item; e = e.VParent)
                    if (e is ButtonBase || e is ToggleSwitch || e is TextBox) item = null;
                if (item != null && item.IsEnabled) item.IsSelected = true;
                var up = new System.Windows.Input.MouseButtonEventArgs { OriginalSource = target, HostPosition = args.HostPosition };
                Host.Bubble(target, e =>
                {
                    if (e.RaiseMouse(true, up)) return true;
                    if (e is ButtonBase b && b.IsEnabled) { b.PerformClick(); up.Handled = true; return true; }
                    if (e is ToggleSwitch ts && ts.IsEnabled) { ts.PerformClick(); up.Handled = true; return true; }
                    return false;
                });
            }
            if (gesture == "Tap" || gesture == "DoubleTap" || gesture == "Hold")
                Host.Bubble(target, e => e.RaiseGesture(gesture, routed));
            var chain = new List<UIElement>();
            for (var e = target; e != null; e = e.VParent) chain.Add(e);
            // As in the toolkit, the elements under the finger when a drag starts get its deltas and completion, even if redrawn meanwhile
            if (gesture == "DragStarted") dragChain = chain;
            else if (gesture.StartsWith("Drag") && dragChain != null && dragChain[0] == target) chain = dragChain;
            foreach (var e in chain)
            {
                var l = (GestureListener)e.GetValue(GestureListenerProperty);
                if (l == null) continue;
                l.Fire(gesture, e, args);
                if (args.Handled) return true;
            }
            return false;
        }
    }

    public class ToggleSwitch : ContentControl
    {
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Reg<bool?>("IsChecked", typeof(ToggleSwitch), false, (d, o, n) => ((ToggleSwitch)d).OnChecked((bool?)n));
        public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
        public object Header { get; set; }
        public event EventHandler<RoutedEventArgs> Checked;
        public event EventHandler<RoutedEventArgs> Unchecked;
        public event EventHandler<RoutedEventArgs> Click;
        void OnChecked(bool? v) => (v == true ? Checked : Unchecked)?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
        public void PerformClick()
        {
            if (!IsEnabled) return;
            IsChecked = IsChecked != true;
            Click?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode { Enabled, Disabled }

    public sealed class LaunchingEventArgs : EventArgs { }
    public sealed class ActivatedEventArgs : EventArgs { public bool IsApplicationInstancePreserved { get; internal set; } }
    public sealed class DeactivatedEventArgs : EventArgs { }
    public sealed class ClosingEventArgs : EventArgs { }

    public class PhoneApplicationService
    {
        public PhoneApplicationService() { Current = this; }
        public static PhoneApplicationService Current { get; private set; }
        public IDictionary<string, object> State { get; } = new Dictionary<string, object>();
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;
        public void RaiseLaunching() => Launching?.Invoke(this, new LaunchingEventArgs());
        public void RaiseActivated(bool isApplicationInstancePreserved = true) => Activated?.Invoke(this, new ActivatedEventArgs { IsApplicationInstancePreserved = isApplicationInstancePreserved });
        public void RaiseDeactivated() => Deactivated?.Invoke(this, new DeactivatedEventArgs());
        public void RaiseClosing() => Closing?.Invoke(this, new ClosingEventArgs());
    }

    public static class SystemTray
    {
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.RegisterAttached("IsVisible", typeof(bool), typeof(SystemTray), new PropertyMetadata(true));
        public static bool GetIsVisible(DependencyObject element) => (bool)element.GetValue(IsVisibleProperty);
        public static void SetIsVisible(DependencyObject element, bool isVisible) => element.SetValue(IsVisibleProperty, isVisible);
    }
}
