// Stand-in for Silverlight for Windows Phone 7's run-time XAML parser (Application.LoadComponent, System.Windows.Markup.XamlReader, DataTemplate.LoadContent): builds the objects from the XAML, sets properties, attached properties, events, resources, {StaticResource}, {Binding}, names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace System.Windows.Markup
{
    /// <summary>
    /// The stub's XamlParseException carries only a message and an inner exception, whereas
    /// Silverlight's XamlParseException also reports the line number and line position of the
    /// faulty markup.
    /// </summary>
    public class XamlParseException : Exception
    {
        public XamlParseException(string message) : base(message) { }
        public XamlParseException(string message, Exception inner) : base(message, inner) { }
    }

    public static class XamlReader
    {
        public static object Load(string xaml) => Xaml.XamlLoader.LoadLoose(XDocument.Parse(xaml).Root);
    }
}

namespace System.Windows.Xaml
{
    internal sealed class XamlLoader
    {
        internal const string XNs = "http://schemas.microsoft.com/winfx/2006/xaml";
        const string PresNs = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        static Dictionary<string, Type> defaults;
        static readonly Dictionary<string, Type> clr = new Dictionary<string, Type>();

        readonly object component;
        readonly List<object> stack;
        readonly List<KeyValuePair<string, object>> names = new List<KeyValuePair<string, object>>();
        readonly List<Storyboard> storyboards = new List<Storyboard>();

        XamlLoader(object component, List<object> context)
        {
            this.component = component;
            stack = context == null ? new List<object>() : new List<object>(context);
        }

        #region Entry points

        internal static void LoadComponent(object component, XElement root)
        {
            var l = new XamlLoader(component, null);
            l.Fill(root, component);
            l.Finish(component as FrameworkElement);
        }

        internal static DependencyObject LoadTemplate(FrameworkTemplate t)
        {
            var l = new XamlLoader(t.Component, t.Context);
            var o = l.Create(t.Xml);
            l.Finish(o as FrameworkElement);
            return (DependencyObject)o;
        }

        internal static object LoadLoose(XElement root)
        {
            var l = new XamlLoader(null, null);
            var o = l.Create(root);
            l.Finish(o as FrameworkElement);
            return o;
        }

        void Finish(FrameworkElement scope)
        {
            if (scope != null) foreach (var n in names) scope.RegisterName(n.Key, n.Value);
            foreach (var sb in storyboards) if (sb.ScopeOwner == null) sb.ScopeOwner = scope;
        }

        #endregion

        #region Types

        internal static Type DefaultType(string name)
        {
            if (defaults == null)
            {
                var d = new Dictionary<string, Type>();
                foreach (var t in typeof(XamlLoader).Assembly.GetTypes().Where(t => t.IsPublic && t.Namespace != null && t.Namespace.StartsWith("System.Windows")).OrderBy(t => t.Namespace.Length))
                    if (!d.ContainsKey(t.Name)) d[t.Name] = t;
                defaults = d;
            }
            return defaults.TryGetValue(name, out var r) ? r : null;
        }

        static Type ResolveType(XName n)
        {
            var ns = n.NamespaceName; var local = n.LocalName;
            if (ns == PresNs || ns == "") return DefaultType(local);
            if (ns == XNs)
                switch (local)
                {
                    case "String": return typeof(string);
                    case "Double": return typeof(double);
                    case "Int32": return typeof(int);
                    case "Boolean": return typeof(bool);
                    default: return null;
                }
            if (!ns.StartsWith("clr-namespace:")) return null;
            var full = ns.Substring("clr-namespace:".Length).Split(';')[0].Trim() + "." + local;
            // The part after the semicolon (";assembly=…") is thrown away and the type is searched
            // for in every non-dynamic assembly already loaded in the domain, whereas Silverlight
            // loads the assembly named in the clr-namespace mapping.
            lock (clr)
            {
                if (clr.TryGetValue(full, out var t)) return t;
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (a.IsDynamic) continue;
                    t = a.GetType(full);
                    if (t != null) break;
                }
                if (t != null) clr[full] = t;
                return t;
            }
        }

        static Type ResolveTypeName(XElement context, string qname)
        {
            var i = qname.IndexOf(':');
            if (i < 0) return DefaultType(qname);
            var ns = context.GetNamespaceOfPrefix(qname.Substring(0, i));
            return ns == null ? null : ResolveType(ns + qname.Substring(i + 1));
        }

        static PropertyInfo FindProperty(Type t, string name) =>
            t.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.Name == name && p.GetIndexParameters().Length == 0)
             .OrderByDescending(p => Depth(p.DeclaringType)).FirstOrDefault();

        static int Depth(Type t) { int d = 0; for (; t != null; t = t.BaseType) d++; return d; }

        static DependencyProperty FindDP(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                var f = t.GetField(name + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (f != null && f.GetValue(null) is DependencyProperty dp) return dp;
            }
            return null;
        }

        #endregion

        #region Building

        object Create(XElement e)
        {
            var type = ResolveType(e.Name);
            if (type == null) throw new XamlParseException("Unknown XAML element <" + e.Name.LocalName + "> (namespace '" + e.Name.NamespaceName + "').");
            if (type == typeof(string) || type.IsPrimitive) return ConvertValue(Collapse(e.Value), type);
            object o;
            try { o = Activator.CreateInstance(type); }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                throw new XamlParseException("Creating <" + e.Name.LocalName + "> failed: " + ex.InnerException.Message, ex.InnerException);
            }
            if (o is FrameworkTemplate t)
            {
                stack.Add(o);
                foreach (var a in e.Attributes()) SetAttribute(e, o, a);
                stack.RemoveAt(stack.Count - 1);
                t.Xml = e.Elements().FirstOrDefault(c => !c.Name.LocalName.Contains("."));
                t.Component = component;
                t.Context = new List<object>(stack);
                return o;
            }
            Fill(e, o);
            return o;
        }

        static string Collapse(string s) => Regex.Replace(s, @"\s+", " ").Trim();

        void Fill(XElement e, object o)
        {
            stack.Add(o);
            if (o is Storyboard sb) storyboards.Add(sb);
            foreach (var a in e.Attributes()) SetAttribute(e, o, a);
            bool textMixed = e.Elements().Any(c => !c.Name.LocalName.Contains("."));
            foreach (var node in e.Nodes())
            {
                if (node is XElement c)
                {
                    if (c.Name.LocalName.Contains(".")) PropertyElement(e, o, c);
                    else AddContent(o, Create(c), c);
                }
                else if (node is XText tx && !string.IsNullOrWhiteSpace(tx.Value))
                    AddText(o, textMixed ? Regex.Replace(tx.Value, @"\s+", " ") : Collapse(tx.Value));
            }
            stack.RemoveAt(stack.Count - 1);
        }

        void AddText(object o, string text)
        {
            switch (o)
            {
                case TextBlock tb: tb.Inlines.Add(new Run { Text = text }); break;
                case Run r: r.Text += text; break;
                case TextBox tx: tx.Text = text; break;
                case ContentControl cc: cc.Content = text; break;
                case ItemsControl ic: ic.Items.Add(text); break;
                case Setter s: s.Value = text; break;
                default: throw new XamlParseException("<" + o.GetType().Name + "> cannot hold text '" + text + "'.");
            }
        }

        static object KeyOf(XElement c, object child)
        {
            var k = (string)c.Attribute(XName.Get("Key", XNs)) ?? (string)c.Attribute(XName.Get("Name", XNs)) ?? (string)c.Attribute("Name");
            if (k != null) return k;
            if (child is Style st && st.TargetType != null) return st.TargetType;
            throw new XamlParseException("A resource <" + c.Name.LocalName + "> has no x:Key or x:Name.");
        }

        void AddContent(object o, object child, XElement c)
        {
            switch (o)
            {
                case ResourceDictionary rd: rd[KeyOf(c, child)] = child; break;
                case Panel p: p.Children.Add(As<UIElement>(child, c)); break;
                case ItemsControl ic: ic.Items.Add(child); break;
                case TextBlock tb: tb.Inlines.Add(As<Inline>(child, c)); break;
                case Border b: b.Child = As<UIElement>(child, c); break;
                case UserControl uc: uc.Content = As<UIElement>(child, c); break;
                case ContentControl cc: cc.Content = child; break;
                case Storyboard sb: sb.Children.Add(As<Timeline>(child, c)); break;
                case Style st: st.Setters.Add(As<SetterBase>(child, c)); break;
                case Setter s: s.Value = child; break;
                case IList list: list.Add(child); break;
                default: throw new XamlParseException("<" + o.GetType().Name + "> has no content property for <" + c.Name.LocalName + ">.");
            }
        }

        static T As<T>(object child, XElement c) where T : class =>
            child as T ?? throw new XamlParseException("<" + c.Name.LocalName + "> is not a " + typeof(T).Name + ".");

        void PropertyElement(XElement e, object o, XElement c)
        {
            var dot = c.Name.LocalName.LastIndexOf('.');
            var ownerName = c.Name.LocalName.Substring(0, dot); var prop = c.Name.LocalName.Substring(dot + 1);
            var owner = ResolveType(XName.Get(ownerName, c.Name.NamespaceName));
            var kids = c.Elements().ToList();
            stack.Add(o);
            try
            {
                if (owner == null || owner.IsInstanceOfType(o) || ownerName == e.Name.LocalName)
                {
                    var pi = FindProperty(o.GetType(), prop);
                    // An unknown property element only logs a warning and is skipped, whereas
                    // Silverlight's parser stops with a XamlParseException for a member it cannot
                    // find.
                    if (pi == null) { Host.Warn("<" + e.Name.LocalName + "> has no property " + prop); return; }
                    var current = pi.GetIndexParameters().Length == 0 ? pi.GetValue(o) : null;
                    if (current is ResourceDictionary rd)
                    {
                        foreach (var k in kids)
                        {
                            var child = Create(k);
                            if (child is ResourceDictionary inner && !k.Attributes().Any(a => a.Name.LocalName == "Key"))
                            { foreach (var kv in inner) rd[kv.Key] = kv.Value; }
                            else rd[KeyOf(k, child)] = child;
                        }
                    }
                    else if (current is IList list && !(pi.CanWrite && kids.Count == 1 && ResolveType(kids[0].Name) is Type kt && pi.PropertyType.IsAssignableFrom(kt)))
                    {
                        foreach (var k in kids)
                        {
                            var child = Create(k);
                            if (child is UIElement u && list is UIElementCollection) ((UIElementCollection)list).Add(u); else list.Add(child);
                        }
                    }
                    else
                    {
                        object value = kids.Count > 0 ? Create(kids[0]) : Collapse(c.Value);
                        SetProperty(o, pi, value, e, prop);
                    }
                }
                else
                {
                    object value = kids.Count > 0 ? Create(kids[0]) : Collapse(c.Value);
                    SetAttached(owner, prop, o, value, e);
                }
            }
            finally { stack.RemoveAt(stack.Count - 1); }
        }

        void SetName(object o, string name)
        {
            names.Add(new KeyValuePair<string, object>(name, o));
            if (o is FrameworkElement fe) fe.Name = name;
        }

        void SetAttribute(XElement e, object o, XAttribute a)
        {
            if (a.IsNamespaceDeclaration) return;
            var ns = a.Name.NamespaceName; var local = a.Name.LocalName; var text = a.Value;
            if (ns == XNs) { if (local == "Name") SetName(o, text); return; }
            try
            {
                if (local.Contains("."))
                {
                    if (ns != "" && !ns.StartsWith("clr-namespace:") && ns != PresNs) return;
                    var dot = local.LastIndexOf('.');
                    var owner = ResolveType(XName.Get(local.Substring(0, dot), ns));
                    if (owner == null) { Host.Warn("Unknown attached property owner in " + local); return; }
                    SetAttached(owner, local.Substring(dot + 1), o, Value(text, e), e);
                    return;
                }
                if (ns != "") return;
                if (local == "Name") { SetName(o, text); return; }
                if (o is Setter setter && local == "Property") { setter.PropertyName = text; return; }
                var ev = o.GetType().GetEvent(local, BindingFlags.Public | BindingFlags.Instance);
                if (ev != null) { Wire(o, ev, text, e); return; }
                var pi = FindProperty(o.GetType(), local);
                // An attribute naming neither a property nor an event only logs a warning here,
                // whereas Silverlight's parser throws a XamlParseException for an unknown
                // attribute.
                if (pi == null) { Host.Warn("<" + e.Name.LocalName + "> has no property or event " + local); return; }
                object value = pi.PropertyType == typeof(Type) ? ResolveTypeName(e, text) : Value(text, e);
                SetProperty(o, pi, value, e, local);
            }
            catch (XamlParseException) { throw; }
            catch (Exception ex)
            {
                throw new XamlParseException("<" + e.Name.LocalName + " " + a.Name.LocalName + "=\"" + text + "\">: " + ex.Message, ex);
            }
        }

        void SetProperty(object o, PropertyInfo pi, object value, XElement e, string name)
        {
            if (value is Binding b)
            {
                if (o is FrameworkElement fe) fe.AddBinding(pi, b);
                else Host.Warn("Binding on " + o.GetType().Name + "." + name + " is not supported");
                return;
            }
            if (value == DependencyProperty.UnsetValue) return;
            if (!pi.CanWrite || pi.SetMethod == null || !pi.SetMethod.IsPublic) { Host.Warn(o.GetType().Name + "." + name + " is read-only"); return; }
            try { pi.SetValue(o, ConvertValue(value, pi.PropertyType)); }
            catch (NotSupportedException) { Host.Warn("Cannot convert '" + value + "' to " + pi.PropertyType.Name + " for " + name); }
        }

        void SetAttached(Type owner, string prop, object o, object value, XElement e)
        {
            // A {Binding} on an attached property such as Grid.Row is dropped with a warning,
            // whereas Silverlight sets up the binding on the attached property.
            if (value is Binding || value == DependencyProperty.UnsetValue) { Host.Warn("Binding on attached " + owner.Name + "." + prop + " is not supported"); return; }
            var m = owner.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(x => x.Name == "Set" + prop && x.GetParameters().Length == 2 && x.GetParameters()[0].ParameterType.IsInstanceOfType(o));
            if (m != null) { m.Invoke(null, new[] { o, ConvertValue(value, m.GetParameters()[1].ParameterType) }); return; }
            var dp = FindDP(owner, prop);
            if (dp != null && o is DependencyObject d) { d.SetValue(dp, ConvertValue(value, dp.PropertyType)); return; }
            var pi = owner.IsInstanceOfType(o) ? FindProperty(o.GetType(), prop) : null;
            if (pi != null) { SetProperty(o, pi, value, e, prop); return; }
            Host.Warn("Unknown attached property " + owner.Name + "." + prop);
        }

        void Wire(object o, EventInfo ev, string handler, XElement e)
        {
            if (component == null) { Host.Warn("No component for handler " + handler); return; }
            MethodInfo m = null;
            for (var t = component.GetType(); t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == handler);
            if (m == null) throw new XamlParseException("<" + e.Name.LocalName + " " + ev.Name + "=\"" + handler + "\">: no method " + handler + " on " + component.GetType().FullName + ".");
            var del = m.IsStatic ? Delegate.CreateDelegate(ev.EventHandlerType, m, false) : Delegate.CreateDelegate(ev.EventHandlerType, component, m, false);
            if (del == null) throw new XamlParseException("<" + e.Name.LocalName + " " + ev.Name + "=\"" + handler + "\">: " + handler + " does not fit " + ev.EventHandlerType.Name + ".");
            ev.AddEventHandler(o, del);
        }

        #endregion

        #region Markup extensions

        object Value(string text, XElement e)
        {
            if (text.StartsWith("{}")) return text.Substring(2);
            if (!text.StartsWith("{")) return text;
            return Markup(text, e);
        }

        static List<string> SplitArgs(string s)
        {
            var r = new List<string>(); int depth = 0, start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '{') depth++; else if (s[i] == '}') depth--;
                else if (s[i] == ',' && depth == 0) { r.Add(s.Substring(start, i - start).Trim()); start = i + 1; }
            }
            var last = s.Substring(start).Trim();
            if (last.Length > 0) r.Add(last);
            return r;
        }

        object Markup(string text, XElement e)
        {
            var inner = text.Trim().Substring(1, text.Trim().Length - 2).Trim();
            var sp = inner.IndexOfAny(new[] { ' ', ',' });
            var name = sp < 0 ? inner : inner.Substring(0, sp);
            var rest = sp < 0 ? "" : inner.Substring(sp).Trim().TrimStart(',').Trim();
            switch (name)
            {
                case "StaticResource": return FindResource(rest.Trim(), e);
                case "x:Null": return null;
                // {TemplateBinding} and {RelativeSource} give UnsetValue, which SetProperty
                // silently skips, so the property keeps its default; Silverlight instead binds it
                // to the templated parent's or the relative source's property.
                case "TemplateBinding": case "RelativeSource": return DependencyProperty.UnsetValue;
                case "x:Type": return ResolveTypeName(e, rest.Trim());
                case "Binding":
                    var b = new Binding();
                    foreach (var arg in SplitArgs(rest))
                    {
                        var eq = arg.IndexOf('=');
                        if (eq < 0) { b.Path = new PropertyPath(arg); continue; }
                        var k = arg.Substring(0, eq).Trim(); var v = arg.Substring(eq + 1).Trim();
                        object val = v.StartsWith("{") ? Markup(v, e) : v;
                        // Keys other than Path, Converter, ConverterParameter and Mode
                        // (ElementName, Source, RelativeSource, FallbackValue and the like) are
                        // ignored without a warning, whereas Silverlight applies them to the
                        // binding.
                        switch (k)
                        {
                            case "Path": b.Path = new PropertyPath(v); break;
                            case "Converter": b.Converter = (IValueConverter)val; break;
                            case "ConverterParameter": b.ConverterParameter = val; break;
                            case "Mode": b.Mode = (BindingMode)Enum.Parse(typeof(BindingMode), v, true); break;
                        }
                    }
                    return b;
                default: throw new XamlParseException("Unknown markup extension {" + name + "}.");
            }
        }

        object FindResource(string key, XElement e)
        {
            for (int i = stack.Count - 1; i >= 0; i--)
            {
                var r = Lookup(stack[i], key);
                if (r != null) return r;
            }
            var seen = new HashSet<object>(stack);
            foreach (var o in stack.OfType<UIElement>().Reverse())
                for (var p = o.VParent; p != null; p = p.VParent)
                    if (seen.Add(p)) { var r = Lookup(p, key); if (r != null) return r; }
            var app = Application.Current?.Resources?[key];
            if (app != null) return app;
            throw new XamlParseException("Cannot find a resource with the name/key '" + key + "' (in <" + e.Name.LocalName + ">).");
        }

        static object Lookup(object o, string key)
        {
            switch (o)
            {
                case FrameworkElement fe: return fe.Resources?[key];
                case ResourceDictionary rd: return rd[key];
                case Application app: return app.Resources?[key];
                default: return null;
            }
        }

        #endregion

        #region Conversions

        internal static object ConvertValue(object v, Type t)
        {
            if (t == typeof(object)) return v;
            if (v == null) return t.IsValueType && Nullable.GetUnderlyingType(t) == null ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(v)) return v;
            var u = Nullable.GetUnderlyingType(t);
            if (u != null) { t = u; if (t.IsInstanceOfType(v)) return v; }
            if (v is string s) return FromString(s, t);
            if (t == typeof(string)) return Convert.ToString(v, CultureInfo.CurrentCulture);
            if (t == typeof(Visibility) && v is bool b) return b ? Visibility.Visible : Visibility.Collapsed;
            if (typeof(Brush).IsAssignableFrom(t) && v is Color c) return new SolidColorBrush(c);
            if (typeof(ImageSource).IsAssignableFrom(t) && v is Uri uri) return new BitmapImage(uri);
            if (t.IsEnum && v is IConvertible) return Enum.ToObject(t, Convert.ToInt64(v, CultureInfo.InvariantCulture));
            if ((t.IsPrimitive || t == typeof(decimal)) && v is IConvertible) return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
            throw new NotSupportedException("Cannot convert " + v.GetType().Name + " to " + t.Name + ".");
        }

        static double[] Numbers(string s) => s.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();

        static Color ParseColor(string s)
        {
            s = s.Trim();
            if (s.StartsWith("#"))
            {
                var h = s.Substring(1);
                if (h.Length == 3 || h.Length == 4) h = string.Concat(h.Select(ch => new string(ch, 2)));
                if (h.Length == 6) h = "FF" + h;
                var n = uint.Parse(h, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                return Color.FromArgb((byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n);
            }
            var p = typeof(Colors).GetProperty(s, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (p == null) throw new FormatException("Unknown color '" + s + "'.");
            return (Color)p.GetValue(null);
        }

        static object FromString(string s, Type t)
        {
            var ci = CultureInfo.InvariantCulture;
            if (t == typeof(string)) return s;
            if (t == typeof(double))
            {
                if (s.Equals("Auto", StringComparison.OrdinalIgnoreCase)) return double.NaN;
                if (s.Equals("Infinity", StringComparison.OrdinalIgnoreCase)) return double.PositiveInfinity;
                return double.Parse(s, ci);
            }
            if (t == typeof(bool)) return bool.Parse(s);
            if (t.IsEnum) return Enum.Parse(t, s.Trim(), true);
            if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(s, t, ci);
            if (t == typeof(Thickness))
            {
                var n = Numbers(s);
                return n.Length == 1 ? new Thickness(n[0]) : n.Length == 2 ? new Thickness(n[0], n[1], n[0], n[1]) : new Thickness(n[0], n[1], n[2], n[3]);
            }
            if (t == typeof(GridLength))
            {
                s = s.Trim();
                if (s.Equals("Auto", StringComparison.OrdinalIgnoreCase)) return GridLength.Auto;
                if (s.EndsWith("*")) return new GridLength(s.Length == 1 ? 1 : double.Parse(s.TrimEnd('*'), ci), GridUnitType.Star);
                return new GridLength(double.Parse(s, ci));
            }
            if (t == typeof(Color)) return ParseColor(s);
            if (typeof(Brush).IsAssignableFrom(t) && t.IsAssignableFrom(typeof(SolidColorBrush))) return new SolidColorBrush(ParseColor(s));
            if (typeof(ImageSource).IsAssignableFrom(t) && t.IsAssignableFrom(typeof(BitmapImage))) return new BitmapImage(new Uri(s, UriKind.RelativeOrAbsolute));
            if (t == typeof(Uri)) return new Uri(s, UriKind.RelativeOrAbsolute);
            if (t == typeof(TimeSpan)) return TimeSpan.Parse(s, ci);
            if (t == typeof(Duration))
                return s == "Automatic" ? Duration.Automatic : s == "Forever" ? Duration.Forever : new Duration(TimeSpan.Parse(s, ci));
            if (t == typeof(Point)) { var n = Numbers(s); return new Point(n[0], n[1]); }
            if (t == typeof(Size)) { var n = Numbers(s); return new Size(n[0], n[1]); }
            if (t == typeof(Rect)) { var n = Numbers(s); return new Rect(n[0], n[1], n[2], n[3]); }
            if (t == typeof(PropertyPath)) return new PropertyPath(s);
            if (t == typeof(FontFamily)) return new FontFamily(s);
            if (t == typeof(Type)) return DefaultType(s.Split(':').Last());
            throw new NotSupportedException("No conversion from text to " + t.Name + ".");
        }

        internal static void ApplyStyleSetter(FrameworkElement e, string name, object value)
        {
            var dot = name.LastIndexOf('.');
            DependencyProperty dp;
            if (dot >= 0)
            {
                var owner = DefaultType(name.Substring(0, dot).Split(':').Last());
                dp = owner == null ? null : FindDP(owner, name.Substring(dot + 1));
            }
            else dp = FindDP(e.GetType(), name);
            if (dp != null)
            {
                if (!e.IsSet(dp) || e.styled.Contains(dp.Name)) { e.SetValue(dp, ConvertValue(value, dp.PropertyType)); e.styled.Add(dp.Name); }
                return;
            }
            var pi = FindProperty(e.GetType(), name);
            if (pi == null || !pi.CanWrite) { Host.Warn("Style setter for unknown property " + e.GetType().Name + "." + name); return; }
            try { pi.SetValue(e, ConvertValue(value, pi.PropertyType)); }
            catch (NotSupportedException) { Host.Warn("Cannot convert style value for " + name); }
        }

        #endregion
    }
}
