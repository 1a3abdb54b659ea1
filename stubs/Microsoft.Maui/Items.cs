// Stand-in for .NET MAUI (Microsoft.Maui.Controls): item views (CollectionView, ListView, CarouselView) that make item views from their template for the host. No drawing or layout; written for TalvoDex.Mobile.
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls
{
    public enum SelectionMode { None, Single, Multiple }
    public enum ItemsLayoutOrientation { Vertical, Horizontal }
    public enum ItemSizingStrategy { MeasureAllItems, MeasureFirstItem }
    public enum ItemsUpdatingScrollMode { KeepItemsInView, KeepScrollOffset, KeepLastItemInView }
    public enum ListViewCachingStrategy { RetainElement = 0, RecycleElement = 1, RecycleElementAndDataTemplate = 3 }
    public enum SeparatorVisibility { Default, None }

    [TypeConverter(typeof(ItemsLayoutTypeConverter))]
    public abstract class ItemsLayout : BindableObject, IItemsLayout
    {
        protected ItemsLayout(ItemsLayoutOrientation orientation) { Orientation = orientation; }
        public ItemsLayoutOrientation Orientation { get; set; }
        public SnapPointsType SnapPointsType { get; set; }
    }

    public enum SnapPointsType { None, Mandatory, MandatorySingle }

    public class LinearItemsLayout : ItemsLayout
    {
        public static readonly BindableProperty ItemSpacingProperty = BindableProperty.Create(nameof(ItemSpacing), typeof(double), typeof(LinearItemsLayout), 0d);
        public LinearItemsLayout() : base(ItemsLayoutOrientation.Vertical) { }
        public LinearItemsLayout(ItemsLayoutOrientation orientation) : base(orientation) { }
        public static readonly IItemsLayout Vertical = new LinearItemsLayout(ItemsLayoutOrientation.Vertical);
        public static readonly IItemsLayout Horizontal = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal);
        public double ItemSpacing { get => (double)GetValue(ItemSpacingProperty)!; set => SetValue(ItemSpacingProperty, value); }
    }

    [TypeConverter(typeof(ItemsLayoutTypeConverter))]
    public interface IItemsLayout { }

    public class GridItemsLayout : ItemsLayout
    {
        public GridItemsLayout() : base(ItemsLayoutOrientation.Vertical) { }
        public GridItemsLayout(ItemsLayoutOrientation orientation) : base(orientation) { }
        public GridItemsLayout(int span, ItemsLayoutOrientation orientation) : base(orientation) { Span = span; }
        public static readonly BindableProperty SpanProperty = BindableProperty.Create(nameof(Span), typeof(int), typeof(GridItemsLayout), 1);
        public static readonly BindableProperty VerticalItemSpacingProperty = BindableProperty.Create(nameof(VerticalItemSpacing), typeof(double), typeof(GridItemsLayout), 0d);
        public static readonly BindableProperty HorizontalItemSpacingProperty = BindableProperty.Create(nameof(HorizontalItemSpacing), typeof(double), typeof(GridItemsLayout), 0d);
        public int Span { get => (int)GetValue(SpanProperty)!; set => SetValue(SpanProperty, value); }
        public double VerticalItemSpacing { get => (double)GetValue(VerticalItemSpacingProperty)!; set => SetValue(VerticalItemSpacingProperty, value); }
        public double HorizontalItemSpacing { get => (double)GetValue(HorizontalItemSpacingProperty)!; set => SetValue(HorizontalItemSpacingProperty, value); }
    }

    public class ItemsLayoutTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext? c, Type t) => t == typeof(string);
        public override object? ConvertFrom(ITypeDescriptorContext? c, CultureInfo? culture, object value)
        {
            var s = ((string)value).Trim();
            if (s.StartsWith("HorizontalList", StringComparison.OrdinalIgnoreCase)) return new LinearItemsLayout(ItemsLayoutOrientation.Horizontal);
            if (s.StartsWith("VerticalGrid", StringComparison.OrdinalIgnoreCase)) return new GridItemsLayout(ParseSpan(s), ItemsLayoutOrientation.Vertical);
            if (s.StartsWith("HorizontalGrid", StringComparison.OrdinalIgnoreCase)) return new GridItemsLayout(ParseSpan(s), ItemsLayoutOrientation.Horizontal);
            // An unrecognized string gives a vertical list here; MAUI's converter throws
            // InvalidOperationException for it.
            return new LinearItemsLayout(ItemsLayoutOrientation.Vertical);
        }
        private static int ParseSpan(string s) => s.Contains(',') && int.TryParse(s[(s.IndexOf(',') + 1)..], out var n) ? n : 1;
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(IReadOnlyList<object> previousSelection, IReadOnlyList<object> currentSelection)
        { PreviousSelection = previousSelection; CurrentSelection = currentSelection; }
        public IReadOnlyList<object> PreviousSelection { get; }
        public IReadOnlyList<object> CurrentSelection { get; }
    }

    public class ItemsViewScrolledEventArgs : EventArgs
    {
        public double HorizontalDelta { get; init; }
        public double VerticalDelta { get; init; }
        public double HorizontalOffset { get; init; }
        public double VerticalOffset { get; init; }
        public int FirstVisibleItemIndex { get; init; }
        public int CenterItemIndex { get; init; }
        public int LastVisibleItemIndex { get; init; }
    }

    public class ScrollToRequestEventArgs : EventArgs { }

    /// <summary>Holds ItemsSource and ItemTemplate; <see cref="GetItemViews"/> makes the item views (for the host).</summary>
    public abstract class ItemsView : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ItemsView), null,
            propertyChanged: (b, o, n) => ((ItemsView)b).OnItemsSourceChanged((IEnumerable?)o, (IEnumerable?)n));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(ItemsView), null,
            propertyChanged: (b, o, n) => ((ItemsView)b).InvalidateItems());
        public static readonly BindableProperty EmptyViewProperty = BindableProperty.Create(nameof(EmptyView), typeof(object), typeof(ItemsView), null);
        public static readonly BindableProperty EmptyViewTemplateProperty = BindableProperty.Create(nameof(EmptyViewTemplate), typeof(DataTemplate), typeof(ItemsView), null);
        public static readonly BindableProperty RemainingItemsThresholdProperty = BindableProperty.Create(nameof(RemainingItemsThreshold), typeof(int), typeof(ItemsView), -1);
        public static readonly BindableProperty RemainingItemsThresholdReachedCommandProperty = BindableProperty.Create(nameof(RemainingItemsThresholdReachedCommand), typeof(ICommand), typeof(ItemsView), null);
        public static readonly BindableProperty RemainingItemsThresholdReachedCommandParameterProperty = BindableProperty.Create(nameof(RemainingItemsThresholdReachedCommandParameter), typeof(object), typeof(ItemsView), null);
        public static readonly BindableProperty VerticalScrollBarVisibilityProperty = BindableProperty.Create(nameof(VerticalScrollBarVisibility), typeof(ScrollBarVisibility), typeof(ItemsView), ScrollBarVisibility.Default);
        public static readonly BindableProperty HorizontalScrollBarVisibilityProperty = BindableProperty.Create(nameof(HorizontalScrollBarVisibility), typeof(ScrollBarVisibility), typeof(ItemsView), ScrollBarVisibility.Default);

        private List<View>? _itemViews;

        public IEnumerable? ItemsSource { get => (IEnumerable?)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate? ItemTemplate { get => (DataTemplate?)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public object? EmptyView { get => GetValue(EmptyViewProperty); set => SetValue(EmptyViewProperty, value); }
        public DataTemplate? EmptyViewTemplate { get => (DataTemplate?)GetValue(EmptyViewTemplateProperty); set => SetValue(EmptyViewTemplateProperty, value); }
        public int RemainingItemsThreshold { get => (int)GetValue(RemainingItemsThresholdProperty)!; set => SetValue(RemainingItemsThresholdProperty, value); }
        public ICommand? RemainingItemsThresholdReachedCommand { get => (ICommand?)GetValue(RemainingItemsThresholdReachedCommandProperty); set => SetValue(RemainingItemsThresholdReachedCommandProperty, value); }
        public object? RemainingItemsThresholdReachedCommandParameter { get => GetValue(RemainingItemsThresholdReachedCommandParameterProperty); set => SetValue(RemainingItemsThresholdReachedCommandParameterProperty, value); }
        public ScrollBarVisibility VerticalScrollBarVisibility { get => (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty)!; set => SetValue(VerticalScrollBarVisibilityProperty, value); }
        public ScrollBarVisibility HorizontalScrollBarVisibility { get => (ScrollBarVisibility)GetValue(HorizontalScrollBarVisibilityProperty)!; set => SetValue(HorizontalScrollBarVisibilityProperty, value); }
        public ItemsUpdatingScrollMode ItemsUpdatingScrollMode { get; set; }

        public event EventHandler<ItemsViewScrolledEventArgs>? Scrolled;
        public event EventHandler? RemainingItemsThresholdReached;
        public event EventHandler<ScrollToRequestEventArgs>? ScrollToRequested;

        /// <summary>The items of ItemsSource, in order (for the host).</summary>
        public IReadOnlyList<object?> GetItems() => ItemsSource?.Cast<object?>().ToList() ?? new List<object?>();

        /// <summary>One view per item, made from ItemTemplate with the item as binding context, and logical children of this view (for the host).</summary>
        public IReadOnlyList<View> GetItemViews()
        {
            if (_itemViews != null) return _itemViews;
            _itemViews = new List<View>();
            foreach (var item in GetItems())
            {
                var v = TemplateHelper.CreateItemView(ItemTemplate, item, this);
                if (v == null) continue;
                _itemViews.Add(v);
                AddLogicalChild(v);
                v.BindingContext = item;
            }
            return _itemViews;
        }

        protected void InvalidateItems()
        {
            if (_itemViews == null) return;
            foreach (var v in _itemViews) RemoveLogicalChild(v);
            _itemViews = null;
        }

        private void OnItemsSourceChanged(IEnumerable? oldValue, IEnumerable? newValue)
        {
            if (oldValue is INotifyCollectionChanged o) o.CollectionChanged -= OnCollectionChanged;
            if (newValue is INotifyCollectionChanged n) n.CollectionChanged += OnCollectionChanged;
            InvalidateItems();
        }

        private void OnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e) => InvalidateItems();

        /// <summary>
        /// Both overloads ignore every argument and raise ScrollToRequested with empty args; in
        /// MAUI the args carry the index or item, group, position and animate flag.
        /// </summary>
        public void ScrollTo(int index, int groupIndex = -1, ScrollToPosition position = ScrollToPosition.MakeVisible, bool animate = true) => ScrollToRequested?.Invoke(this, new ScrollToRequestEventArgs());
        public void ScrollTo(object item, object? group = null, ScrollToPosition position = ScrollToPosition.MakeVisible, bool animate = true) => ScrollToRequested?.Invoke(this, new ScrollToRequestEventArgs());

        /// <summary>Host hook: scroll to the end (Scrolled, then the remaining-items threshold).</summary>
        public void SendScrolledToEnd()
        {
            // The offsets and the first and center indexes stay 0, and the delta is fixed at 1; in
            // MAUI these values come from the actual scroll position.
            Scrolled?.Invoke(this, new ItemsViewScrolledEventArgs { VerticalDelta = 1, LastVisibleItemIndex = GetItems().Count - 1 });
            // The threshold counts as reached whenever it is 0 or more, however many items remain;
            // MAUI raises it only once the items left past the last visible one fall to the
            // threshold.
            if (RemainingItemsThreshold >= 0)
            {
                RemainingItemsThresholdReached?.Invoke(this, EventArgs.Empty);
                var cmd = RemainingItemsThresholdReachedCommand;
                if (cmd?.CanExecute(RemainingItemsThresholdReachedCommandParameter) == true) cmd.Execute(RemainingItemsThresholdReachedCommandParameter);
            }
        }
    }

    public abstract class StructuredItemsView : ItemsView
    {
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(object), typeof(StructuredItemsView), null,
            propertyChanged: (b, o, n) => ((StructuredItemsView)b).MakeHeaderView());
        public static readonly BindableProperty HeaderTemplateProperty = BindableProperty.Create(nameof(HeaderTemplate), typeof(DataTemplate), typeof(StructuredItemsView), null,
            propertyChanged: (b, o, n) => ((StructuredItemsView)b).MakeHeaderView());
        /// <summary>
        /// Footer and FooterTemplate only store their values: unlike the header, no footer view is
        /// made or added as a logical child.
        /// </summary>
        public static readonly BindableProperty FooterProperty = BindableProperty.Create(nameof(Footer), typeof(object), typeof(StructuredItemsView), null);
        public static readonly BindableProperty FooterTemplateProperty = BindableProperty.Create(nameof(FooterTemplate), typeof(DataTemplate), typeof(StructuredItemsView), null);
        public static readonly BindableProperty ItemsLayoutProperty = BindableProperty.Create(nameof(ItemsLayout), typeof(IItemsLayout), typeof(StructuredItemsView), null,
            propertyChanged: (b, o, n) => { if (n is BindableObject l) SetInheritedBindingContext(l, b.BindingContext); },
            defaultValueCreator: b => new LinearItemsLayout(ItemsLayoutOrientation.Vertical));

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (ItemsLayout is BindableObject l) SetInheritedBindingContext(l, BindingContext);
        }
        public object? Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
        public DataTemplate? HeaderTemplate { get => (DataTemplate?)GetValue(HeaderTemplateProperty); set => SetValue(HeaderTemplateProperty, value); }
        public object? Footer { get => GetValue(FooterProperty); set => SetValue(FooterProperty, value); }
        public DataTemplate? FooterTemplate { get => (DataTemplate?)GetValue(FooterTemplateProperty); set => SetValue(FooterTemplateProperty, value); }
        public IItemsLayout ItemsLayout { get => (IItemsLayout)GetValue(ItemsLayoutProperty)!; set => SetValue(ItemsLayoutProperty, value); }
        public ItemSizingStrategy ItemSizingStrategy { get; set; }

        /// <summary>The header shown above the items: the Header view, or HeaderTemplate made with Header as its binding context (for the host).</summary>
        public View? HeaderView { get; private set; }

        private void MakeHeaderView()
        {
            if (HeaderView != null) RemoveLogicalChild(HeaderView);
            HeaderView = HeaderTemplate != null ? TemplateHelper.CreateItemView(HeaderTemplate, Header, this) : Header as View;
            if (HeaderView == null) return;
            AddLogicalChild(HeaderView);
            if (HeaderTemplate != null) HeaderView.BindingContext = Header;
        }
    }

    public class SelectableItemsView : StructuredItemsView
    {
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(SelectableItemsView), SelectionMode.None);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SelectableItemsView), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SelectableItemsView)b).OnSelectedItemChanged(o, n));
        public static readonly BindableProperty SelectedItemsProperty = BindableProperty.Create(nameof(SelectedItems), typeof(IList<object>), typeof(SelectableItemsView), null, BindingMode.OneWay,
            defaultValueCreator: b => new List<object>());
        public static readonly BindableProperty SelectionChangedCommandProperty = BindableProperty.Create(nameof(SelectionChangedCommand), typeof(ICommand), typeof(SelectableItemsView), null);
        public static readonly BindableProperty SelectionChangedCommandParameterProperty = BindableProperty.Create(nameof(SelectionChangedCommandParameter), typeof(object), typeof(SelectableItemsView), null);

        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty)!; set => SetValue(SelectionModeProperty, value); }
        public object? SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public IList<object> SelectedItems { get => (IList<object>)GetValue(SelectedItemsProperty)!; set => SetValue(SelectedItemsProperty, value); }
        public ICommand? SelectionChangedCommand { get => (ICommand?)GetValue(SelectionChangedCommandProperty); set => SetValue(SelectionChangedCommandProperty, value); }
        public object? SelectionChangedCommandParameter { get => GetValue(SelectionChangedCommandParameterProperty); set => SetValue(SelectionChangedCommandParameterProperty, value); }
        public event EventHandler<SelectionChangedEventArgs>? SelectionChanged;

        private void OnSelectedItemChanged(object? oldValue, object? newValue)
        {
            var prev = oldValue == null ? Array.Empty<object>() : new[] { oldValue };
            var cur = newValue == null ? Array.Empty<object>() : new[] { newValue };
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(prev, cur));
            var p = SelectionChangedCommandParameter;
            if (SelectionChangedCommand?.CanExecute(p) == true) SelectionChangedCommand.Execute(p);
        }

        /// <summary>Host hook: the user picks the item at index (SelectedItem, SelectionChanged, SelectionChangedCommand).</summary>
        public void SelectItemAt(int index)
        {
            var items = GetItems();
            if (index < 0 || index >= items.Count) throw new ArgumentOutOfRangeException(nameof(index));
            // SelectionMode None is not checked, so picking still sets SelectedItem, although in
            // MAUI the user cannot select in that mode.
            if (SelectionMode == SelectionMode.Multiple)
            {
                var prev = SelectedItems.ToList();
                if (items[index] != null) SelectedItems.Add(items[index]!);
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(prev, SelectedItems.ToList()));
                if (SelectionChangedCommand?.CanExecute(SelectionChangedCommandParameter) == true) SelectionChangedCommand.Execute(SelectionChangedCommandParameter);
                return;
            }
            SelectedItem = items[index];
        }
    }

    public class CollectionView : SelectableItemsView
    {
        public bool IsGrouped { get; set; }
    }

    public class CarouselView : ItemsView
    {
        public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(int), typeof(CarouselView), 0, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((CarouselView)b).PositionChanged?.Invoke(b, new PositionChangedEventArgs((int)o, (int)n)));
        public static readonly BindableProperty CurrentItemProperty = BindableProperty.Create(nameof(CurrentItem), typeof(object), typeof(CarouselView), null, BindingMode.TwoWay);
        /// <summary>
        /// Setting Position raises PositionChanged but leaves a stored CurrentItem alone, and
        /// setting CurrentItem does not move Position; MAUI keeps the two in step.
        /// </summary>
        public int Position { get => (int)GetValue(PositionProperty)!; set => SetValue(PositionProperty, value); }
        /// <summary>The item shown: the one set, else the one at Position.</summary>
        public object? CurrentItem { get => GetValue(CurrentItemProperty) ?? GetItems().ElementAtOrDefault(Position); set => SetValue(CurrentItemProperty, value); }
        /// <summary>
        /// Loop starts false here, while MAUI's CarouselView starts with Loop true.
        /// </summary>
        public bool Loop { get; set; }
        public bool IsSwipeEnabled { get; set; } = true;
        /// <summary>
        /// A plain property that starts null here; MAUI's CarouselView has a bindable ItemsLayout
        /// that defaults to a horizontal linear layout.
        /// </summary>
        public IItemsLayout? ItemsLayout { get; set; }
        public event EventHandler<PositionChangedEventArgs>? PositionChanged;
    }

    public class PositionChangedEventArgs : EventArgs
    {
        public PositionChangedEventArgs(int previousPosition, int currentPosition) { PreviousPosition = previousPosition; CurrentPosition = currentPosition; }
        public int PreviousPosition { get; }
        public int CurrentPosition { get; }
    }

    public abstract class Cell : Element
    {
        public bool IsEnabled { get; set; } = true;
    }

    [ContentProperty(nameof(View))]
    public class ViewCell : Cell
    {
        private View? _view;
        public View? View
        {
            get => _view;
            set { if (_view != null) RemoveLogicalChild(_view); _view = value; if (value != null) AddLogicalChild(value); }
        }
    }

    public class SelectedItemChangedEventArgs : EventArgs
    {
        public SelectedItemChangedEventArgs(object? selectedItem, int selectedItemIndex) { SelectedItem = selectedItem; SelectedItemIndex = selectedItemIndex; }
        public object? SelectedItem { get; }
        public int SelectedItemIndex { get; }
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object? group, object? item, int itemIndex) { Group = group; Item = item; ItemIndex = itemIndex; }
        public object? Group { get; }
        public object? Item { get; }
        public int ItemIndex { get; }
    }

    public enum ListViewSelectionMode { None, Single }

    public class ListView : ItemsView
    {
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(ListView), null, BindingMode.OneWayToSource,
            propertyChanged: (b, o, n) => ((ListView)b).ItemSelected?.Invoke(b, new SelectedItemChangedEventArgs(n, ((ListView)b).GetItems().ToList().IndexOf(n))));
        public static readonly BindableProperty IsRefreshingProperty = BindableProperty.Create(nameof(IsRefreshing), typeof(bool), typeof(ListView), false, BindingMode.TwoWay);
        public static readonly BindableProperty RefreshCommandProperty = BindableProperty.Create(nameof(RefreshCommand), typeof(ICommand), typeof(ListView), null);
        public static readonly BindableProperty SeparatorColorProperty = BindableProperty.Create(nameof(SeparatorColor), typeof(Color), typeof(ListView), null);
        public static readonly BindableProperty RowHeightProperty = BindableProperty.Create(nameof(RowHeight), typeof(int), typeof(ListView), -1);
        public static readonly BindableProperty HasUnevenRowsProperty = BindableProperty.Create(nameof(HasUnevenRows), typeof(bool), typeof(ListView), false);
        public static readonly BindableProperty IsPullToRefreshEnabledProperty = BindableProperty.Create(nameof(IsPullToRefreshEnabled), typeof(bool), typeof(ListView), false);

        public ListView() { }
        public ListView(ListViewCachingStrategy cachingStrategy) { CachingStrategy = cachingStrategy; }
        public object? SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public bool IsRefreshing { get => (bool)GetValue(IsRefreshingProperty)!; set => SetValue(IsRefreshingProperty, value); }
        public ICommand? RefreshCommand { get => (ICommand?)GetValue(RefreshCommandProperty); set => SetValue(RefreshCommandProperty, value); }
        public Color? SeparatorColor { get => (Color?)GetValue(SeparatorColorProperty); set => SetValue(SeparatorColorProperty, value); }
        public int RowHeight { get => (int)GetValue(RowHeightProperty)!; set => SetValue(RowHeightProperty, value); }
        public bool HasUnevenRows { get => (bool)GetValue(HasUnevenRowsProperty)!; set => SetValue(HasUnevenRowsProperty, value); }
        public bool IsPullToRefreshEnabled { get => (bool)GetValue(IsPullToRefreshEnabledProperty)!; set => SetValue(IsPullToRefreshEnabledProperty, value); }
        public ListViewCachingStrategy CachingStrategy { get; set; }
        public ListViewSelectionMode SelectionMode { get; set; } = ListViewSelectionMode.Single;
        public SeparatorVisibility SeparatorVisibility { get; set; }
        public event EventHandler<SelectedItemChangedEventArgs>? ItemSelected;
        public event EventHandler<ItemTappedEventArgs>? ItemTapped;
        public event EventHandler? Refreshing;

        /// <summary>Host hook: the user taps the item at index (ItemTapped, then selection).</summary>
        public void SelectItemAt(int index)
        {
            var items = GetItems();
            if (index < 0 || index >= items.Count) throw new ArgumentOutOfRangeException(nameof(index));
            ItemTapped?.Invoke(this, new ItemTappedEventArgs(null, items[index], index));
            if (SelectionMode != ListViewSelectionMode.None) SelectedItem = items[index];
        }

        public void EndRefresh() => IsRefreshing = false;
        public void BeginRefresh()
        {
            IsRefreshing = true;
            Refreshing?.Invoke(this, EventArgs.Empty);
            if (RefreshCommand?.CanExecute(null) == true) RefreshCommand.Execute(null);
        }
    }
}
