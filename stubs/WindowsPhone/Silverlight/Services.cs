// Stand-in for Silverlight for Windows Phone 7: System.Windows.Input (keys, mouse and gesture args, focus), .Threading (Dispatcher with a queue the phone runs), .Resources (StreamResourceInfo), .Data (Binding) and .Navigation (NavigationService and args).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace System.Windows.Input
{
    /// <summary>
    /// Key codes and routed-event args for keyboard, mouse and gesture input, with pointer
    /// positions mapped through Host.Relative. Dispatcher work is not run right away: BeginInvoke
    /// and the DispatcherSynchronizationContext post into one static queue, which RunPending later
    /// drains on whatever thread calls it. Binding resolves dotted paths by reflection against
    /// DataContext. NavigationService forwards each call to its PhoneApplicationFrame.
    /// </summary>
    public enum Key
    {
        None = 0, Back = 1, Tab = 2, Enter = 3, Shift = 4, Ctrl = 5, Alt = 6, CapsLock = 7, Escape = 8, Space = 9,
        PageUp = 10, PageDown = 11, End = 12, Home = 13, Left = 14, Up = 15, Right = 16, Down = 17, Insert = 18, Delete = 19,
        D0 = 20, D1 = 21, D2 = 22, D3 = 23, D4 = 24, D5 = 25, D6 = 26, D7 = 27, D8 = 28, D9 = 29,
        A = 30, B = 31, C = 32, D = 33, E = 34, F = 35, G = 36, H = 37, I = 38, J = 39, K = 40, L = 41, M = 42, N = 43,
        O = 44, P = 45, Q = 46, R = 47, S = 48, T = 49, U = 50, V = 51, W = 52, X = 53, Y = 54, Z = 55,
        Multiply = 78, Add = 79, Subtract = 80, Decimal = 81, Divide = 82, Unknown = 255
    }

    public sealed class KeyEventArgs : RoutedEventArgs
    {
        public KeyEventArgs(Key key) { Key = key; }
        public Key Key { get; }
        public int PlatformKeyCode { get; set; }
        public bool Handled { get; set; }

        internal static Key KeyOf(char ch)
        {
            if (ch >= '0' && ch <= '9') return Key.D0 + (ch - '0');
            var u = char.ToUpperInvariant(ch);
            if (u >= 'A' && u <= 'Z') return Key.A + (u - 'A');
            if (ch == ' ') return Key.Space;
            if (ch == '\n' || ch == '\r') return Key.Enter;
            return Key.Unknown;
        }
    }
    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    public sealed class MouseButtonEventArgs : RoutedEventArgs
    {
        internal Point HostPosition;
        public bool Handled { get; set; }
        public Point GetPosition(UIElement relativeTo) => Host.Relative(HostPosition, relativeTo);
    }
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public sealed class GestureEventArgs : RoutedEventArgs
    {
        internal Point HostPosition;
        public bool Handled { get; set; }
        public Point GetPosition(UIElement relativeTo) => Host.Relative(HostPosition, relativeTo);
    }

    public static class FocusManager
    {
        internal static Control focused;
        public static object GetFocusedElement() => focused;
    }

}

namespace System.Windows.Threading
{
    public sealed class DispatcherOperation { }

    public sealed class Dispatcher
    {
        internal static readonly Dispatcher Main = new Dispatcher();
        static readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
        int threadId = Thread.CurrentThread.ManagedThreadId;

        internal void Adopt()
        {
            threadId = Thread.CurrentThread.ManagedThreadId;
            if (SynchronizationContext.Current == null)
                SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext());
        }

        public bool CheckAccess() => Thread.CurrentThread.ManagedThreadId == threadId;

        public DispatcherOperation BeginInvoke(Action a) { queue.Enqueue(a); return new DispatcherOperation(); }

        public DispatcherOperation BeginInvoke(Delegate d, params object[] args) { queue.Enqueue(() => d.DynamicInvoke(args)); return new DispatcherOperation(); }

        public static int Pending => queue.Count;

        public static int RunPending()
        {
            int n = 0;
            while (n < 100000 && queue.TryDequeue(out var a))
            {
                n++;
                try { a(); }
                catch (TargetInvocationException ex) when (ex.InnerException != null) { Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
            }
            return n;
        }
    }

    public class DispatcherSynchronizationContext : SynchronizationContext
    {
        public DispatcherSynchronizationContext() { }
        /// <summary>
        /// The dispatcher argument is ignored here, and posts always go to Dispatcher.Main's queue,
        /// while Silverlight's context posts to the dispatcher it was built with.
        /// </summary>
        public DispatcherSynchronizationContext(Dispatcher dispatcher) { }
        public override void Post(SendOrPostCallback d, object state) => Dispatcher.Main.BeginInvoke(() => d(state));
        public override void Send(SendOrPostCallback d, object state) => d(state);
        public override SynchronizationContext CreateCopy() => this;
    }

}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream, string contentType) { Stream = stream; ContentType = contentType; }
        public Stream Stream { get; }
        public string ContentType { get; }
    }
}

namespace System.Windows.Data
{
    public enum BindingMode { OneWay = 1, OneTime = 2, TwoWay = 3 }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public class Binding
    {
        public Binding() { }
        public Binding(string path) { Path = new PropertyPath(path); }
        public PropertyPath Path { get; set; }
        public BindingMode Mode { get; set; } = BindingMode.OneWay;
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }

        internal static object Eval(object source, string path)
        {
            if (string.IsNullOrEmpty(path) || path == ".") return source;
            foreach (var part in path.Split('.'))
            {
                if (source == null) return null;
                var pi = source.GetType().GetProperty(part, BindingFlags.Public | BindingFlags.Instance);
                if (pi != null) { source = pi.GetValue(source); continue; }
                var fi = source.GetType().GetField(part, BindingFlags.Public | BindingFlags.Instance);
                if (fi == null) return DependencyProperty.UnsetValue;
                source = fi.GetValue(source);
            }
            return source;
        }

        internal void Apply(FrameworkElement target, PropertyInfo pi)
        {
            var src = target.DataContext;
            if (src == null) return;
            var v = Eval(src, Path?.Path);
            if (v == DependencyProperty.UnsetValue) { Host.Warn("Binding path '" + Path?.Path + "' not found on " + src.GetType().Name); return; }
            if (Converter != null) v = Converter.Convert(v, pi.PropertyType, ConverterParameter, CultureInfo.CurrentCulture);
            pi.SetValue(target, Xaml.XamlLoader.ConvertValue(v, pi.PropertyType));
        }
    }
}

namespace System.Windows.Navigation
{
    public enum NavigationMode { New, Back, Forward, Refresh, Reset }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(object content, Uri uri) { Content = content; Uri = uri; }
        public object Content { get; }
        public Uri Uri { get; }
        public NavigationMode NavigationMode { get; internal set; }
        /// <summary>
        /// Always true in this stub, whereas on the phone it is false when the navigation comes
        /// from outside the app, such as returning to it from another application.
        /// </summary>
        public bool IsNavigationInitiator => true;
    }
    public delegate void NavigatedEventHandler(object sender, NavigationEventArgs e);

    public class NavigationFailedEventArgs : EventArgs
    {
        public NavigationFailedEventArgs(Uri uri, Exception exception) { Uri = uri; Exception = exception; }
        public Uri Uri { get; }
        public Exception Exception { get; }
        public bool Handled { get; set; }
    }
    public delegate void NavigationFailedEventHandler(object sender, NavigationFailedEventArgs e);

    public sealed class NavigationService
    {
        readonly PhoneApplicationFrame frame;
        internal NavigationService(PhoneApplicationFrame frame) { this.frame = frame; }
        public bool Navigate(Uri source) => frame.Navigate(source);
        public void GoBack() => frame.GoBack();
        public bool CanGoBack => frame.CanGoBack;
        public Uri Source => frame.Source;
    }

    sealed class JournalEntry
    {
        internal JournalEntry(Uri source, object page) { Source = source; Page = page; }
        internal Uri Source;
        internal object Page;
    }
}
