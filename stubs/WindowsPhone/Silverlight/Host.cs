// Stand-in for the Windows Phone 7 Silverlight host's layout and input plumbing: the minimal layout (explicit sizes, text 15 px a character by 30 px, stacking/overlapping panels, Canvas positions, translations), hit testing, Loaded, bindings refresh, and the phone's hooks (LayoutAll, Describe, Walk, CenterOf). No rendering.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Microsoft.Phone.Controls;

namespace System.Windows
{
    public static class Host
    {
        public const double ScreenWidth = 480, ScreenHeight = 800;
        internal static int Version;
        static int laidOut = -1; static UIElement laidRoot;
        public static readonly List<string> Warnings = new List<string>();

        internal static void Warn(string s) { if (!Warnings.Contains(s)) Warnings.Add(s); }

        public static UIElement RootOf(UIElement e) { while (e.VParent != null) e = e.VParent; return e; }

        internal static T Ancestor<T>(UIElement e) where T : UIElement
        {
            for (; e != null; e = e.VParent) if (e is T t) return t;
            return null;
        }

        internal static bool Bubble(UIElement start, Func<UIElement, bool> f)
        {
            for (var e = start; e != null; e = e.VParent) if (f(e)) return true;
            return false;
        }

        public static IEnumerable<UIElement> Walk(UIElement root)
        {
            yield return root;
            foreach (var c in root.VisualChildren.ToList())
                foreach (var d in Walk(c)) yield return d;
        }

        internal static void SetLoaded(UIElement root, bool loaded)
        {
            var all = Walk(root).Where(e => e.IsLoadedTree != loaded).ToList();
            foreach (var e in all) e.IsLoadedTree = loaded;
            if (loaded) foreach (var e in all) (e as FrameworkElement)?.RaiseLoaded();
        }

        internal static void RefreshBindings(UIElement root)
        {
            foreach (var e in Walk(root))
                if (e is FrameworkElement fe && fe.Bindings != null)
                    foreach (var b in fe.Bindings.ToList()) b.Value.Apply(fe, b.Key);
        }

        #region Layout

        /// <summary>
        /// Text is sized at a fixed 15 px per character and 30 px high, ignoring font, size and
        /// wrapping, unlike Silverlight, which measures with the actual font metrics; for example,
        /// "Save" gives 60 by 30.
        /// </summary>
        static Size Text(string s) => new Size(string.IsNullOrEmpty(s) ? 0 : 15 * s.Length, 30);
        static Size Add(Size s, Thickness t) => new Size(s.Width + t.Left + t.Right, s.Height + t.Top + t.Bottom);
        static Thickness Sum(Thickness a, Thickness b) => new Thickness(a.Left + b.Left, a.Top + b.Top, a.Right + b.Right, a.Bottom + b.Bottom);
        static Size Max(IEnumerable<Size> all) => new Size(all.Select(s => s.Width).DefaultIfEmpty(0).Max(), all.Select(s => s.Height).DefaultIfEmpty(0).Max());

        static readonly Dictionary<UIElement, KeyValuePair<int, Size>> measured = new Dictionary<UIElement, KeyValuePair<int, Size>>();

        internal static Size Measure(UIElement e)
        {
            if (e.Visibility == Visibility.Collapsed) return new Size();
            if (measured.TryGetValue(e, out var m) && m.Key == Version) return m.Value;
            var c = MeasureContent(e);
            if (e is FrameworkElement fe)
            {
                double w = double.IsNaN(fe.Width) ? c.Width : fe.Width, h = double.IsNaN(fe.Height) ? c.Height : fe.Height;
                c = Add(new Size(w, h), fe.Margin);
            }
            if (measured.Count > 20000) measured.Clear();
            measured[e] = new KeyValuePair<int, Size>(Version, c);
            return c;
        }

        static Size MeasureContent(UIElement e)
        {
            switch (e)
            {
                case TextBlock t: return Add(Text(t.Text), t.Padding);
                case TextBox tb: return Add(Text(tb.Text), Sum(tb.Padding, tb.BorderThickness));
                case StackPanel sp:
                    var sizes = sp.Children.Select(Measure).ToList();
                    return sp.Orientation == Orientation.Vertical
                        ? new Size(sizes.Select(s => s.Width).DefaultIfEmpty(0).Max(), sizes.Sum(s => s.Height))
                        : new Size(sizes.Sum(s => s.Width), sizes.Select(s => s.Height).DefaultIfEmpty(0).Max());
                case Canvas _: return new Size();
                case Grid g:
                    if (g.RowDefinitions.Count == 0 && g.ColumnDefinitions.Count == 0) return Max(g.Children.Select(Measure));
                    return new Size(GridSizes(g, false, double.PositiveInfinity).Sum(), GridSizes(g, true, double.PositiveInfinity).Sum());
                case Panel p: return Max(p.Children.Select(Measure));
                case Border b: return Add(b.Child == null ? new Size() : Measure(b.Child), Sum(b.Padding, b.BorderThickness));
                case ItemsControl ic: return Measure(ic.root);
                case ScrollViewer sv:
                    var ks = sv.VisualChildren.Select(Measure).FirstOrDefault();
                    return Add(new Size(sv.HorizontalScrollBarVisibility == ScrollBarVisibility.Disabled ? ks.Width : Math.Min(ks.Width, ScreenWidth),
                                        sv.VerticalScrollBarVisibility == ScrollBarVisibility.Disabled ? ks.Height : Math.Min(ks.Height, ScreenHeight)), Sum(sv.Padding, sv.BorderThickness));
                case ToggleSwitch ts: return new Size(Math.Max(Text(ts.Header?.ToString()).Width, 120), ts.Header == null ? 30 : 60);
                case ProgressBar _: return new Size(0, 10);
                case RangeBase _: return new Size(0, 30);
                case Control ctl:
                    var kid = ctl.VisualChildren.FirstOrDefault();
                    var inner = kid != null ? Measure(kid) : ctl is ContentControl cc && cc.Content != null ? Text(cc.Content.ToString()) : new Size();
                    if (ctl is ToggleButton) inner.Width += 40;
                    return Add(inner, Sum(ctl.Padding, ctl.BorderThickness));
                default:
                    var k = e.VisualChildren.FirstOrDefault();
                    return k != null ? Measure(k) : new Size();
            }
        }

        static double[] GridSizes(Grid g, bool rows, double avail)
        {
            var defs = rows ? g.RowDefinitions.Select(r => r.Height).ToList() : g.ColumnDefinitions.Select(c => c.Width).ToList();
            if (defs.Count == 0) defs.Add(new GridLength(1, GridUnitType.Star));
            var sizes = new double[defs.Count];
            foreach (FrameworkElement c in g.Children.OfType<FrameworkElement>())
            {
                int span = rows ? Grid.GetRowSpan(c) : Grid.GetColumnSpan(c);
                if (span != 1) continue;
                int i = Math.Max(0, Math.Min(defs.Count - 1, rows ? Grid.GetRow(c) : Grid.GetColumn(c)));
                if (defs[i].IsAbsolute) continue;
                var m = Measure(c);
                sizes[i] = Math.Max(sizes[i], rows ? m.Height : m.Width);
            }
            for (int i = 0; i < defs.Count; i++) if (defs[i].IsAbsolute) sizes[i] = defs[i].Value;
            if (!double.IsInfinity(avail))
            {
                double fixedSum = 0, stars = 0;
                for (int i = 0; i < defs.Count; i++) if (defs[i].IsStar) stars += defs[i].Value; else fixedSum += sizes[i];
                double rest = Math.Max(0, avail - fixedSum);
                if (stars > 0) for (int i = 0; i < defs.Count; i++) if (defs[i].IsStar) sizes[i] = rest * defs[i].Value / stars;
            }
            for (int i = 0; i < defs.Count; i++)
            {
                if (rows && i < g.RowDefinitions.Count) g.RowDefinitions[i].ActualHeight = sizes[i];
                if (!rows && i < g.ColumnDefinitions.Count) g.ColumnDefinitions[i].ActualWidth = sizes[i];
            }
            return sizes;
        }

        static void Arrange(UIElement e, double sx, double sy, double sw, double sh)
        {
            e.layoutX = sx; e.layoutY = sy;
            if (e.Visibility == Visibility.Collapsed) { e.renderWidth = e.renderHeight = 0; return; }
            var fe = e as FrameworkElement;
            var m = fe?.Margin ?? new Thickness();
            var d = Measure(e);
            double dw = Math.Max(0, d.Width - m.Left - m.Right), dh = Math.Max(0, d.Height - m.Top - m.Bottom);
            var ha = fe?.HorizontalAlignment ?? HorizontalAlignment.Stretch;
            var va = fe?.VerticalAlignment ?? VerticalAlignment.Stretch;
            double w = dw, h = dh;
            if (ha == HorizontalAlignment.Stretch && (fe == null || double.IsNaN(fe.Width)) && !double.IsInfinity(sw)) w = Math.Max(dw, sw - m.Left - m.Right);
            if (va == VerticalAlignment.Stretch && (fe == null || double.IsNaN(fe.Height)) && !double.IsInfinity(sh)) h = Math.Max(dh, sh - m.Top - m.Bottom);
            double x = m.Left, y = m.Top;
            if (!double.IsInfinity(sw))
            {
                double free = sw - m.Left - m.Right - w;
                if (ha == HorizontalAlignment.Right) x += free; else if (ha == HorizontalAlignment.Center || ha == HorizontalAlignment.Stretch) x += Math.Max(0, free) / 2;
            }
            if (!double.IsInfinity(sh))
            {
                double free = sh - m.Top - m.Bottom - h;
                if (va == VerticalAlignment.Bottom) y += free; else if (va == VerticalAlignment.Center || va == VerticalAlignment.Stretch) y += Math.Max(0, free) / 2;
            }
            e.layoutX = sx + x; e.layoutY = sy + y; e.renderWidth = w; e.renderHeight = h;
            ArrangeChildren(e, w, h);
        }

        static void Inset(UIElement child, Thickness t, double w, double h)
        {
            if (child != null) Arrange(child, t.Left, t.Top, Math.Max(0, w - t.Left - t.Right), Math.Max(0, h - t.Top - t.Bottom));
        }

        static void ArrangeChildren(UIElement e, double w, double h)
        {
            switch (e)
            {
                case StackPanel sp:
                    double pos = 0;
                    foreach (var c in sp.Children)
                    {
                        var m = Measure(c);
                        if (sp.Orientation == Orientation.Vertical) { Arrange(c, 0, pos, w, m.Height); pos += m.Height; }
                        else { Arrange(c, pos, 0, m.Width, h); pos += m.Width; }
                    }
                    break;
                case Canvas cv:
                    foreach (var c in cv.Children)
                    {
                        double l = Canvas.GetLeft(c), t = Canvas.GetTop(c);
                        Arrange(c, double.IsNaN(l) ? 0 : l, double.IsNaN(t) ? 0 : t, double.PositiveInfinity, double.PositiveInfinity);
                    }
                    break;
                case Grid g:
                    var rows = GridSizes(g, true, h); var cols = GridSizes(g, false, w);
                    foreach (var c in g.Children)
                    {
                        var fe = c as FrameworkElement;
                        int r = Math.Max(0, Math.Min(rows.Length - 1, fe == null ? 0 : Grid.GetRow(fe))), col = Math.Max(0, Math.Min(cols.Length - 1, fe == null ? 0 : Grid.GetColumn(fe)));
                        int rs = Math.Max(1, fe == null ? 1 : Grid.GetRowSpan(fe)), cs = Math.Max(1, fe == null ? 1 : Grid.GetColumnSpan(fe));
                        Arrange(c, cols.Take(col).Sum(), rows.Take(r).Sum(), cols.Skip(col).Take(cs).Sum(), rows.Skip(r).Take(rs).Sum());
                    }
                    break;
                case Panel p: foreach (var c in p.Children) Arrange(c, 0, 0, w, h); break;
                case Border b: Inset(b.Child, Sum(b.BorderThickness, b.Padding), w, h); break;
                case ScrollViewer sv:
                    var content = sv.VisualChildren.FirstOrDefault();
                    if (content == null) break;
                    var cm = Measure(content);
                    double aw = sv.HorizontalScrollBarVisibility == ScrollBarVisibility.Disabled ? w : Math.Max(w, cm.Width);
                    double ah = sv.VerticalScrollBarVisibility == ScrollBarVisibility.Disabled ? h : Math.Max(h, cm.Height);
                    // Only HorizontalOffset shifts the content; VerticalOffset is ignored, unlike
                    // Silverlight, where the ScrollViewer also moves its content up by its
                    // vertical offset.
                    Arrange(content, -sv.HorizontalOffset, 0, aw, ah);
                    break;
                case ItemsControl ic: Arrange(ic.root, 0, 0, w, h); break;
                case Control ctl: Inset(ctl.VisualChildren.FirstOrDefault(), Sum(ctl.BorderThickness, ctl.Padding), w, h); break;
                default: var k = e.VisualChildren.FirstOrDefault(); if (k != null) Arrange(k, 0, 0, w, h); break;
            }
        }

        static void ArrangeRoot(UIElement root)
        {
            bool screen = Application.Current != null && Application.Current.RootVisual == root;
            Arrange(root, 0, 0, screen ? ScreenWidth : double.PositiveInfinity, screen ? ScreenHeight : double.PositiveInfinity);
            root.layoutX = root.layoutY = 0;
            laidOut = Version; laidRoot = root;
        }

        internal static void EnsureLayout(UIElement e)
        {
            var root = RootOf(e);
            if (laidOut != Version || laidRoot != root) ArrangeRoot(root);
        }

        public static void LayoutAll() { if (Application.Current?.RootVisual != null) LayoutAll(Application.Current.RootVisual); }

        public static void LayoutAll(UIElement root)
        {
            ArrangeRoot(root);
            var changed = new List<KeyValuePair<FrameworkElement, Size>>();
            foreach (var e in Walk(root))
            {
                var s = new Size(e.renderWidth, e.renderHeight);
                if (e is FrameworkElement fe && (s.Width != e.reported.Width || s.Height != e.reported.Height))
                { changed.Add(new KeyValuePair<FrameworkElement, Size>(fe, e.reported)); e.reported = s; }
            }
            foreach (var c in changed) c.Key.RaiseSizeChanged(c.Value, new Size(c.Key.renderWidth, c.Key.renderHeight));
        }

        static Point Shift(UIElement e)
        {
            var t = e.RenderTransform;
            if (t == null) return new Point();
            // Only the point the transform maps the origin to is used, so a RenderTransform counts
            // as a pure translation here, while in Silverlight scale and rotation also change an
            // element's bounds for layout and hit testing.
            return t.Transform(new Point());
        }

        internal static Point Origin(UIElement e, out UIElement root)
        {
            EnsureLayout(e);
            double x = 0, y = 0; root = e;
            for (var p = e; p != null; p = p.VParent) { var s = Shift(p); x += p.layoutX + s.X; y += p.layoutY + s.Y; root = p; }
            return new Point(x, y);
        }

        internal static Point Relative(Point host, UIElement relativeTo)
        {
            if (relativeTo == null) return host;
            var o = Origin(relativeTo, out _);
            return new Point(host.X - o.X, host.Y - o.Y);
        }

        public static Point CenterOf(UIElement e)
        {
            var o = Origin(e, out _);
            return new Point(o.X + e.renderWidth / 2, o.Y + e.renderHeight / 2);
        }

        #endregion

        #region Hit testing

        internal static IEnumerable<UIElement> HitTest(Point p, UIElement subtree)
        {
            var list = new List<UIElement>();
            if (subtree == null) return list;
            EnsureLayout(subtree);
            var po = subtree.VParent == null ? new Point() : Origin(subtree.VParent, out _);
            Collect(subtree, p, po.X, po.Y, list);
            return list;
        }

        /// <summary>
        /// Elements with Opacity 0 are dropped from hit testing and from Describe, unlike
        /// Silverlight, where a fully transparent element still receives input; IsHitTestVisible is
        /// not consulted.
        /// </summary>
        static bool Hidden(UIElement e) =>
            e.Visibility == Visibility.Collapsed || e.Opacity <= 0 ||
            (e is FrameworkElement fe && (fe.Height == 0 || fe.Width == 0));

        static bool Collect(UIElement e, Point p, double px, double py, List<UIElement> list)
        {
            if (Hidden(e)) return false;
            var s = Shift(e);
            double ax = px + e.layoutX + s.X, ay = py + e.layoutY + s.Y;
            bool inside = p.X >= ax && p.X <= ax + e.renderWidth && p.Y >= ay && p.Y <= ay + e.renderHeight;
            if (e is ScrollViewer && !inside) return false;
            bool any = false;
            foreach (var c in e.VisualChildren.Reverse().ToList()) if (Collect(c, p, ax, ay, list)) any = true;
            bool self = false;
            if (inside)
                switch (e)
                {
                    case TextBlock t:
                        var ts = Text(t.Text);
                        self = ts.Width > 0 && p.X <= ax + Math.Min(e.renderWidth, ts.Width + t.Padding.Left + t.Padding.Right) && p.Y <= ay + Math.Min(e.renderHeight, 30 + t.Padding.Top + t.Padding.Bottom);
                        break;
                    case Panel pn: self = pn.Background != null; break;
                    case Border b: self = b.Background != null || b.BorderBrush != null; break;
                    case Image img: self = img.Source != null; break;
                    case TextBox _: case ButtonBase _: case RangeBase _: case ToggleSwitch _: self = true; break;
                    case Control ctl: self = ctl.Background != null; break;
                }
            if (any || self) { list.Add(e); return true; }
            return false;
        }

        #endregion

        #region Animation paths

        static List<string> Segments(string path)
        {
            var r = new List<string>(); int depth = 0; var sb = new StringBuilder();
            foreach (var ch in path)
            {
                if (ch == '(') depth++; else if (ch == ')') depth--;
                if (ch == '.' && depth == 0) { r.Add(sb.ToString()); sb.Clear(); } else sb.Append(ch);
            }
            r.Add(sb.ToString());
            return r;
        }

        static object Seg(object o, string seg, bool set, object value)
        {
            int index = -1;
            var b = seg.IndexOf('[');
            if (b >= 0) { index = int.Parse(seg.Substring(b + 1, seg.IndexOf(']') - b - 1), CultureInfo.InvariantCulture); seg = seg.Substring(0, b); }
            seg = seg.Trim('(', ')');
            DependencyProperty dp = null; string prop = seg;
            var dot = seg.LastIndexOf('.');
            if (dot >= 0)
            {
                prop = seg.Substring(dot + 1);
                var type = Xaml.XamlLoader.DefaultType(seg.Substring(0, dot).Split(':').Last());
                dp = type?.GetField(prop + "Property", Reflection.BindingFlags.Public | Reflection.BindingFlags.Static)?.GetValue(null) as DependencyProperty;
            }
            if (index >= 0)
            {
                var coll = (Collections.IList)(dp != null ? ((DependencyObject)o).GetValue(dp) : o.GetType().GetProperty(prop).GetValue(o));
                if (set) { coll[index] = value; return null; }
                return coll[index];
            }
            if (dp != null && dp.Attached && o is DependencyObject d)
            {
                if (set) { d.SetValue(dp, value); return null; }
                return d.GetValue(dp);
            }
            var pi = o.GetType().GetProperty(prop);
            if (pi == null) throw new InvalidOperationException("Cannot animate '" + seg + "' on " + o.GetType().Name + ".");
            if (set) { pi.SetValue(o, Xaml.XamlLoader.ConvertValue(value, pi.PropertyType)); return null; }
            return pi.GetValue(o);
        }

        internal static object GetPath(DependencyObject target, PropertyPath path)
        {
            object o = target;
            foreach (var s in Segments(path.Path)) o = Seg(o, s, false, null);
            return o;
        }

        internal static void SetPath(DependencyObject target, PropertyPath path, object value)
        {
            var segs = Segments(path.Path);
            object o = target;
            for (int i = 0; i < segs.Count - 1; i++) o = Seg(o, segs[i], false, null);
            Seg(o, segs.Last(), true, value);
        }

        #endregion

        #region Screen

        public static string TextOf(UIElement e)
        {
            switch (e)
            {
                case TextBlock t: return string.IsNullOrEmpty(t.Text) ? null : t.Text;
                case TextBox tb: return tb.Text;
                case ToggleSwitch ts: return (ts.Header?.ToString() ?? "") + (ts.IsChecked == true ? " [On]" : " [Off]");
                case ToggleButton tg: return (tg.Content == null || tg.Content is UIElement ? "" : tg.Content + " ") + (tg.IsChecked == true ? "[x]" : "[ ]");
                case ListBoxItem li:
                    var lb = Ancestor<ListBox>(li);
                    int i = lb == null ? -1 : lb.ItemContainerGenerator.IndexFromContainer(li);
                    var txt = li.ContentTemplate == null && !(li.Content is UIElement) ? li.Content?.ToString() : null;
                    return "#" + i + (li.IsSelected ? " (selected)" : "") + (txt != null ? " " + txt : "");
                case ContentControl cc when cc.ContentTemplate == null && cc.Content != null && !(cc.Content is UIElement): return cc.Content.ToString();
                case ProgressBar pb: return pb.IsIndeterminate ? "(busy)" : null;
                case RangeBase rb: return rb.Value.ToString(CultureInfo.InvariantCulture);
                case Image img: return img.Source?.ToString();
                default: return null;
            }
        }

        public static string Describe(UIElement root)
        {
            var sb = new StringBuilder();
            if (root != null) Describe(sb, root, 0);
            return sb.ToString();
        }

        static void Describe(StringBuilder sb, UIElement e, int depth)
        {
            if (Hidden(e)) return;
            var name = (e as FrameworkElement)?.Name;
            var text = TextOf(e);
            if (!string.IsNullOrEmpty(name) || text != null || e is Page)
            {
                sb.Append(' ', depth * 2).Append(e.GetType().Name);
                if (!string.IsNullOrEmpty(name)) sb.Append(' ').Append(name);
                if (text != null) sb.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
                sb.Append('\n');
                depth++;
            }
            foreach (var c in e.VisualChildren) Describe(sb, c, depth);
        }

        public static bool IsShown(UIElement e)
        {
            for (; e != null; e = e.VParent) if (Hidden(e)) return false;
            return true;
        }

        public static object FocusedElement => Input.FocusManager.GetFocusedElement();

        #endregion
    }
}
