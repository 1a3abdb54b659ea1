// Stand-in for .NET MAUI (Microsoft.Maui.Controls): layouts, content views and simple controls (properties and events only). No drawing or layout; written for TalvoDex.Mobile.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls
{
    [Flags]
    [TypeConverter(typeof(FontAttributesConverter))]
    public enum FontAttributes { None = 0, Bold = 1, Italic = 2 }

    public class FontAttributesConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext? c, Type t) => t == typeof(string);
        public override object? ConvertFrom(ITypeDescriptorContext? c, CultureInfo? culture, object value)
        {
            var r = FontAttributes.None;
            foreach (var p in ((string)value).Split(new[] { ',', '|', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                r |= Enum.Parse<FontAttributes>(p.Trim(), true);
            return r;
        }
    }

    /// <summary>Named font sizes ("Small", "Medium", "Large"...) as numbers.</summary>
    public class FontSizeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext? c, Type t) => t == typeof(string);
        public override object? ConvertFrom(ITypeDescriptorContext? c, CultureInfo? culture, object value)
        {
            var s = ((string)value).Trim();
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return d;
            // Named sizes map to fixed numbers in this stub. In MAUI a named size is looked up for
            // the platform and the target element, so the same name can give different numbers on
            // different devices.
            return s.ToLowerInvariant() switch
            {
                "micro" => 10d, "small" => 12d, "medium" => 16d, "large" => 20d, "body" => 16d, "caption" => 12d,
                "header" => 14d, "title" => 24d, "subtitle" => 16d, "default" => 14d,
                _ => throw new FormatException($"Cannot convert \"{s}\" into a font size")
            };
        }
    }

    public enum StackOrientation { Vertical, Horizontal }
    public enum ScrollOrientation { Vertical, Horizontal, Both, Neither }
    public enum ScrollToPosition { MakeVisible, Start, Center, End }
    public enum GestureStatus { Started, Running, Completed, Canceled }

    /// <summary>Children collection that keeps logical parents in step.</summary>
    public class ElementCollection<T> : ObservableCollection<T>
    {
        private readonly Element _owner;
        internal ElementCollection(Element owner) { _owner = owner; }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); if (item is Element e) _owner.AddLogicalChild(e); }
        protected override void RemoveItem(int index) { var old = this[index]; base.RemoveItem(index); if (old is Element e) _owner.RemoveLogicalChild(e); }
        protected override void SetItem(int index, T item) { var old = this[index]; base.SetItem(index, item); if (old is Element o) _owner.RemoveLogicalChild(o); if (item is Element e) _owner.AddLogicalChild(e); }
        protected override void ClearItems() { var old = this.ToList(); base.ClearItems(); foreach (var o in old.OfType<Element>()) _owner.RemoveLogicalChild(o); }
    }

    [ContentProperty(nameof(Children))]
    public abstract class Layout : View, IEnumerable<IView>
    {
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Layout), default(Thickness));
        public static readonly BindableProperty IsClippedToBoundsProperty = BindableProperty.Create(nameof(IsClippedToBounds), typeof(bool), typeof(Layout), false);
        protected Layout() { Children = new ElementCollection<IView>(this); }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty)!; set => SetValue(PaddingProperty, value); }
        public bool IsClippedToBounds { get => (bool)GetValue(IsClippedToBoundsProperty)!; set => SetValue(IsClippedToBoundsProperty, value); }
        public bool IgnoreSafeArea { get; set; }
        public IList<IView> Children { get; }
        public void Add(IView child) => Children.Add(child);
        public void Clear() => Children.Clear();
        public bool Remove(IView child) => Children.Remove(child);
        public int Count => Children.Count;
        public IEnumerator<IView> GetEnumerator() => Children.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class StackBase : Layout
    {
        public static readonly BindableProperty SpacingProperty = BindableProperty.Create(nameof(Spacing), typeof(double), typeof(StackBase), 0d);
        public double Spacing { get => (double)GetValue(SpacingProperty)!; set => SetValue(SpacingProperty, value); }
    }

    public class StackLayout : StackBase
    {
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(StackOrientation), typeof(StackLayout), StackOrientation.Vertical);
        public StackOrientation Orientation { get => (StackOrientation)GetValue(OrientationProperty)!; set => SetValue(OrientationProperty, value); }
    }

    public class VerticalStackLayout : StackBase { }
    public class HorizontalStackLayout : StackBase { }

    public sealed class RowDefinition : BindableObject
    {
        public static readonly BindableProperty HeightProperty = BindableProperty.Create(nameof(Height), typeof(GridLength), typeof(RowDefinition), GridLength.Star);
        public RowDefinition() { }
        public RowDefinition(GridLength height) { Height = height; }
        public GridLength Height { get => (GridLength)GetValue(HeightProperty)!; set => SetValue(HeightProperty, value); }
    }

    public sealed class ColumnDefinition : BindableObject
    {
        public static readonly BindableProperty WidthProperty = BindableProperty.Create(nameof(Width), typeof(GridLength), typeof(ColumnDefinition), GridLength.Star);
        public ColumnDefinition() { }
        public ColumnDefinition(GridLength width) { Width = width; }
        public GridLength Width { get => (GridLength)GetValue(WidthProperty)!; set => SetValue(WidthProperty, value); }
    }

    [TypeConverter(typeof(RowDefinitionCollectionTypeConverter))]
    public sealed class RowDefinitionCollection : List<RowDefinition>
    {
        public RowDefinitionCollection() { }
        public RowDefinitionCollection(params RowDefinition[] definitions) : base(definitions) { }
    }

    [TypeConverter(typeof(ColumnDefinitionCollectionTypeConverter))]
    public sealed class ColumnDefinitionCollection : List<ColumnDefinition>
    {
        public ColumnDefinitionCollection() { }
        public ColumnDefinitionCollection(params ColumnDefinition[] definitions) : base(definitions) { }
    }

    public class RowDefinitionCollectionTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext? c, Type t) => t == typeof(string);
        public override object? ConvertFrom(ITypeDescriptorContext? c, CultureInfo? culture, object value)
            => new RowDefinitionCollection(((string)value).Split(',').Select(s => new RowDefinition(GridLength.Parse(s))).ToArray());
    }

    public class ColumnDefinitionCollectionTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext? c, Type t) => t == typeof(string);
        public override object? ConvertFrom(ITypeDescriptorContext? c, CultureInfo? culture, object value)
            => new ColumnDefinitionCollection(((string)value).Split(',').Select(s => new ColumnDefinition(GridLength.Parse(s))).ToArray());
    }

    public class Grid : Layout
    {
        public static readonly BindableProperty RowProperty = BindableProperty.CreateAttached("Row", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty ColumnProperty = BindableProperty.CreateAttached("Column", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty RowSpanProperty = BindableProperty.CreateAttached("RowSpan", typeof(int), typeof(Grid), 1);
        public static readonly BindableProperty ColumnSpanProperty = BindableProperty.CreateAttached("ColumnSpan", typeof(int), typeof(Grid), 1);
        public static readonly BindableProperty RowSpacingProperty = BindableProperty.Create(nameof(RowSpacing), typeof(double), typeof(Grid), 0d);
        public static readonly BindableProperty ColumnSpacingProperty = BindableProperty.Create(nameof(ColumnSpacing), typeof(double), typeof(Grid), 0d);
        public static readonly BindableProperty RowDefinitionsProperty = BindableProperty.Create(nameof(RowDefinitions), typeof(RowDefinitionCollection), typeof(Grid), null,
            defaultValueCreator: b => new RowDefinitionCollection());
        public static readonly BindableProperty ColumnDefinitionsProperty = BindableProperty.Create(nameof(ColumnDefinitions), typeof(ColumnDefinitionCollection), typeof(Grid), null,
            defaultValueCreator: b => new ColumnDefinitionCollection());

        public double RowSpacing { get => (double)GetValue(RowSpacingProperty)!; set => SetValue(RowSpacingProperty, value); }
        public double ColumnSpacing { get => (double)GetValue(ColumnSpacingProperty)!; set => SetValue(ColumnSpacingProperty, value); }
        public RowDefinitionCollection RowDefinitions { get => (RowDefinitionCollection)GetValue(RowDefinitionsProperty)!; set => SetValue(RowDefinitionsProperty, value); }
        public ColumnDefinitionCollection ColumnDefinitions { get => (ColumnDefinitionCollection)GetValue(ColumnDefinitionsProperty)!; set => SetValue(ColumnDefinitionsProperty, value); }

        public static int GetRow(BindableObject b) => (int)b.GetValue(RowProperty)!;
        public static void SetRow(BindableObject b, int value) => b.SetValue(RowProperty, value);
        public static int GetColumn(BindableObject b) => (int)b.GetValue(ColumnProperty)!;
        public static void SetColumn(BindableObject b, int value) => b.SetValue(ColumnProperty, value);
        public static int GetRowSpan(BindableObject b) => (int)b.GetValue(RowSpanProperty)!;
        public static void SetRowSpan(BindableObject b, int value) => b.SetValue(RowSpanProperty, value);
        public static int GetColumnSpan(BindableObject b) => (int)b.GetValue(ColumnSpanProperty)!;
        public static void SetColumnSpan(BindableObject b, int value) => b.SetValue(ColumnSpanProperty, value);

        public void Add(IView view, int column = 0, int row = 0)
        {
            if (view is BindableObject b) { SetColumn(b, column); SetRow(b, row); }
            Children.Add(view);
        }
        public void SetRow(IView view, int row) { if (view is BindableObject b) SetRow(b, row); }
        public void SetColumn(IView view, int col) { if (view is BindableObject b) SetColumn(b, col); }
        public void SetRowSpan(IView view, int span) { if (view is BindableObject b) SetRowSpan(b, span); }
        public void SetColumnSpan(IView view, int span) { if (view is BindableObject b) SetColumnSpan(b, span); }
    }

    /// <summary>Makes a layout's children from ItemsSource and ItemTemplate, and follows collection changes.</summary>
    public static class BindableLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.CreateAttached("ItemsSource", typeof(IEnumerable), typeof(BindableLayout), null,
            propertyChanged: (b, o, n) => GetController(b).SetSource((IEnumerable?)n));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.CreateAttached("ItemTemplate", typeof(DataTemplate), typeof(BindableLayout), null,
            propertyChanged: (b, o, n) => GetController(b).Rebuild());
        public static readonly BindableProperty ItemTemplateSelectorProperty = BindableProperty.CreateAttached("ItemTemplateSelector", typeof(DataTemplateSelector), typeof(BindableLayout), null,
            propertyChanged: (b, o, n) => GetController(b).Rebuild());
        /// <summary>
        /// EmptyView is stored but never read, so an empty or null source leaves the layout with no
        /// children at all. MAUI shows the EmptyView in that case.
        /// </summary>
        public static readonly BindableProperty EmptyViewProperty = BindableProperty.CreateAttached("EmptyView", typeof(object), typeof(BindableLayout), null);
        private static readonly BindableProperty ControllerProperty = BindableProperty.CreateAttached("BindableLayoutController", typeof(Controller), typeof(BindableLayout), null);

        public static IEnumerable? GetItemsSource(BindableObject b) => (IEnumerable?)b.GetValue(ItemsSourceProperty);
        public static void SetItemsSource(BindableObject b, IEnumerable? value) => b.SetValue(ItemsSourceProperty, value);
        public static DataTemplate? GetItemTemplate(BindableObject b) => (DataTemplate?)b.GetValue(ItemTemplateProperty);
        public static void SetItemTemplate(BindableObject b, DataTemplate? value) => b.SetValue(ItemTemplateProperty, value);
        public static DataTemplateSelector? GetItemTemplateSelector(BindableObject b) => (DataTemplateSelector?)b.GetValue(ItemTemplateSelectorProperty);
        public static void SetItemTemplateSelector(BindableObject b, DataTemplateSelector? value) => b.SetValue(ItemTemplateSelectorProperty, value);

        private static Controller GetController(BindableObject b)
        {
            if (b.GetValue(ControllerProperty) is Controller c) return c;
            c = new Controller((Layout)b);
            b.SetValue(ControllerProperty, c);
            return c;
        }

        private sealed class Controller
        {
            private readonly Layout _layout;
            private IEnumerable? _source;
            public Controller(Layout layout) { _layout = layout; }

            public void SetSource(IEnumerable? source)
            {
                if (_source is INotifyCollectionChanged old) old.CollectionChanged -= OnChanged;
                _source = source;
                if (_source is INotifyCollectionChanged n) n.CollectionChanged += OnChanged;
                Rebuild();
            }

            private void OnChanged(object? sender, NotifyCollectionChangedEventArgs e) => Rebuild();

            public void Rebuild()
            {
                // Every change to the source clears all children and recreates one view per item,
                // so existing item views are discarded even for a single insert. MAUI's
                // BindableLayout applies adds, removes, moves and replaces to the affected
                // children only.
                _layout.Children.Clear();
                if (_source == null) return;
                object? template = (object?)GetItemTemplateSelector(_layout) ?? GetItemTemplate(_layout);
                foreach (var item in _source.Cast<object?>().ToList())
                {
                    var v = TemplateHelper.CreateItemView(template, item, _layout);
                    if (v != null) _layout.Children.Add(v);
                }
            }
        }
    }

    public class TemplatedView : View
    {
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(TemplatedView), default(Thickness));
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty)!; set => SetValue(PaddingProperty, value); }

        public static readonly BindableProperty ControlTemplateProperty = BindableProperty.Create(nameof(ControlTemplate), typeof(ControlTemplate), typeof(TemplatedView), null,
            propertyChanged: (b, o, n) => ((TemplatedView)b).ApplyTemplate((ControlTemplate?)n));
        public ControlTemplate? ControlTemplate { get => (ControlTemplate?)GetValue(ControlTemplateProperty); set => SetValue(ControlTemplateProperty, value); }

        /// <summary>The root made from the ControlTemplate, if any.</summary>
        public Element? TemplateRoot { get; private set; }

        private void ApplyTemplate(ControlTemplate? template)
        {
            if (TemplateRoot != null) { RemoveLogicalChild(TemplateRoot); TemplateRoot = null; }
            if (template?.CreateContent() is Element root)
            {
                root.TemplatedParent = this;
                TemplateRoot = root;
                AddLogicalChild(root);
            }
        }

        /// <summary>
        /// Nothing in this stub calls OnApplyTemplate, so overrides never run. MAUI calls it after
        /// a ControlTemplate's content has been created and attached.
        /// </summary>
        protected virtual void OnApplyTemplate() { }
        protected object? GetTemplateChild(string name) => TemplateRoot?.FindByName(name);
    }

    [ContentProperty(nameof(Content))]
    public class ContentView : TemplatedView
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentView), null,
            propertyChanged: (b, o, n) =>
            {
                var e = (Element)b;
                if (o is Element oe) e.RemoveLogicalChild(oe);
                if (n is Element ne) e.AddLogicalChild(ne);
            });
        public View? Content { get => (View?)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
    }

    /// <summary>Shows the templated parent's content (or its own Content) inside a ControlTemplate.</summary>
    [ContentProperty(nameof(Content))]
    public class ContentPresenter : Layout
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentPresenter), null,
            propertyChanged: (b, o, n) =>
            {
                var e = (Element)b;
                if (o is Element oe && oe.Parent == e) e.RemoveLogicalChild(oe);
                if (n is Element ne && ne.Parent == null) e.AddLogicalChild(ne);
            });
        public ContentPresenter() { SetBinding(ContentProperty, new TemplateBinding("Content")); }
        public View? Content { get => (View?)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
    }

    [ContentProperty(nameof(Content))]
    public class ScrollView : Layout
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ScrollView), null,
            propertyChanged: (b, o, n) => { var e = (Element)b; if (o is Element oe) e.RemoveLogicalChild(oe); if (n is Element ne) e.AddLogicalChild(ne); });
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(ScrollOrientation), typeof(ScrollView), ScrollOrientation.Vertical);
        public View? Content { get => (View?)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public ScrollOrientation Orientation { get => (ScrollOrientation)GetValue(OrientationProperty)!; set => SetValue(OrientationProperty, value); }
        public ScrollBarVisibility VerticalScrollBarVisibility { get; set; }
        public ScrollBarVisibility HorizontalScrollBarVisibility { get; set; }
        public double ScrollX { get; private set; }
        public double ScrollY { get; private set; }
        public event EventHandler<ScrolledEventArgs>? Scrolled;
        /// <summary>
        /// The animated flag is ignored. ScrollX and ScrollY take the requested numbers at once,
        /// without limiting them to the content size, then Scrolled is raised and an already
        /// finished task is returned. In MAUI the platform performs the scroll and the task
        /// finishes when it ends.
        /// </summary>
        public Task ScrollToAsync(double x, double y, bool animated)
        {
            ScrollX = x; ScrollY = y;
            Scrolled?.Invoke(this, new ScrolledEventArgs(x, y));
            return Task.CompletedTask;
        }
        /// <summary>
        /// Does nothing and raises no Scrolled event in this stub. MAUI scrolls the given element
        /// into the requested position.
        /// </summary>
        public Task ScrollToAsync(Element element, ScrollToPosition position, bool animated) => Task.CompletedTask;
    }

    public class ScrolledEventArgs : EventArgs
    {
        public ScrolledEventArgs(double x, double y) { ScrollX = x; ScrollY = y; }
        public double ScrollX { get; }
        public double ScrollY { get; }
    }

    [ContentProperty(nameof(Content))]
    public class Border : View
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(Border), null,
            propertyChanged: (b, o, n) => { var e = (Element)b; if (o is Element oe) e.RemoveLogicalChild(oe); if (n is Element ne) e.AddLogicalChild(ne); });
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Border), default(Thickness));
        public static readonly BindableProperty StrokeProperty = BindableProperty.Create(nameof(Stroke), typeof(Brush), typeof(Border), null);
        public static readonly BindableProperty StrokeThicknessProperty = BindableProperty.Create(nameof(StrokeThickness), typeof(double), typeof(Border), 1d);
        public static readonly BindableProperty StrokeShapeProperty = BindableProperty.Create(nameof(StrokeShape), typeof(object), typeof(Border), null);
        public View? Content { get => (View?)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty)!; set => SetValue(PaddingProperty, value); }
        public Brush? Stroke { get => (Brush?)GetValue(StrokeProperty); set => SetValue(StrokeProperty, value); }
        public double StrokeThickness { get => (double)GetValue(StrokeThicknessProperty)!; set => SetValue(StrokeThicknessProperty, value); }
        public object? StrokeShape { get => GetValue(StrokeShapeProperty); set => SetValue(StrokeShapeProperty, value); }
    }

    public class Frame : ContentView
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(Frame), null);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(float), typeof(Frame), -1f);
        public static readonly BindableProperty HasShadowProperty = BindableProperty.Create(nameof(HasShadow), typeof(bool), typeof(Frame), true);
        public Color? BorderColor { get => (Color?)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public float CornerRadius { get => (float)GetValue(CornerRadiusProperty)!; set => SetValue(CornerRadiusProperty, value); }
        public bool HasShadow { get => (bool)GetValue(HasShadowProperty)!; set => SetValue(HasShadowProperty, value); }
    }

    public class RefreshView : ContentView
    {
        /// <summary>
        /// IsRefreshing has no change callback, so setting it to true in code or through a binding
        /// raises neither Refreshing nor Command. In MAUI that change itself raises Refreshing and
        /// executes Command. Here only SendRefreshing does both, which a test host has to call to
        /// simulate a pull.
        /// </summary>
        public static readonly BindableProperty IsRefreshingProperty = BindableProperty.Create(nameof(IsRefreshing), typeof(bool), typeof(RefreshView), false, BindingMode.TwoWay);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(RefreshView), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(RefreshView), null);
        public static readonly BindableProperty RefreshColorProperty = BindableProperty.Create(nameof(RefreshColor), typeof(Color), typeof(RefreshView), null);
        public bool IsRefreshing { get => (bool)GetValue(IsRefreshingProperty)!; set => SetValue(IsRefreshingProperty, value); }
        public ICommand? Command { get => (ICommand?)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object? CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public Color? RefreshColor { get => (Color?)GetValue(RefreshColorProperty); set => SetValue(RefreshColorProperty, value); }
        public event EventHandler? Refreshing;
        /// <summary>Host hook: pull to refresh.</summary>
        public void SendRefreshing()
        {
            IsRefreshing = true;
            Refreshing?.Invoke(this, EventArgs.Empty);
            if (Command?.CanExecute(CommandParameter) == true) Command.Execute(CommandParameter);
        }
    }

    public class BoxView : View
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(BoxView), null);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(BoxView), default(CornerRadius));
        public Color? Color { get => (Color?)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public CornerRadius CornerRadius { get => (CornerRadius)GetValue(CornerRadiusProperty)!; set => SetValue(CornerRadiusProperty, value); }
    }

    public class ActivityIndicator : View
    {
        public static readonly BindableProperty IsRunningProperty = BindableProperty.Create(nameof(IsRunning), typeof(bool), typeof(ActivityIndicator), false);
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(ActivityIndicator), null);
        public bool IsRunning { get => (bool)GetValue(IsRunningProperty)!; set => SetValue(IsRunningProperty, value); }
        public Color? Color { get => (Color?)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
    }

    public class ProgressBar : View
    {
        public static readonly BindableProperty ProgressProperty = BindableProperty.Create(nameof(Progress), typeof(double), typeof(ProgressBar), 0d);
        public static readonly BindableProperty ProgressColorProperty = BindableProperty.Create(nameof(ProgressColor), typeof(Color), typeof(ProgressBar), null);
        public double Progress { get => (double)GetValue(ProgressProperty)!; set => SetValue(ProgressProperty, value); }
        public Color? ProgressColor { get => (Color?)GetValue(ProgressColorProperty); set => SetValue(ProgressColorProperty, value); }
        /// <summary>
        /// Sets Progress at once, ignoring length and easing, and returns true. MAUI animates the
        /// bar from its current value over length milliseconds.
        /// </summary>
        public Task<bool> ProgressTo(double value, uint length, Easing easing) { Progress = value; return Task.FromResult(true); }
    }

    public class CheckBox : View
    {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(CheckBox), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((CheckBox)b).CheckedChanged?.Invoke(b, new CheckedChangedEventArgs((bool)n)));
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(CheckBox), null);
        public bool IsChecked { get => (bool)GetValue(IsCheckedProperty)!; set => SetValue(IsCheckedProperty, value); }
        public Color? Color { get => (Color?)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public event EventHandler<CheckedChangedEventArgs>? CheckedChanged;
    }

    public class CheckedChangedEventArgs : EventArgs
    {
        public CheckedChangedEventArgs(bool value) { Value = value; }
        public bool Value { get; }
    }

    public class DatePicker : View
    {
        /// <summary>
        /// Date is neither limited by a MinimumDate or MaximumDate nor announced through a
        /// DateSelected event in this stub. MAUI's DatePicker has both.
        /// </summary>
        public static readonly BindableProperty DateProperty = BindableProperty.Create(nameof(Date), typeof(DateTime), typeof(DatePicker), DateTime.Today, BindingMode.TwoWay);
        public DateTime Date { get => (DateTime)GetValue(DateProperty)!; set => SetValue(DateProperty, value); }
    }

    public class Switch : View
    {
        public static readonly BindableProperty IsToggledProperty = BindableProperty.Create(nameof(IsToggled), typeof(bool), typeof(Switch), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((Switch)b).Toggled?.Invoke(b, new ToggledEventArgs((bool)n)));
        public static readonly BindableProperty OnColorProperty = BindableProperty.Create(nameof(OnColor), typeof(Color), typeof(Switch), null);
        public static readonly BindableProperty ThumbColorProperty = BindableProperty.Create(nameof(ThumbColor), typeof(Color), typeof(Switch), null);
        public bool IsToggled { get => (bool)GetValue(IsToggledProperty)!; set => SetValue(IsToggledProperty, value); }
        public Color? OnColor { get => (Color?)GetValue(OnColorProperty); set => SetValue(OnColorProperty, value); }
        public Color? ThumbColor { get => (Color?)GetValue(ThumbColorProperty); set => SetValue(ThumbColorProperty, value); }
        public event EventHandler<ToggledEventArgs>? Toggled;
    }

    public class ToggledEventArgs : EventArgs
    {
        public ToggledEventArgs(bool value) { Value = value; }
        public bool Value { get; }
    }

    public class RadioButton : TemplatedView
    {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(RadioButton), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((RadioButton)b).CheckedChanged?.Invoke(b, new CheckedChangedEventArgs((bool)n)));
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(object), typeof(RadioButton), null);
        /// <summary>
        /// GroupName is only stored. Checking one RadioButton here leaves others with the same
        /// group name checked, whereas MAUI unchecks the rest of the group.
        /// </summary>
        public static readonly BindableProperty GroupNameProperty = BindableProperty.Create(nameof(GroupName), typeof(string), typeof(RadioButton), null);
        public bool IsChecked { get => (bool)GetValue(IsCheckedProperty)!; set => SetValue(IsCheckedProperty, value); }
        public object? Value { get => GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public string? GroupName { get => (string?)GetValue(GroupNameProperty); set => SetValue(GroupNameProperty, value); }
        public event EventHandler<CheckedChangedEventArgs>? CheckedChanged;
    }

    /// <summary>Attached accessibility properties (kept, not used).</summary>
    public static class SemanticProperties
    {
        public static readonly BindableProperty DescriptionProperty = BindableProperty.CreateAttached("Description", typeof(string), typeof(SemanticProperties), null);
        public static readonly BindableProperty HintProperty = BindableProperty.CreateAttached("Hint", typeof(string), typeof(SemanticProperties), null);
        public static readonly BindableProperty HeadingLevelProperty = BindableProperty.CreateAttached("HeadingLevel", typeof(SemanticHeadingLevel), typeof(SemanticProperties), SemanticHeadingLevel.None);
        public static string? GetDescription(BindableObject b) => (string?)b.GetValue(DescriptionProperty);
        public static void SetDescription(BindableObject b, string? v) => b.SetValue(DescriptionProperty, v);
        public static string? GetHint(BindableObject b) => (string?)b.GetValue(HintProperty);
        public static void SetHint(BindableObject b, string? v) => b.SetValue(HintProperty, v);
    }

    public enum SemanticHeadingLevel { None, Level1, Level2, Level3, Level4, Level5, Level6, Level7, Level8, Level9 }

    public abstract class Brush : Element
    {
        public static SolidColorBrush Transparent => new(Colors.Transparent);
        public static SolidColorBrush White => new(Colors.White);
        public static SolidColorBrush Black => new(Colors.Black);
        public static implicit operator Brush(Color color) => new SolidColorBrush(color);
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush() { }
        public SolidColorBrush(Color? color) { Color = color; }
        /// <summary>
        /// Color is a plain property in this stub, so it cannot be bound or set by a style. In MAUI
        /// it is backed by SolidColorBrush.ColorProperty.
        /// </summary>
        public Color? Color { get; set; }
    }
}
