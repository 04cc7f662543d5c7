// Stand-in for Silverlight for Windows Phone 7: System.Windows.UIElement and FrameworkElement (element tree, names, Loaded, SizeChanged, bindings; positions from the minimal layout in Host.cs; no rendering).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows
{
    public abstract class UIElement : DependencyObject
    {
        internal UIElement VParent;
        internal bool IsLoadedTree;
        internal double layoutX, layoutY, renderWidth, renderHeight;
        internal Size reported;
        internal static readonly UIElement[] NoKids = new UIElement[0];

        public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Reg("Visibility", typeof(UIElement), Visibility.Visible);
        public static readonly DependencyProperty OpacityProperty = DependencyProperty.Reg("Opacity", typeof(UIElement), 1.0);
        public static readonly DependencyProperty RenderTransformProperty = DependencyProperty.Reg<Transform>("RenderTransform", typeof(UIElement));

        public Visibility Visibility { get => (Visibility)GetValue(VisibilityProperty); set => SetValue(VisibilityProperty, value); }
        public double Opacity { get => (double)GetValue(OpacityProperty); set => SetValue(OpacityProperty, value); }
        public Transform RenderTransform { get => (Transform)GetValue(RenderTransformProperty); set => SetValue(RenderTransformProperty, value); }

        /// <summary>
        /// Reading RenderSize here runs a layout pass first when the tree has changed, whereas in
        /// Silverlight it only reports the result of the last asynchronous layout pass.
        /// </summary>
        public Size RenderSize { get { Host.EnsureLayout(this); return new Size(renderWidth, renderHeight); } }

        public event MouseButtonEventHandler MouseLeftButtonDown;
        public event MouseButtonEventHandler MouseLeftButtonUp;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event EventHandler<GestureEventArgs> Tap;
        public event EventHandler<GestureEventArgs> DoubleTap;
        public event EventHandler<GestureEventArgs> Hold;

        internal virtual IEnumerable<UIElement> VisualChildren => NoKids;
        internal override DependencyObject InheritanceParent => VParent;

        internal void AttachChild(UIElement child)
        {
            if (child == null) return;
            if (child.VParent != null && child.VParent != this) throw new InvalidOperationException("Element is already the child of another element.");
            child.VParent = this; Host.Version++;
            Host.RefreshBindings(child);
            if (IsLoadedTree) Host.SetLoaded(child, true);
        }

        internal void DetachChild(UIElement child)
        {
            if (child == null || child.VParent != this) return;
            child.VParent = null; Host.Version++;
            if (child.IsLoadedTree) Host.SetLoaded(child, false);
        }

        public GeneralTransform TransformToVisual(UIElement visual)
        {
            var a = Host.Origin(this, out var ra);
            // Only translations are kept: the result is a TranslateTransform built from origin
            // offsets, while Silverlight's transform also carries any scale, rotation or skew in
            // the RenderTransforms along the way.
            if (visual == null) return new TranslateTransform { X = a.X, Y = a.Y };
            var b = Host.Origin(visual, out var rb);
            if (ra != rb) throw new ArgumentException("The specified Visual and this Visual do not share a common ancestor.");
            return new TranslateTransform { X = a.X - b.X, Y = a.Y - b.Y };
        }

        public void UpdateLayout() => Host.LayoutAll(Host.RootOf(this));

        internal bool RaiseMouse(bool up, MouseButtonEventArgs e) { (up ? MouseLeftButtonUp : MouseLeftButtonDown)?.Invoke(this, e); return e.Handled; }
        internal bool RaiseKey(bool up, KeyEventArgs e) { (up ? KeyUp : KeyDown)?.Invoke(this, e); return e.Handled; }
        internal bool RaiseGesture(string name, GestureEventArgs e)
        {
            var h = name == "Tap" ? Tap : name == "DoubleTap" ? DoubleTap : name == "Hold" ? Hold : null;
            h?.Invoke(this, e); return e.Handled;
        }

        /// <summary>
        /// RaiseHold and RaiseMouseLeftButtonUp are not part of Silverlight's UIElement; they
        /// bubble the event from this element up through VParent and stop at the first handler that
        /// sets Handled.
        /// </summary>
        public void RaiseHold() => Host.Bubble(this, el => el.RaiseGesture("Hold", new GestureEventArgs { OriginalSource = this, HostPosition = Host.CenterOf(this) }));
        public void RaiseMouseLeftButtonUp() => Host.Bubble(this, el => el.RaiseMouse(true, new MouseButtonEventArgs { OriginalSource = this, HostPosition = Host.CenterOf(this) }));
    }

    public class FrameworkElement : UIElement
    {
        internal Dictionary<string, object> NameScope;
        internal List<KeyValuePair<Reflection.PropertyInfo, Binding>> Bindings;
        internal HashSet<string> styled = new HashSet<string>();

        public static readonly DependencyProperty NameProperty = DependencyProperty.Reg("Name", typeof(FrameworkElement), "");
        public static readonly DependencyProperty TagProperty = DependencyProperty.Reg<object>("Tag", typeof(FrameworkElement));
        public static readonly DependencyProperty DataContextProperty = DependencyProperty.Reg<object>("DataContext", typeof(FrameworkElement), null, (d, o, n) => Host.RefreshBindings((UIElement)d));
        public static readonly DependencyProperty WidthProperty = DependencyProperty.Reg("Width", typeof(FrameworkElement), double.NaN);
        public static readonly DependencyProperty HeightProperty = DependencyProperty.Reg("Height", typeof(FrameworkElement), double.NaN);
        public static readonly DependencyProperty MarginProperty = DependencyProperty.Reg<Thickness>("Margin", typeof(FrameworkElement));
        public static readonly DependencyProperty HorizontalAlignmentProperty = DependencyProperty.Reg("HorizontalAlignment", typeof(FrameworkElement), HorizontalAlignment.Stretch);
        public static readonly DependencyProperty VerticalAlignmentProperty = DependencyProperty.Reg("VerticalAlignment", typeof(FrameworkElement), VerticalAlignment.Stretch);
        public static readonly DependencyProperty StyleProperty = DependencyProperty.Reg<Style>("Style", typeof(FrameworkElement), null, (d, o, n) => ((Style)n)?.Apply((FrameworkElement)d));

        static FrameworkElement() { DataContextProperty.Inherits = true; }

        public string Name { get => (string)GetValue(NameProperty); set => SetValue(NameProperty, value); }
        public object Tag { get => GetValue(TagProperty); set => SetValue(TagProperty, value); }
        public object DataContext { get => GetValue(DataContextProperty); set => SetValue(DataContextProperty, value); }
        public double Width { get => (double)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }
        public double Height { get => (double)GetValue(HeightProperty); set => SetValue(HeightProperty, value); }
        public Thickness Margin { get => (Thickness)GetValue(MarginProperty); set => SetValue(MarginProperty, value); }
        public HorizontalAlignment HorizontalAlignment { get => (HorizontalAlignment)GetValue(HorizontalAlignmentProperty); set => SetValue(HorizontalAlignmentProperty, value); }
        public VerticalAlignment VerticalAlignment { get => (VerticalAlignment)GetValue(VerticalAlignmentProperty); set => SetValue(VerticalAlignmentProperty, value); }
        public Style Style { get => (Style)GetValue(StyleProperty); set => SetValue(StyleProperty, value); }
        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();
        /// <summary>
        /// Like RenderSize, ActualWidth and ActualHeight force a layout pass when the tree has
        /// changed, where Silverlight would return the last computed size (zero before the first
        /// layout).
        /// </summary>
        public double ActualWidth { get { Host.EnsureLayout(this); return renderWidth; } }
        public double ActualHeight { get { Host.EnsureLayout(this); return renderHeight; } }

        public event RoutedEventHandler Loaded;
        public event SizeChangedEventHandler SizeChanged;

        internal void RaiseLoaded() => Loaded?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
        internal void RaiseSizeChanged(Size old, Size newSize) => SizeChanged?.Invoke(this, new SizeChangedEventArgs(old, newSize) { OriginalSource = this });

        internal void RegisterName(string name, object o)
        {
            if (NameScope == null) NameScope = new Dictionary<string, object>();
            NameScope[name] = o;
        }

        public object FindName(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            for (UIElement e = this; e != null; e = e.VParent)
                if (e is FrameworkElement fe && fe.NameScope != null)
                {
                    if (fe.NameScope.TryGetValue(name, out var o)) return o;
                    break;
                }
            // Silverlight's FindName looks only in the namescope, but this stub then searches
            // visual descendants breadth-first by Name, so it also finds elements that were added
            // in code and never registered.
            var queue = new Queue<UIElement>(VisualChildren);
            while (queue.Count > 0)
            {
                var e = queue.Dequeue();
                if (e is FrameworkElement fe && fe.Name == name) return fe;
                foreach (var c in e.VisualChildren) queue.Enqueue(c);
            }
            return null;
        }

        internal void AddBinding(Reflection.PropertyInfo pi, Binding b)
        {
            if (Bindings == null) Bindings = new List<KeyValuePair<Reflection.PropertyInfo, Binding>>();
            Bindings.RemoveAll(x => x.Key.Name == pi.Name);
            Bindings.Add(new KeyValuePair<Reflection.PropertyInfo, Binding>(pi, b));
            b.Apply(this, pi);
        }

        public override string ToString() => GetType().FullName;
    }
}
