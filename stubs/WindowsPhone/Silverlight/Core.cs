// Stand-in for Silverlight for Windows Phone 7: System.Windows core (dependency properties, geometry structs, styles, resources, templates, Application, Deployment; no rendering).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Resources;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);

    public struct DependencyPropertyChangedEventArgs
    {
        internal DependencyPropertyChangedEventArgs(DependencyProperty p, object o, object n) { Property = p; OldValue = o; NewValue = n; }
        public DependencyProperty Property { get; }
        public object OldValue { get; }
        public object NewValue { get; }
    }

    public class PropertyMetadata
    {
        public PropertyMetadata(object defaultValue) { DefaultValue = defaultValue; }
        public PropertyMetadata(PropertyChangedCallback propertyChangedCallback) { Callback = propertyChangedCallback; }
        public PropertyMetadata(object defaultValue, PropertyChangedCallback propertyChangedCallback) { DefaultValue = defaultValue; Callback = propertyChangedCallback; }
        public object DefaultValue { get; }
        internal PropertyChangedCallback Callback;
    }

    public sealed class DependencyProperty
    {
        public static readonly object UnsetValue = new object();
        internal string Name; internal Type PropertyType, OwnerType; internal PropertyMetadata Metadata; internal bool Attached, Inherits;
        internal object DefaultValue;

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            var dp = new DependencyProperty { Name = name, PropertyType = propertyType, OwnerType = ownerType, Metadata = typeMetadata };
            dp.DefaultValue = typeMetadata?.DefaultValue ?? (propertyType.IsValueType && Nullable.GetUnderlyingType(propertyType) == null ? Activator.CreateInstance(propertyType) : null);
            return dp;
        }

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
        {
            var dp = Register(name, propertyType, ownerType, defaultMetadata); dp.Attached = true; return dp;
        }

        internal static DependencyProperty Reg<T>(string name, Type owner, T def = default(T), Action<DependencyObject, object, object> changed = null, bool attached = false)
        {
            var dp = Register(name, typeof(T), owner, new PropertyMetadata(def, changed == null ? null : new PropertyChangedCallback((d, e) => changed(d, e.OldValue, e.NewValue))));
            dp.Attached = attached; return dp;
        }

        public override string ToString() => OwnerType.Name + "." + Name;
    }

    public abstract class DependencyObject
    {
        internal readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public Dispatcher Dispatcher => Dispatcher.Main;

        public object GetValue(DependencyProperty dp)
        {
            if (values.TryGetValue(dp, out var v)) return v;
            if (dp.Inherits) { var p = InheritanceParent; if (p != null) return p.GetValue(dp); }
            return dp.DefaultValue;
        }

        /// <summary>
        /// A value of another type is converted through the XAML loader instead of being refused
        /// with ArgumentException as in Silverlight. An inheriting property runs its changed
        /// callback even when the value stays the same, whereas Silverlight calls it only on a
        /// change.
        /// </summary>
        public void SetValue(DependencyProperty dp, object value)
        {
            if (value != null && dp.PropertyType != typeof(object) && !dp.PropertyType.IsInstanceOfType(value))
                value = Xaml.XamlLoader.ConvertValue(value, dp.PropertyType);
            var old = GetValue(dp);
            values[dp] = value;
            Host.Version++;
            if (!Equals(old, value) || dp.Inherits) dp.Metadata?.Callback?.Invoke(this, new DependencyPropertyChangedEventArgs(dp, old, value));
        }

        public void ClearValue(DependencyProperty dp)
        {
            if (!values.ContainsKey(dp)) return;
            var old = GetValue(dp); values.Remove(dp); Host.Version++;
            var newValue = GetValue(dp);
            if (!Equals(old, newValue)) dp.Metadata?.Callback?.Invoke(this, new DependencyPropertyChangedEventArgs(dp, old, newValue));
        }

        internal virtual DependencyObject InheritanceParent => null;
        internal bool IsSet(DependencyProperty dp) => values.ContainsKey(dp);
    }

    public struct Point
    {
        public Point(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
        public override string ToString() => X.ToString(CultureInfo.InvariantCulture) + "," + Y.ToString(CultureInfo.InvariantCulture);
    }

    public struct Size
    {
        public Size(double width, double height) { Width = width; Height = height; }
        public double Width { get; set; }
        public double Height { get; set; }
        public override string ToString() => Width.ToString(CultureInfo.InvariantCulture) + "," + Height.ToString(CultureInfo.InvariantCulture);
    }

    public struct Rect
    {
        public Rect(double x, double y, double width, double height)
        {
            if (width < 0 || height < 0) throw new ArgumentException("Width and Height must be non-negative.");
            X = x; Y = y; Width = width; Height = height;
        }
        public Rect(Point point1, Point point2)
        {
            X = Math.Min(point1.X, point2.X); Y = Math.Min(point1.Y, point2.Y);
            Width = Math.Abs(point2.X - point1.X); Height = Math.Abs(point2.Y - point1.Y);
        }
        public Rect(Point location, Size size) : this(location.X, location.Y, size.Width, size.Height) { }
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double Left => X;
        public double Top => Y;
        public double Right => IsEmpty ? double.NegativeInfinity : X + Width;
        public double Bottom => IsEmpty ? double.NegativeInfinity : Y + Height;
        public static Rect Empty => new Rect { X = double.PositiveInfinity, Y = double.PositiveInfinity, Width = double.NegativeInfinity, Height = double.NegativeInfinity };
        public bool IsEmpty => Width < 0;
        public bool Contains(Point point) => !IsEmpty && point.X >= X && point.X <= X + Width && point.Y >= Y && point.Y <= Y + Height;
        public void Intersect(Rect rect)
        {
            if (IsEmpty || rect.IsEmpty) { this = Empty; return; }
            double l = Math.Max(X, rect.X), t = Math.Max(Y, rect.Y), r = Math.Min(X + Width, rect.X + rect.Width), b = Math.Min(Y + Height, rect.Y + rect.Height);
            if (r < l || b < t) { this = Empty; return; }
            X = l; Y = t; Width = r - l; Height = b - t;
        }
        public override string ToString() => X + "," + Y + "," + Width + "," + Height;
    }

    public struct Thickness
    {
        public Thickness(double uniformLength) { Left = Top = Right = Bottom = uniformLength; }
        public Thickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }

    public enum GridUnitType { Auto, Pixel, Star }

    public struct GridLength
    {
        public GridLength(double pixels) : this(pixels, GridUnitType.Pixel) { }
        public GridLength(double value, GridUnitType type) { Value = value; GridUnitType = type; }
        public double Value { get; }
        public GridUnitType GridUnitType { get; }
        public bool IsAuto => GridUnitType == GridUnitType.Auto;
        public bool IsStar => GridUnitType == GridUnitType.Star;
        public bool IsAbsolute => GridUnitType == GridUnitType.Pixel;
        public static GridLength Auto => new GridLength(1, GridUnitType.Auto);
    }

    public struct Duration
    {
        public Duration(TimeSpan timeSpan) { TimeSpan = timeSpan; HasTimeSpan = true; }
        public TimeSpan TimeSpan { get; }
        public bool HasTimeSpan { get; }
        /// <summary>
        /// Automatic and Forever are the same empty value here, so they cannot be told apart,
        /// unlike Silverlight, where they compare unequal.
        /// </summary>
        public static Duration Automatic => new Duration();
        public static Duration Forever => new Duration();
        public static implicit operator Duration(TimeSpan timeSpan) => new Duration(timeSpan);
    }

    public enum Visibility { Visible, Collapsed }
    public enum HorizontalAlignment { Left, Center, Right, Stretch }
    public enum VerticalAlignment { Top, Center, Bottom, Stretch }
    public class RoutedEventArgs : EventArgs
    {
        public RoutedEventArgs() { }
        public object OriginalSource { get; set; }
    }
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedPropertyChangedEventArgs<T> : RoutedEventArgs
    {
        public RoutedPropertyChangedEventArgs(T oldValue, T newValue) { OldValue = oldValue; NewValue = newValue; }
        public T OldValue { get; }
        public T NewValue { get; }
    }
    public delegate void RoutedPropertyChangedEventHandler<T>(object sender, RoutedPropertyChangedEventArgs<T> e);

    public class SizeChangedEventArgs : RoutedEventArgs
    {
        internal SizeChangedEventArgs(Size previousSize, Size newSize) { PreviousSize = previousSize; NewSize = newSize; }
        public Size PreviousSize { get; }
        public Size NewSize { get; }
    }
    public delegate void SizeChangedEventHandler(object sender, SizeChangedEventArgs e);

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled) { ExceptionObject = ex; Handled = handled; }
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public sealed class PropertyPath
    {
        public PropertyPath(string path) { Path = path; }
        public string Path { get; }
    }

    public abstract class SetterBase : DependencyObject { }

    public sealed class Setter : SetterBase
    {
        public Setter() { }
        public Setter(DependencyProperty property, object value) { Property = property; Value = value; }
        public DependencyProperty Property { get; set; }
        internal string PropertyName;
        public object Value { get; set; }
    }

    public sealed class SetterBaseCollection : List<SetterBase> { }

    public class Style : DependencyObject
    {
        public Style() { }
        public Style(Type targetType) { TargetType = targetType; }
        public Type TargetType { get; set; }
        public SetterBaseCollection Setters { get; } = new SetterBaseCollection();

        /// <summary>
        /// A style value is stored as a plain local value here, so a later SetValue overwrites it
        /// for good and ClearValue drops it back to the default. In Silverlight a style value keeps
        /// its own lower precedence and returns after ClearValue.
        /// </summary>
        internal void Apply(FrameworkElement e)
        {
            foreach (Setter s in Setters)
            {
                if (s.Property != null) { if (!e.IsSet(s.Property) || e.styled.Contains(s.Property.Name)) { e.SetValue(s.Property, s.Value); e.styled.Add(s.Property.Name); } }
                else if (s.PropertyName != null) Xaml.XamlLoader.ApplyStyleSetter(e, s.PropertyName, s.Value);
            }
        }
    }

    public class ResourceDictionary : DependencyObject, IEnumerable<KeyValuePair<object, object>>
    {
        readonly Dictionary<object, object> d = new Dictionary<object, object>();
        public object this[object key] { get => d.TryGetValue(key, out var v) ? v : null; set => d[key] = value; }
        public int Count => d.Count;
        public void Add(object key, object value) => d.Add(key, value);
        public bool Contains(object key) => d.ContainsKey(key);
        public bool Remove(object key) => d.Remove(key);
        public IEnumerator<KeyValuePair<object, object>> GetEnumerator() => d.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => d.GetEnumerator();
    }

    public abstract class FrameworkTemplate : DependencyObject
    {
        internal XElement Xml;
        internal object Component;
        internal List<object> Context;

        internal DependencyObject Build(object dataContext, bool setDataContext)
        {
            if (Xml == null) return null;
            var root = Xaml.XamlLoader.LoadTemplate(this);
            if (setDataContext && root is FrameworkElement fe) fe.DataContext = dataContext;
            return root;
        }
    }

    public class DataTemplate : FrameworkTemplate
    {
        public DependencyObject LoadContent() => Build(null, false);
    }

    public class Application
    {
        static Application current;
        UIElement rootVisual;

        public Application()
        {
            current = this;
            Dispatcher.Main.Adopt();
            Resources = Theme.Create();
        }

        public static Application Current => current;
        public ResourceDictionary Resources { get; set; }
        public IList ApplicationLifetimeObjects { get; } = new List<object>();
        public SilverlightHost Host { get; } = new SilverlightHost();

        public UIElement RootVisual
        {
            get => rootVisual;
            set
            {
                if (rootVisual == value) return;
                if (rootVisual != null) System.Windows.Host.SetLoaded(rootVisual, false);
                rootVisual = value;
                if (value != null) System.Windows.Host.SetLoaded(value, true);
            }
        }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// Not a Silverlight member: code raises UnhandledException through it by hand and learns
        /// whether a handler set Handled.
        /// </summary>
        public bool RaiseUnhandledException(Exception exception)
        {
            var args = new ApplicationUnhandledExceptionEventArgs(exception, false);
            UnhandledException?.Invoke(this, args);
            return args.Handled;
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var rel = RelPath(resourceLocator);
            var asm = component.GetType().Assembly;
            using (var s = asm.GetManifestResourceStream(rel))
            {
                if (s == null) throw new ArgumentException("No embedded XAML resource '" + rel + "' in " + asm.GetName().Name);
                Xaml.XamlLoader.LoadComponent(component, XDocument.Load(s).Root);
            }
        }

        internal static string RelPath(Uri uri)
        {
            var s = uri.OriginalString;
            int i = s.IndexOf(";component/", StringComparison.OrdinalIgnoreCase);
            if (i >= 0) s = s.Substring(i + ";component/".Length);
            int q = s.IndexOf('?'); if (q >= 0) s = s.Substring(0, q);
            return s.TrimStart('/');
        }

        /// <summary>
        /// Looks in a loaded assembly's embedded resources, then in files under the program folder
        /// and the app assembly's folder, not in a XAP package; when nothing is found it gives
        /// null.
        /// </summary>
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            var s = uriResource.OriginalString;
            if (s.IndexOf(";component/", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                var asmName = s.TrimStart('/').Split(';')[0];
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                    if (a.GetName().Name == asmName)
                    {
                        var st = a.GetManifestResourceStream(RelPath(uriResource));
                        if (st != null) return new StreamResourceInfo(st, null);
                    }
                s = RelPath(uriResource);
            }
            var rel = s.TrimStart('/').Replace('/', Path.DirectorySeparatorChar);
            var dirs = new List<string> { AppDomain.CurrentDomain.BaseDirectory };
            if (current != null) dirs.Add(Path.GetDirectoryName(current.GetType().Assembly.Location));
            foreach (var dir in dirs)
            {
                var file = Path.Combine(dir, rel);
                if (File.Exists(file)) return new StreamResourceInfo(new MemoryStream(File.ReadAllBytes(file)), null);
            }
            return null;
        }
    }

    public class Deployment : DependencyObject
    {
        public static Deployment Current { get; } = new Deployment();
    }

    static class Theme
    {
        /// <summary>
        /// Always the dark theme with one fixed accent, whereas a phone supplies the theme and
        /// accent the user chose, and PhoneDarkThemeVisibility and PhoneLightThemeVisibility follow
        /// it.
        /// </summary>
        static SolidColorBrush B(uint argb) => new SolidColorBrush(Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb));

        static Style TextStyle(double size, string font, Thickness margin, SolidColorBrush fg)
        {
            var s = new Style(typeof(System.Windows.Controls.TextBlock));
            s.Setters.Add(new Setter(System.Windows.Controls.TextBlock.FontFamilyProperty, new FontFamily(font)));
            s.Setters.Add(new Setter(System.Windows.Controls.TextBlock.FontSizeProperty, size));
            s.Setters.Add(new Setter(System.Windows.Controls.TextBlock.ForegroundProperty, fg));
            s.Setters.Add(new Setter(FrameworkElement.MarginProperty, margin));
            return s;
        }

        internal static ResourceDictionary Create()
        {
            var r = new ResourceDictionary();
            var fg = B(0xFFFFFFFF); var accent = B(0xFF1BA1E2); var subtle = B(0x99FFFFFF);
            r["PhoneDarkThemeVisibility"] = Visibility.Visible;
            r["PhoneLightThemeVisibility"] = Visibility.Collapsed;
            r["PhoneFontFamilyNormal"] = new FontFamily("Segoe WP");
            r["PhoneFontFamilyLight"] = new FontFamily("Segoe WP Light");
            r["PhoneFontFamilySemiLight"] = new FontFamily("Segoe WP SemiLight");
            r["PhoneFontFamilySemiBold"] = new FontFamily("Segoe WP Semibold");
            r["PhoneFontSizeSmall"] = 18.667; r["PhoneFontSizeNormal"] = 20.0; r["PhoneFontSizeMedium"] = 22.667;
            r["PhoneFontSizeMediumLarge"] = 25.333; r["PhoneFontSizeLarge"] = 32.0; r["PhoneFontSizeExtraLarge"] = 42.667;
            r["PhoneFontSizeExtraExtraLarge"] = 72.0; r["PhoneFontSizeHuge"] = 186.667;
            r["PhoneForegroundBrush"] = fg; r["PhoneBackgroundBrush"] = B(0xFF000000); r["PhoneAccentBrush"] = accent;
            r["PhoneContrastBackgroundBrush"] = B(0xFFFFFFFF); r["PhoneContrastForegroundBrush"] = B(0xFF000000);
            r["PhoneSubtleBrush"] = subtle; r["PhoneDisabledBrush"] = B(0x66FFFFFF); r["PhoneChromeBrush"] = B(0xFF1F1F1F);
            r["PhoneBorderBrush"] = B(0xBFFFFFFF); r["PhoneTextBoxBrush"] = B(0xBFFFFFFF); r["PhoneSemitransparentBrush"] = B(0xAA000000);
            r["PhoneTransparentBrush"] = B(0x00FFFFFF);
            r["PhoneForegroundColor"] = Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF); r["PhoneBackgroundColor"] = Color.FromArgb(0xFF, 0, 0, 0);
            r["PhoneAccentColor"] = Color.FromArgb(0xFF, 0x1B, 0xA1, 0xE2);
            r["PhoneHorizontalMargin"] = new Thickness(12, 0, 12, 0); r["PhoneVerticalMargin"] = new Thickness(0, 12, 0, 12);
            r["PhoneMargin"] = new Thickness(12); r["PhoneTouchTargetOverhang"] = new Thickness(12);
            r["PhoneBorderThickness"] = new Thickness(3);
            r["PhoneTextNormalStyle"] = TextStyle(20, "Segoe WP", new Thickness(12, 0, 12, 0), fg);
            r["PhoneTextTitle1Style"] = TextStyle(72, "Segoe WP SemiLight", new Thickness(9, 0, 0, 0), fg);
            r["PhoneTextTitle2Style"] = TextStyle(42.667, "Segoe WP SemiLight", new Thickness(12, 0, 12, 0), fg);
            r["PhoneTextTitle3Style"] = TextStyle(32, "Segoe WP SemiLight", new Thickness(12, 0, 12, 0), fg);
            r["PhoneTextLargeStyle"] = TextStyle(32, "Segoe WP SemiLight", new Thickness(12, 0, 12, 0), fg);
            r["PhoneTextExtraLargeStyle"] = TextStyle(42.667, "Segoe WP SemiLight", new Thickness(12, 0, 12, 0), fg);
            r["PhoneTextSmallStyle"] = TextStyle(18.667, "Segoe WP", new Thickness(12, 0, 12, 0), subtle);
            r["PhoneTextSubtleStyle"] = TextStyle(20, "Segoe WP", new Thickness(12, 0, 12, 0), subtle);
            r["PhoneTextAccentStyle"] = TextStyle(20, "Segoe WP SemiBold", new Thickness(12, 0, 12, 0), accent);
            r["PhoneTextGroupHeaderStyle"] = TextStyle(32, "Segoe WP SemiLight", new Thickness(12, 0, 12, 0), subtle);
            return r;
        }
    }
}

namespace System.Windows.Interop
{
    public sealed class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public sealed class Settings
    {
        /// <summary>
        /// Only stored: nothing here draws frame rate counters, unlike Silverlight, which shows
        /// them when this is true.
        /// </summary>
        public bool EnableFrameRateCounter { get; set; }
    }
}
