// Stand-in for Silverlight for Windows Phone 7: System.Windows.Controls and .Controls.Primitives (panels, content/items controls, ListBox, TextBlock, TextBox, buttons, Slider, ProgressBar, Border, Image, ScrollViewer, Page; no rendering).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;

namespace System.Windows.Controls
{
    public enum Orientation { Vertical, Horizontal }
    public enum ScrollBarVisibility { Disabled, Auto, Hidden, Visible }

    public sealed class UIElementCollection : Collection<UIElement>
    {
        readonly UIElement owner;
        internal UIElementCollection(UIElement owner) { this.owner = owner; }
        protected override void InsertItem(int index, UIElement item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            owner.AttachChild(item); base.InsertItem(index, item);
        }
        protected override void RemoveItem(int index) { var c = this[index]; base.RemoveItem(index); owner.DetachChild(c); }
        protected override void SetItem(int index, UIElement item) { var c = this[index]; owner.AttachChild(item); base.SetItem(index, item); owner.DetachChild(c); }
        protected override void ClearItems() { var all = this.ToList(); base.ClearItems(); foreach (var c in all) owner.DetachChild(c); }
    }

    public abstract class Panel : FrameworkElement
    {
        protected Panel() { Children = new UIElementCollection(this); }
        public static readonly DependencyProperty BackgroundProperty = DependencyProperty.Reg<Brush>("Background", typeof(Panel));
        public Brush Background { get => (Brush)GetValue(BackgroundProperty); set => SetValue(BackgroundProperty, value); }
        public UIElementCollection Children { get; }
        internal override IEnumerable<UIElement> VisualChildren => Children;
    }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = DependencyProperty.Reg("Left", typeof(Canvas), 0.0, null, true);
        public static readonly DependencyProperty TopProperty = DependencyProperty.Reg("Top", typeof(Canvas), 0.0, null, true);
        public static double GetLeft(UIElement element) => (double)element.GetValue(LeftProperty);
        public static void SetLeft(UIElement element, double length) => element.SetValue(LeftProperty, length);
        public static double GetTop(UIElement element) => (double)element.GetValue(TopProperty);
        public static void SetTop(UIElement element, double length) => element.SetValue(TopProperty, length);
    }

    public class StackPanel : Panel
    {
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Reg("Orientation", typeof(StackPanel), Orientation.Vertical);
        public Orientation Orientation { get => (Orientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
    }

    public class RowDefinition : DependencyObject
    {
        public GridLength Height { get; set; } = new GridLength(1, GridUnitType.Star);
        public double ActualHeight { get; internal set; }
    }

    public class ColumnDefinition : DependencyObject
    {
        public GridLength Width { get; set; } = new GridLength(1, GridUnitType.Star);
        public double ActualWidth { get; internal set; }
    }

    public sealed class RowDefinitionCollection : Collection<RowDefinition> { protected override void InsertItem(int i, RowDefinition r) { Host.Version++; base.InsertItem(i, r); } }
    public sealed class ColumnDefinitionCollection : Collection<ColumnDefinition> { protected override void InsertItem(int i, ColumnDefinition c) { Host.Version++; base.InsertItem(i, c); } }

    public class Grid : Panel
    {
        public static readonly DependencyProperty RowProperty = DependencyProperty.Reg("Row", typeof(Grid), 0, null, true);
        public static readonly DependencyProperty ColumnProperty = DependencyProperty.Reg("Column", typeof(Grid), 0, null, true);
        public static readonly DependencyProperty RowSpanProperty = DependencyProperty.Reg("RowSpan", typeof(Grid), 1, null, true);
        public static readonly DependencyProperty ColumnSpanProperty = DependencyProperty.Reg("ColumnSpan", typeof(Grid), 1, null, true);
        public RowDefinitionCollection RowDefinitions { get; } = new RowDefinitionCollection();
        public ColumnDefinitionCollection ColumnDefinitions { get; } = new ColumnDefinitionCollection();
        public static int GetRow(FrameworkElement element) => (int)element.GetValue(RowProperty);
        public static void SetRow(FrameworkElement element, int value) => element.SetValue(RowProperty, value);
        public static int GetColumn(FrameworkElement element) => (int)element.GetValue(ColumnProperty);
        public static void SetColumn(FrameworkElement element, int value) => element.SetValue(ColumnProperty, value);
        public static int GetRowSpan(FrameworkElement element) => (int)element.GetValue(RowSpanProperty);
        public static void SetRowSpan(FrameworkElement element, int value) => element.SetValue(RowSpanProperty, value);
        public static int GetColumnSpan(FrameworkElement element) => (int)element.GetValue(ColumnSpanProperty);
        public static void SetColumnSpan(FrameworkElement element, int value) => element.SetValue(ColumnSpanProperty, value);
    }

    public class Border : FrameworkElement
    {
        public static readonly DependencyProperty ChildProperty = DependencyProperty.Reg<UIElement>("Child", typeof(Border), null, (d, o, n) => { ((UIElement)d).DetachChild((UIElement)o); ((UIElement)d).AttachChild((UIElement)n); });
        public static readonly DependencyProperty BackgroundProperty = DependencyProperty.Reg<Brush>("Background", typeof(Border));
        public static readonly DependencyProperty BorderBrushProperty = DependencyProperty.Reg<Brush>("BorderBrush", typeof(Border));
        public static readonly DependencyProperty BorderThicknessProperty = DependencyProperty.Reg<Thickness>("BorderThickness", typeof(Border));
        public static readonly DependencyProperty PaddingProperty = DependencyProperty.Reg<Thickness>("Padding", typeof(Border));
        public UIElement Child { get => (UIElement)GetValue(ChildProperty); set => SetValue(ChildProperty, value); }
        public Brush Background { get => (Brush)GetValue(BackgroundProperty); set => SetValue(BackgroundProperty, value); }
        public Brush BorderBrush { get => (Brush)GetValue(BorderBrushProperty); set => SetValue(BorderBrushProperty, value); }
        public Thickness BorderThickness { get => (Thickness)GetValue(BorderThicknessProperty); set => SetValue(BorderThicknessProperty, value); }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
        internal override IEnumerable<UIElement> VisualChildren => Child == null ? NoKids : new[] { Child };
    }

    public sealed class Image : FrameworkElement
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Reg<ImageSource>("Source", typeof(Image));
        public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
    }

    public sealed class TextBlock : FrameworkElement
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Reg("Text", typeof(TextBlock), "");
        public static readonly DependencyProperty FontSizeProperty = DependencyProperty.Reg("FontSize", typeof(TextBlock), 20.0);
        public static readonly DependencyProperty FontFamilyProperty = DependencyProperty.Reg<FontFamily>("FontFamily", typeof(TextBlock));
        public static readonly DependencyProperty ForegroundProperty = DependencyProperty.Reg<Brush>("Foreground", typeof(TextBlock));
        public static readonly DependencyProperty PaddingProperty = DependencyProperty.Reg<Thickness>("Padding", typeof(TextBlock));
        public TextBlock() { Inlines = new InlineCollection(() => Host.Version++); }
        public string Text
        {
            get => Inlines.Count > 0 ? string.Concat(Inlines.Select(i => i is Run r ? r.Text : "\n")) : (string)GetValue(TextProperty);
            set { Inlines.Clear(); SetValue(TextProperty, value ?? ""); }
        }
        public InlineCollection Inlines { get; }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public FontFamily FontFamily { get => (FontFamily)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
        public Brush Foreground { get => (Brush)GetValue(ForegroundProperty); set => SetValue(ForegroundProperty, value); }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
    }

    public class ControlTemplate : FrameworkTemplate
    {
        public Type TargetType { get; set; }
    }

    public class Control : FrameworkElement
    {
        public static readonly DependencyProperty BackgroundProperty = DependencyProperty.Reg<Brush>("Background", typeof(Control));
        public static readonly DependencyProperty ForegroundProperty = DependencyProperty.Reg<Brush>("Foreground", typeof(Control));
        public static readonly DependencyProperty BorderBrushProperty = DependencyProperty.Reg<Brush>("BorderBrush", typeof(Control));
        public static readonly DependencyProperty BorderThicknessProperty = DependencyProperty.Reg<Thickness>("BorderThickness", typeof(Control));
        public static readonly DependencyProperty PaddingProperty = DependencyProperty.Reg<Thickness>("Padding", typeof(Control));
        public static readonly DependencyProperty FontSizeProperty = DependencyProperty.Reg("FontSize", typeof(Control), 20.0);
        public static readonly DependencyProperty FontFamilyProperty = DependencyProperty.Reg<FontFamily>("FontFamily", typeof(Control));
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Reg("IsEnabled", typeof(Control), true);
        public static readonly DependencyProperty TemplateProperty = DependencyProperty.Reg<ControlTemplate>("Template", typeof(Control));
        public Brush Background { get => (Brush)GetValue(BackgroundProperty); set => SetValue(BackgroundProperty, value); }
        public Brush Foreground { get => (Brush)GetValue(ForegroundProperty); set => SetValue(ForegroundProperty, value); }
        public Brush BorderBrush { get => (Brush)GetValue(BorderBrushProperty); set => SetValue(BorderBrushProperty, value); }
        public Thickness BorderThickness { get => (Thickness)GetValue(BorderThicknessProperty); set => SetValue(BorderThicknessProperty, value); }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public FontFamily FontFamily { get => (FontFamily)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
        public ControlTemplate Template { get => (ControlTemplate)GetValue(TemplateProperty); set => SetValue(TemplateProperty, value); }

        /// <summary>
        /// Focus here checks only IsEnabled and Visibility. Silverlight also returns false for a
        /// control that is not in the live visual tree or whose IsTabStop is false.
        /// </summary>
        public bool Focus()
        {
            if (!IsEnabled || Visibility != Visibility.Visible) return false;
            FocusManager.focused = this;
            return true;
        }
    }

    sealed class ContentHost
    {
        internal UIElement Visual;
        /// <summary>
        /// Content that is neither a UIElement nor given a template gets no visual child in this
        /// stub. Silverlight's default presenter would show its ToString text in a TextBlock.
        /// </summary>
        internal void Update(FrameworkElement owner, object content, DataTemplate template)
        {
            if (Visual != null) { owner.DetachChild(Visual); Visual = null; }
            if (template != null) { Visual = (UIElement)template.Build(content, true); }
            else if (content is UIElement u) Visual = u;
            if (Visual != null) owner.AttachChild(Visual);
        }
    }

    public class ContentControl : Control
    {
        internal readonly ContentHost host = new ContentHost();
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Reg<object>("Content", typeof(ContentControl), null, (d, o, n) => ((ContentControl)d).Refresh());
        public static readonly DependencyProperty ContentTemplateProperty = DependencyProperty.Reg<DataTemplate>("ContentTemplate", typeof(ContentControl), null, (d, o, n) => ((ContentControl)d).Refresh());
        public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public DataTemplate ContentTemplate { get => (DataTemplate)GetValue(ContentTemplateProperty); set => SetValue(ContentTemplateProperty, value); }
        void Refresh() => host.Update(this, Content, ContentTemplate);
        internal override IEnumerable<UIElement> VisualChildren => host.Visual == null ? NoKids : new[] { host.Visual };
    }

    public class UserControl : Control
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Reg<UIElement>("Content", typeof(UserControl), null, (d, o, n) => { ((UIElement)d).DetachChild((UIElement)o); ((UIElement)d).AttachChild((UIElement)n); });
        public UIElement Content { get => (UIElement)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        internal override IEnumerable<UIElement> VisualChildren => Content == null ? NoKids : new[] { Content };
    }

    public class Page : UserControl
    {
        public NavigationService NavigationService { get; internal set; }
        protected virtual void OnNavigatedTo(NavigationEventArgs e) { }
        protected virtual void OnNavigatedFrom(NavigationEventArgs e) { }
        internal void NavigatedTo(NavigationEventArgs e) => OnNavigatedTo(e);
        internal void NavigatedFrom(NavigationEventArgs e) => OnNavigatedFrom(e);
    }

    public class ScrollViewer : ContentControl
    {
        public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty = DependencyProperty.Reg("HorizontalScrollBarVisibility", typeof(ScrollViewer), ScrollBarVisibility.Disabled, null, true);
        public static readonly DependencyProperty VerticalScrollBarVisibilityProperty = DependencyProperty.Reg("VerticalScrollBarVisibility", typeof(ScrollViewer), ScrollBarVisibility.Visible, null, true);
        public static ScrollBarVisibility GetHorizontalScrollBarVisibility(DependencyObject element) => (ScrollBarVisibility)element.GetValue(HorizontalScrollBarVisibilityProperty);
        public static void SetHorizontalScrollBarVisibility(DependencyObject element, ScrollBarVisibility value) => element.SetValue(HorizontalScrollBarVisibilityProperty, value);
        public static ScrollBarVisibility GetVerticalScrollBarVisibility(DependencyObject element) => (ScrollBarVisibility)element.GetValue(VerticalScrollBarVisibilityProperty);
        public static void SetVerticalScrollBarVisibility(DependencyObject element, ScrollBarVisibility value) => element.SetValue(VerticalScrollBarVisibilityProperty, value);
        public ScrollBarVisibility HorizontalScrollBarVisibility { get => GetHorizontalScrollBarVisibility(ScrollOwner ?? this); set => SetHorizontalScrollBarVisibility(this, value); }
        public ScrollBarVisibility VerticalScrollBarVisibility { get => GetVerticalScrollBarVisibility(ScrollOwner ?? this); set => SetVerticalScrollBarVisibility(this, value); }
        internal DependencyObject ScrollOwner;
        public double HorizontalOffset { get; private set; }
        /// <summary>
        /// The offset is only floored at zero and never capped, because there is no layout and so
        /// no scrollable width. Silverlight clamps it to the range that can actually be scrolled.
        /// </summary>
        public void ScrollToHorizontalOffset(double offset) { HorizontalOffset = Math.Max(0, offset); Host.Version++; }
    }

    public class ItemsPanelTemplate : FrameworkTemplate
    {
        public DependencyObject LoadContent() => Build(null, false);
    }

    public sealed class ItemCollection : Collection<object>
    {
        readonly ItemsControl owner;
        internal bool filling;
        internal ItemCollection(ItemsControl owner) { this.owner = owner; }
        void Check() { if (!filling && owner.ItemsSource != null) throw new InvalidOperationException("Operation not supported while ItemsSource is set."); }
        protected override void InsertItem(int index, object item) { Check(); base.InsertItem(index, item); if (!filling) owner.Regenerate(); }
        protected override void RemoveItem(int index) { Check(); base.RemoveItem(index); if (!filling) owner.Regenerate(); }
        protected override void SetItem(int index, object item) { Check(); base.SetItem(index, item); if (!filling) owner.Regenerate(); }
        protected override void ClearItems() { Check(); base.ClearItems(); if (!filling) owner.Regenerate(); }
    }

    public sealed class ItemContainerGenerator
    {
        readonly ItemsControl owner;
        internal ItemContainerGenerator(ItemsControl owner) { this.owner = owner; }
        public DependencyObject ContainerFromItem(object item) { int i = owner.Items.IndexOf(item); return i < 0 ? null : owner.containers[i]; }
        public int IndexFromContainer(DependencyObject container) => owner.containers.IndexOf(container as UIElement);
    }

    public class ItemsControl : Control
    {
        internal readonly List<UIElement> containers = new List<UIElement>();
        internal readonly Border root = new Border();
        /// <summary>
        /// Every ItemsControl here gets this Border and ScrollViewer regardless of Template. In
        /// Silverlight a scroll viewer comes only from templates that include one, such as
        /// ListBox's, and a plain ItemsControl has none.
        /// </summary>
        internal readonly ScrollViewer scroll = new ScrollViewer { Name = "ScrollViewer" };
        internal Panel panel;
        IEnumerable itemsSource; DataTemplate itemTemplate; ItemsPanelTemplate itemsPanel;

        public ItemsControl()
        {
            Items = new ItemCollection(this);
            ItemContainerGenerator = new ItemContainerGenerator(this);
            scroll.ScrollOwner = this;
            root.Child = scroll;
            AttachChild(root);
            SetPanel(new StackPanel());
        }

        public ItemCollection Items { get; }
        public ItemContainerGenerator ItemContainerGenerator { get; }

        public IEnumerable ItemsSource
        {
            get => itemsSource;
            set
            {
                // Setting ItemsSource here silently drops any items added directly to Items.
                // Silverlight instead throws InvalidOperationException when Items is not empty at
                // that point.
                if (itemsSource is INotifyCollectionChanged o) o.CollectionChanged -= SourceChanged;
                itemsSource = value;
                if (value is INotifyCollectionChanged n) n.CollectionChanged += SourceChanged;
                Fill();
            }
        }

        public DataTemplate ItemTemplate { get => itemTemplate; set { itemTemplate = value; Regenerate(); } }
        public ItemsPanelTemplate ItemsPanel { get => itemsPanel; set { itemsPanel = value; SetPanel(value?.LoadContent() as Panel ?? new StackPanel()); } }

        void SourceChanged(object sender, NotifyCollectionChangedEventArgs e) => Fill();

        void Fill()
        {
            Items.filling = true;
            try { Items.Clear(); if (itemsSource != null) foreach (var i in itemsSource) Items.Add(i); }
            finally { Items.filling = false; }
            Regenerate();
        }

        void SetPanel(Panel p)
        {
            if (panel != null) panel.Children.Clear();
            panel = p; scroll.Content = p;
            Regenerate();
        }

        /// <summary>
        /// Any change to Items, ItemTemplate or the panel throws away every container and builds
        /// new ones. A container from ItemContainerGenerator is therefore stale after the next
        /// change, whereas Silverlight keeps the containers of items that remain.
        /// </summary>
        internal void Regenerate()
        {
            if (panel == null) return;
            panel.Children.Clear();
            containers.Clear();
            foreach (var item in Items)
            {
                var c = item is UIElement u && IsItemItsOwnContainer(item) ? u : GetContainer();
                if (c != item) Prepare(c, item);
                containers.Add(c);
                panel.Children.Add(c);
            }
            OnItemsRegenerated();
        }

        internal virtual bool IsItemItsOwnContainer(object item) => item is UIElement;
        internal virtual UIElement GetContainer() => new ContentControl();
        void Prepare(UIElement c, object item)
        {
            var cc = (ContentControl)c;
            cc.DataContext = item;
            cc.ContentTemplate = itemTemplate;
            cc.Content = item;
        }
        internal virtual void OnItemsRegenerated() { }
        internal override IEnumerable<UIElement> VisualChildren => new UIElement[] { root };
    }

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
        public SelectionChangedEventArgs(IList removedItems, IList addedItems) { RemovedItems = removedItems; AddedItems = addedItems; }
        public IList AddedItems { get; }
        public IList RemovedItems { get; }
    }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class ListBox : Selector
    {
        internal override bool IsItemItsOwnContainer(object item) => item is ListBoxItem;
        internal override UIElement GetContainer() => new ListBoxItem();
    }

    public class ListBoxItem : ContentControl
    {
        bool selected;
        public bool IsSelected
        {
            get => selected;
            set
            {
                if (selected == value) return;
                var owner = Host.Ancestor<ListBox>(this);
                if (owner != null)
                {
                    int i = owner.ItemContainerGenerator.IndexFromContainer(this);
                    if (i >= 0) { owner.SelectedIndex = value ? i : (owner.SelectedIndex == i ? -1 : owner.SelectedIndex); return; }
                }
                selected = value;
            }
        }
        internal void SetSelected(bool v) => selected = v;
    }

    public class TextChangedEventArgs : RoutedEventArgs { }
    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);

    public class TextBox : Control
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Reg("Text", typeof(TextBox), "", (d, o, n) => ((TextBox)d).OnText());
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value ?? ""); }
        int selStart;
        public int SelectionStart { get => Math.Min(selStart, Text.Length); set => selStart = Math.Max(0, Math.Min(value, Text.Length)); }
        public event TextChangedEventHandler TextChanged;
        void OnText() { if (selStart > Text.Length) selStart = Text.Length; TextChanged?.Invoke(this, new TextChangedEventArgs { OriginalSource = this }); }

        public void RaiseKeyDown(Key key) => Host.Bubble(this, e => e.RaiseKey(false, new KeyEventArgs(key) { OriginalSource = this }));
        public void RaiseKeyUp(Key key) => Host.Bubble(this, e => e.RaiseKey(true, new KeyEventArgs(key) { OriginalSource = this }));

        public void PressKey(Key key)
        {
            RaiseKeyDown(key);
            if (key == Key.Back && SelectionStart > 0) { int at = SelectionStart - 1; Text = Text.Remove(at, 1); SelectionStart = at; }
            RaiseKeyUp(key);
        }

        public void Type(string text)
        {
            foreach (var ch in text)
            {
                var key = KeyEventArgs.KeyOf(ch);
                RaiseKeyDown(key);
                int at = SelectionStart;
                Text = Text.Insert(at, ch.ToString());
                SelectionStart = at + 1;
                RaiseKeyUp(key);
            }
        }
    }

    public class Button : ButtonBase { }

    public class CheckBox : ToggleButton { }

    public class Slider : RangeBase
    {
        public Slider() { Maximum = 10; }
    }

    public class ProgressBar : RangeBase
    {
        public static readonly DependencyProperty IsIndeterminateProperty = DependencyProperty.Reg("IsIndeterminate", typeof(ProgressBar), false);
        public bool IsIndeterminate { get => (bool)GetValue(IsIndeterminateProperty); set => SetValue(IsIndeterminateProperty, value); }
    }
}

namespace System.Windows.Controls.Primitives
{
    public abstract class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;
        protected virtual void OnClick() => Click?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
        public void PerformClick() { if (IsEnabled) OnClick(); }
    }

    public class ToggleButton : ButtonBase
    {
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Reg<bool?>("IsChecked", typeof(ToggleButton), false, (d, o, n) => ((ToggleButton)d).OnChecked((bool?)n));
        public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
        public event RoutedEventHandler Checked;
        public event RoutedEventHandler Unchecked;
        /// <summary>
        /// A null IsChecked raises Unchecked in this stub. Silverlight raises a separate
        /// Indeterminate event for null, which this stub lacks.
        /// </summary>
        void OnChecked(bool? v) => (v == true ? Checked : Unchecked)?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
        protected override void OnClick()
        {
            // Here null turns into true and there is no three-state cycle. In Silverlight null
            // turns into false, and with IsThreeState set, true turns into null.
            IsChecked = IsChecked != true;
            base.OnClick();
        }
    }

    public abstract class RangeBase : Control
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Reg("Value", typeof(RangeBase), 0.0, (d, o, n) => ((RangeBase)d).ValueChanged?.Invoke(d, new RoutedPropertyChangedEventArgs<double>((double)o, (double)n) { OriginalSource = d }));
        double min, max = 1;
        public double Minimum { get => min; set { min = value; if (Value < min) Value = min; } }
        public double Maximum { get => max; set { max = Math.Max(value, min); if (Value > max) Value = max; } }
        public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, Math.Max(min, Math.Min(max, value))); }
        public double SmallChange { get; set; } = 0.1;
        public double LargeChange { get; set; } = 1;
        public event RoutedPropertyChangedEventHandler<double> ValueChanged;
    }

    public abstract class Selector : ItemsControl
    {
        int selectedIndex = -1, pending = -1;
        public event SelectionChangedEventHandler SelectionChanged;
        public int SelectedIndex { get => selectedIndex; set => Select(value); }
        public object SelectedItem { get => selectedIndex >= 0 && selectedIndex < Items.Count ? Items[selectedIndex] : null; set => Select(value == null ? -1 : Items.IndexOf(value)); }

        void Select(int index)
        {
            if (index >= Items.Count) { pending = index; return; }
            if (index < -1) throw new ArgumentOutOfRangeException(nameof(index));
            pending = -1;
            if (index == selectedIndex) return;
            var old = SelectedItem;
            selectedIndex = index;
            lastSelected = SelectedItem;
            Mark();
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(old == null ? new List<object>() : new List<object> { old }, index < 0 ? new List<object>() : new List<object> { Items[index] }) { OriginalSource = this });
        }

        void Mark() { for (int i = 0; i < containers.Count; i++) (containers[i] as ListBoxItem)?.SetSelected(i == selectedIndex); }

        object lastSelected;
        internal override void OnItemsRegenerated()
        {
            if (selectedIndex >= 0)
            {
                int now = Items.IndexOf(lastSelected);
                if (now < 0)
                {
                    var sel = lastSelected; selectedIndex = -1; lastSelected = null; Mark();
                    SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(new List<object> { sel }, new List<object>()) { OriginalSource = this });
                }
                else selectedIndex = now;
            }
            Mark();
            if (pending >= 0 && pending < Items.Count) Select(pending);
        }
    }
}
