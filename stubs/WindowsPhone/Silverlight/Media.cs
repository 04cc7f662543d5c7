// Stand-in for Silverlight for Windows Phone 7: System.Windows.Media (+ .Imaging, .Animation) and System.Windows.Documents (brushes, colors, transforms, images, storyboards that jump to their end values, runs; no rendering).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Media.Animation;

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color { A = a, R = r, G = g, B = b };
        public override string ToString() => "#" + A.ToString("X2") + R.ToString("X2") + G.ToString("X2") + B.ToString("X2");
    }

    public sealed class Colors
    {
        public static Color Transparent => Color.FromArgb(0, 255, 255, 255);
        public static Color Black => Color.FromArgb(255, 0, 0, 0);
        public static Color White => Color.FromArgb(255, 255, 255, 255);
        public static Color Red => Color.FromArgb(255, 255, 0, 0);
        public static Color Green => Color.FromArgb(255, 0, 128, 0);
        public static Color Blue => Color.FromArgb(255, 0, 0, 255);
        public static Color Yellow => Color.FromArgb(255, 255, 255, 0);
        public static Color Gray => Color.FromArgb(255, 128, 128, 128);
    }

    public class FontFamily
    {
        public FontFamily(string familyName) { Source = familyName; }
        public string Source { get; }
        public override string ToString() => Source;
    }

    public abstract class Brush : DependencyObject { }

    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush() { }
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }
        public override string ToString() => Color.ToString();
    }

    public abstract class TileBrush : Brush { }

    public sealed class ImageBrush : TileBrush
    {
        public ImageSource ImageSource { get; set; }
    }

    public abstract class ImageSource : DependencyObject { }

    public abstract class GeneralTransform : DependencyObject
    {
        public Point Transform(Point point) { TryTransform(point, out var r); return r; }
        public abstract bool TryTransform(Point inPoint, out Point outPoint);
    }

    public abstract class Transform : GeneralTransform
    {
        internal virtual Point Offset => new Point();
        public override bool TryTransform(Point inPoint, out Point outPoint) { var o = Offset; outPoint = new Point(inPoint.X + o.X, inPoint.Y + o.Y); return true; }
    }

    public sealed class TranslateTransform : Transform
    {
        public static readonly DependencyProperty XProperty = DependencyProperty.Reg("X", typeof(TranslateTransform), 0.0);
        public static readonly DependencyProperty YProperty = DependencyProperty.Reg("Y", typeof(TranslateTransform), 0.0);
        public double X { get => (double)GetValue(XProperty); set => SetValue(XProperty, value); }
        public double Y { get => (double)GetValue(YProperty); set => SetValue(YProperty, value); }
        internal override Point Offset => new Point(X, Y);
    }

    public static class VisualTreeHelper
    {
        public static DependencyObject GetChild(DependencyObject reference, int childIndex) => ((UIElement)reference).VisualChildren.ElementAt(childIndex);
        public static int GetChildrenCount(DependencyObject reference) => (reference as UIElement)?.VisualChildren.Count() ?? 0;
        public static DependencyObject GetParent(DependencyObject reference) => (reference as UIElement)?.VParent;
        public static IEnumerable<UIElement> FindElementsInHostCoordinates(Point intersectingPoint, UIElement subtree) => Host.HitTest(intersectingPoint, subtree);
    }
}

namespace System.Windows.Media.Imaging
{
    public abstract class BitmapSource : ImageSource { }

    public sealed class BitmapImage : BitmapSource
    {
        public BitmapImage() { }
        public BitmapImage(Uri uriSource) { UriSource = uriSource; }
        public Uri UriSource { get; set; }
        public override string ToString() => UriSource?.OriginalString ?? "";
    }
}

namespace System.Windows.Media.Animation
{
    public abstract class Timeline : DependencyObject
    {
        public Duration Duration { get; set; }
        public event EventHandler Completed;
        internal void RaiseCompleted() => Completed?.Invoke(this, EventArgs.Empty);
        internal virtual object EndValue(object current) => DependencyProperty.UnsetValue;
    }

    public sealed class TimelineCollection : Collection<Timeline> { }

    public sealed class Storyboard : Timeline
    {
        public static readonly DependencyProperty TargetNameProperty = DependencyProperty.Reg<string>("TargetName", typeof(Storyboard), null, null, true);
        public static readonly DependencyProperty TargetPropertyProperty = DependencyProperty.Reg<PropertyPath>("TargetProperty", typeof(Storyboard), null, null, true);
        static readonly DependencyProperty TargetProperty = DependencyProperty.Reg<DependencyObject>("Target", typeof(Storyboard), null, null, true);

        public static string GetTargetName(Timeline element) => (string)element.GetValue(TargetNameProperty);
        public static void SetTargetName(Timeline element, string name) => element.SetValue(TargetNameProperty, name);
        public static PropertyPath GetTargetProperty(Timeline element) => (PropertyPath)element.GetValue(TargetPropertyProperty);
        public static void SetTargetProperty(Timeline element, PropertyPath path) => element.SetValue(TargetPropertyProperty, path);
        public static void SetTarget(Timeline timeline, DependencyObject target) => timeline.SetValue(TargetProperty, target);

        public TimelineCollection Children { get; } = new TimelineCollection();
        internal FrameworkElement ScopeOwner;
        readonly List<Action> undo = new List<Action>();

        /// <summary>
        /// Unlike Silverlight, which runs a storyboard over its Duration and raises Completed
        /// later, Begin sets each target straight to its end value and raises every Completed event
        /// before it returns; animations with no end value are skipped, and Stop puts the old
        /// values back in reverse order.
        /// </summary>
        public void Begin()
        {
            foreach (var t in Children.ToList())
            {
                if (t is Storyboard sb) { if (sb.ScopeOwner == null) sb.ScopeOwner = ScopeOwner; sb.Begin(); continue; }
                var target = (DependencyObject)t.GetValue(TargetProperty);
                var name = GetTargetName(t) ?? GetTargetName(this);
                if (target == null && name != null) target = ScopeOwner?.FindName(name) as DependencyObject;
                if (target == null) target = (DependencyObject)GetValue(TargetProperty);
                var path = GetTargetProperty(t) ?? GetTargetProperty(this);
                if (target == null || path == null) throw new InvalidOperationException("Cannot resolve the animation target " + (name ?? "") + " (" + path?.Path + ").");
                var old = Host.GetPath(target, path);
                var end = t.EndValue(old);
                if (end == DependencyProperty.UnsetValue) continue;
                undo.Add(() => Host.SetPath(target, path, old));
                Host.SetPath(target, path, end);
                t.RaiseCompleted();
            }
            RaiseCompleted();
        }

        public void Stop()
        {
            for (int i = undo.Count - 1; i >= 0; i--) undo[i]();
            undo.Clear();
        }
    }

    public sealed class DoubleAnimation : Timeline
    {
        public double? From { get; set; }
        public double? To { get; set; }
        public double? By { get; set; }
        internal override object EndValue(object current)
        {
            if (To.HasValue) return To.Value;
            if (By.HasValue) return (From ?? Convert.ToDouble(current ?? 0.0, CultureInfo.InvariantCulture)) + By.Value;
            // With only From set, this stub ends the animation at From, unlike Silverlight, where
            // such an animation runs from From back to the property's base value.
            if (From.HasValue) return From.Value;
            return DependencyProperty.UnsetValue;
        }
    }

}

namespace System.Windows.Documents
{
    public abstract class TextElement : DependencyObject
    {
        public double FontSize { get; set; } = 20;
    }

    public abstract class Inline : TextElement { }

    public sealed class Run : Inline
    {
        string text = "";
        public string Text { get => text; set { text = value ?? ""; Host.Version++; } }
    }

    public sealed class LineBreak : Inline { }

    public sealed class InlineCollection : Collection<Inline>
    {
        readonly Action changed;
        internal InlineCollection(Action changed) { this.changed = changed; }
        protected override void InsertItem(int index, Inline item) { base.InsertItem(index, item); changed(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); changed(); }
        protected override void ClearItems() { base.ClearItems(); changed(); }
        protected override void SetItem(int index, Inline item) { base.SetItem(index, item); changed(); }
    }
}
