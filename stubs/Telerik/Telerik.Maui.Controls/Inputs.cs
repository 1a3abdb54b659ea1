// Stand-in for Telerik UI for .NET MAUI (assembly Telerik.Maui.Controls), written for TalvoDex.Mobile: entry, auto-complete,
// numeric input, combo box, pickers, slide view and collection view, with only the members the project uses.
// Plain views with bindable properties; selection, commands and events fire; host hooks stand for the user's taps. No drawing or layout. Not Telerik's code.
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Telerik.Maui.Controls.AutoComplete;

namespace Telerik.Maui.Controls
{
    /// <summary>A text entry: Text (two-way), IsPassword, Keyboard, TextChanged, Focused come from the MAUI stand-in's Entry.</summary>
    public class RadEntry : Entry { }

    /// <summary>An entry that suggests items of ItemsSource whose TextSearchPath value contains the Text.
    /// Host hooks: type into Text, read GetSuggestions(), pick one with SelectSuggestion(index).</summary>
    public class RadAutoComplete : Entry
    {
        public static readonly BindableProperty ItemsSourceProperty = Bp.Create<RadAutoComplete, IEnumerable>(nameof(ItemsSource), null, BindingMode.OneWay,
            (b, o, n) => ((RadAutoComplete)b).OnPropertyChanged(nameof(FilteredItems)));
        public static readonly BindableProperty SelectedItemProperty = Bp.Create<RadAutoComplete, object>(nameof(SelectedItem), null, BindingMode.TwoWay);
        public static readonly BindableProperty TextSearchPathProperty = Bp.Create<RadAutoComplete, string>(nameof(TextSearchPath));
        /// <summary>
        /// The suggestion, loading and no-results templates, the focused border brush, the
        /// highlight and background colors and the suggestion view height are only stored in this
        /// stub; nothing draws a suggestion view. Telerik's control draws its suggestion drop-down
        /// with these settings.
        /// </summary>
        public static readonly BindableProperty SuggestionViewTemplateProperty = Bp.Create<RadAutoComplete, DataTemplate>(nameof(SuggestionViewTemplate));
        public static readonly BindableProperty LoadingTemplateProperty = Bp.Create<RadAutoComplete, DataTemplate>(nameof(LoadingTemplate));
        public static readonly BindableProperty NoResultsTemplateProperty = Bp.Create<RadAutoComplete, DataTemplate>(nameof(NoResultsTemplate));
        public static readonly BindableProperty FocusedBorderBrushProperty = Bp.Create<RadAutoComplete, Brush>(nameof(FocusedBorderBrush));
        public static readonly BindableProperty SuggestionItemHighlightTextColorProperty = Bp.Create<RadAutoComplete, Color>(nameof(SuggestionItemHighlightTextColor));
        public static readonly BindableProperty SuggestionViewBackgroundColorProperty = Bp.Create<RadAutoComplete, Color>(nameof(SuggestionViewBackgroundColor));
        public static readonly BindableProperty SuggestionViewHeightProperty = Bp.Create<RadAutoComplete, double>(nameof(SuggestionViewHeight), -1d);

        public IEnumerable? ItemsSource { get => (IEnumerable?)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object? SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public string? TextSearchPath { get => (string?)GetValue(TextSearchPathProperty); set => SetValue(TextSearchPathProperty, value); }
        public DataTemplate? SuggestionViewTemplate { get => (DataTemplate?)GetValue(SuggestionViewTemplateProperty); set => SetValue(SuggestionViewTemplateProperty, value); }
        public DataTemplate? LoadingTemplate { get => (DataTemplate?)GetValue(LoadingTemplateProperty); set => SetValue(LoadingTemplateProperty, value); }
        public DataTemplate? NoResultsTemplate { get => (DataTemplate?)GetValue(NoResultsTemplateProperty); set => SetValue(NoResultsTemplateProperty, value); }
        public Brush? FocusedBorderBrush { get => (Brush?)GetValue(FocusedBorderBrushProperty); set => SetValue(FocusedBorderBrushProperty, value); }
        public Color? SuggestionItemHighlightTextColor { get => (Color?)GetValue(SuggestionItemHighlightTextColorProperty); set => SetValue(SuggestionItemHighlightTextColorProperty, value); }
        public Color? SuggestionViewBackgroundColor { get => (Color?)GetValue(SuggestionViewBackgroundColorProperty); set => SetValue(SuggestionViewBackgroundColorProperty, value); }
        public double SuggestionViewHeight { get => (double)GetValue(SuggestionViewHeightProperty)!; set => SetValue(SuggestionViewHeightProperty, value); }

        /// <summary>The items that match the Text (all of them when Text is empty).</summary>
        public IEnumerable FilteredItems => GetSuggestions();
        public bool SuggestionsShown { get; private set; }

        public event EventHandler<SuggestionItemSelectedEventArgs>? SuggestionItemSelected;

        public IReadOnlyList<object?> GetSuggestions()
        {
            var text = Text ?? "";
            return Bp.Items(ItemsSource).Where(i => text.Length == 0 ||
                (Bp.DisplayText(i, TextSearchPath) ?? "").Contains(text, StringComparison.CurrentCultureIgnoreCase)).ToList();
        }

        public void HideSuggestions() => SuggestionsShown = false;

        protected override void OnTextChanged(string? oldValue, string? newValue)
        {
            base.OnTextChanged(oldValue, newValue);
            SuggestionsShown = !string.IsNullOrEmpty(newValue);
            OnPropertyChanged(nameof(FilteredItems));
        }

        /// <summary>Host hook: the user taps the suggestion at index (of GetSuggestions()).</summary>
        public void SelectSuggestion(int index)
        {
            var items = GetSuggestions();
            if (index < 0 || index >= items.Count) throw new ArgumentOutOfRangeException(nameof(index));
            var item = items[index];
            SelectedItem = item;
            Text = Bp.DisplayText(item, TextSearchPath);
            SuggestionsShown = false;
            SuggestionItemSelected?.Invoke(this, new SuggestionItemSelectedEventArgs(item));
        }
    }

    /// <summary>A number with +/- buttons: Value (two-way) kept within Minimum..Maximum; IncreaseCommand/DecreaseCommand step it.</summary>
    public class RadNumericInput : View
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double?), typeof(RadNumericInput), 0d, BindingMode.TwoWay,
            coerceValue: (b, v) => ((RadNumericInput)b).Clamp((double?)v)!,
            propertyChanged: (b, o, n) => ((RadNumericInput)b).ValueChanged?.Invoke(b, EventArgs.Empty));
        public static readonly BindableProperty MinimumProperty = Bp.Create<RadNumericInput, double>(nameof(Minimum), double.MinValue);
        public static readonly BindableProperty MaximumProperty = Bp.Create<RadNumericInput, double>(nameof(Maximum), double.MaxValue);
        public static readonly BindableProperty StepProperty = Bp.Create<RadNumericInput, double>(nameof(Step), 1d);
        public static readonly BindableProperty IsReadOnlyProperty = Bp.Create<RadNumericInput, bool>(nameof(IsReadOnly));

        public RadNumericInput()
        {
            IncreaseCommand = new Command(() => Value = (Value ?? 0) + Step, () => IsEnabled && !IsReadOnly && (Value ?? 0) < Maximum);
            DecreaseCommand = new Command(() => Value = (Value ?? 0) - Step, () => IsEnabled && !IsReadOnly && (Value ?? 0) > Minimum);
        }

        public double? Value { get => (double?)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public double Minimum { get => (double)GetValue(MinimumProperty)!; set => SetValue(MinimumProperty, value); }
        public double Maximum { get => (double)GetValue(MaximumProperty)!; set => SetValue(MaximumProperty, value); }
        public double Step { get => (double)GetValue(StepProperty)!; set => SetValue(StepProperty, value); }
        public bool IsReadOnly { get => (bool)GetValue(IsReadOnlyProperty)!; set => SetValue(IsReadOnlyProperty, value); }
        public ICommand IncreaseCommand { get; set; }
        public ICommand DecreaseCommand { get; set; }
        /// <summary>The look of the input (its entry and buttons); kept, not drawn.</summary>
        public ControlTemplate? ControlTemplate { get => (ControlTemplate?)GetValue(ControlTemplateProperty); set => SetValue(ControlTemplateProperty, value); }
        public static readonly BindableProperty ControlTemplateProperty = Bp.Create<RadNumericInput, ControlTemplate>(nameof(ControlTemplate));
        public event EventHandler? ValueChanged;

        private double? Clamp(double? v) => v == null ? null : Math.Min(Math.Max(v.Value, Minimum), Maximum);
    }

    public class ComboBoxSelectionChangedEventArgs : EventArgs
    {
        public ComboBoxSelectionChangedEventArgs(IList<object> addedItems, IList<object> removedItems) { AddedItems = addedItems; RemovedItems = removedItems; }
        public IList<object> AddedItems { get; }
        public IList<object> RemovedItems { get; }
    }

    /// <summary>A drop-down list: ItemsSource, SelectedItem (two-way), DisplayMemberPath, SelectionChanged. Host hook: SelectItemAt(index).</summary>
    public class RadComboBox : View
    {
        public static readonly BindableProperty ItemsSourceProperty = Bp.Create<RadComboBox, IEnumerable>(nameof(ItemsSource));
        public static readonly BindableProperty SelectedItemProperty = Bp.Create<RadComboBox, object>(nameof(SelectedItem), null, BindingMode.TwoWay,
            (b, o, n) => ((RadComboBox)b).SelectionChanged?.Invoke(b, new ComboBoxSelectionChangedEventArgs(n == null ? new List<object>() : new List<object> { n }, o == null ? new List<object>() : new List<object> { o })));
        public static readonly BindableProperty DisplayMemberPathProperty = Bp.Create<RadComboBox, string>(nameof(DisplayMemberPath));
        public static readonly BindableProperty PlaceholderProperty = Bp.Create<RadComboBox, string>(nameof(Placeholder));

        public IEnumerable? ItemsSource { get => (IEnumerable?)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object? SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public string? DisplayMemberPath { get => (string?)GetValue(DisplayMemberPathProperty); set => SetValue(DisplayMemberPathProperty, value); }
        public string? Placeholder { get => (string?)GetValue(PlaceholderProperty); set => SetValue(PlaceholderProperty, value); }
        public event EventHandler<ComboBoxSelectionChangedEventArgs>? SelectionChanged;

        public IReadOnlyList<object?> GetItems() => Bp.Items(ItemsSource);
        public string? GetDisplayText(object? item) => Bp.DisplayText(item, DisplayMemberPath);
        /// <summary>Host hook: the user picks the item at index.</summary>
        public void SelectItemAt(int index)
        {
            var items = GetItems();
            if (index < 0 || index >= items.Count) throw new ArgumentOutOfRangeException(nameof(index));
            if (IsEnabled) SelectedItem = items[index];
        }
    }

    /// <summary>Settings of a picker's popup.</summary>
    public class PickerPopupSettings : BindableObject
    {
        /// <summary>
        /// The header and footer templates and IsPopupModal are only kept here, because this stub
        /// opens no popup. Telerik's pickers show their choices in a popup built from these
        /// settings.
        /// </summary>
        public static readonly BindableProperty HeaderTemplateProperty = Bp.Create<PickerPopupSettings, ControlTemplate>(nameof(HeaderTemplate));
        public static readonly BindableProperty FooterTemplateProperty = Bp.Create<PickerPopupSettings, ControlTemplate>(nameof(FooterTemplate));
        public static readonly BindableProperty IsPopupModalProperty = Bp.Create<PickerPopupSettings, bool>(nameof(IsPopupModal));
        public ControlTemplate? HeaderTemplate { get => (ControlTemplate?)GetValue(HeaderTemplateProperty); set => SetValue(HeaderTemplateProperty, value); }
        public ControlTemplate? FooterTemplate { get => (ControlTemplate?)GetValue(FooterTemplateProperty); set => SetValue(FooterTemplateProperty, value); }
        public bool IsPopupModal { get => (bool)GetValue(IsPopupModalProperty)!; set => SetValue(IsPopupModalProperty, value); }
    }

    public class RadPickerBase : View
    {
        public static readonly BindableProperty PlaceholderProperty = Bp.Create<RadPickerBase, string>(nameof(Placeholder));
        public static readonly BindableProperty DisplayLabelStyleProperty = Bp.Create<RadPickerBase, Style>(nameof(DisplayLabelStyle));
        public static readonly BindableProperty PlaceholderTemplateProperty = Bp.Create<RadPickerBase, ControlTemplate>(nameof(PlaceholderTemplate));
        public static readonly BindableProperty PopupSettingsProperty = Bp.Create<RadPickerBase, PickerPopupSettings>(nameof(PopupSettings), null, BindingMode.OneWay,
            (b, o, n) => { if (n is BindableObject s) SetInheritedBindingContext(s, b.BindingContext); });
        public string? Placeholder { get => (string?)GetValue(PlaceholderProperty); set => SetValue(PlaceholderProperty, value); }
        public Style? DisplayLabelStyle { get => (Style?)GetValue(DisplayLabelStyleProperty); set => SetValue(DisplayLabelStyleProperty, value); }
        public ControlTemplate? PlaceholderTemplate { get => (ControlTemplate?)GetValue(PlaceholderTemplateProperty); set => SetValue(PlaceholderTemplateProperty, value); }
        public PickerPopupSettings? PopupSettings { get => (PickerPopupSettings?)GetValue(PopupSettingsProperty); set => SetValue(PopupSettingsProperty, value); }
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (PopupSettings is { } s) SetInheritedBindingContext(s, BindingContext);
        }
    }

    /// <summary>A list picker: ItemsSource, SelectedItem (two-way), DisplayMemberPath, SelectionChanged. Host hook: SelectItemAt(index).</summary>
    public class RadListPicker : RadPickerBase
    {
        public static readonly BindableProperty ItemsSourceProperty = Bp.Create<RadListPicker, IEnumerable>(nameof(ItemsSource));
        public static readonly BindableProperty SelectedItemProperty = Bp.Create<RadListPicker, object>(nameof(SelectedItem), null, BindingMode.TwoWay,
            (b, o, n) => ((RadListPicker)b).SelectionChanged?.Invoke(b, EventArgs.Empty));
        public static readonly BindableProperty DisplayMemberPathProperty = Bp.Create<RadListPicker, string>(nameof(DisplayMemberPath));
        /// <summary>
        /// The item templates and styles of the list picker are stored and never used, because this
        /// stub draws no list. Telerik's list picker renders its items and the highlighted
        /// selection with them.
        /// </summary>
        public static readonly BindableProperty ItemTemplateProperty = Bp.Create<RadListPicker, DataTemplate>(nameof(ItemTemplate));
        public static readonly BindableProperty SelectedItemTemplateProperty = Bp.Create<RadListPicker, DataTemplate>(nameof(SelectedItemTemplate));
        public static readonly BindableProperty ItemStyleProperty = Bp.Create<RadListPicker, Style>(nameof(ItemStyle));
        public static readonly BindableProperty SelectedItemStyleProperty = Bp.Create<RadListPicker, Style>(nameof(SelectedItemStyle));
        public static readonly BindableProperty SelectionHighlightStyleProperty = Bp.Create<RadListPicker, Style>(nameof(SelectionHighlightStyle));

        public IEnumerable? ItemsSource { get => (IEnumerable?)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object? SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public string? DisplayMemberPath { get => (string?)GetValue(DisplayMemberPathProperty); set => SetValue(DisplayMemberPathProperty, value); }
        public DataTemplate? ItemTemplate { get => (DataTemplate?)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public DataTemplate? SelectedItemTemplate { get => (DataTemplate?)GetValue(SelectedItemTemplateProperty); set => SetValue(SelectedItemTemplateProperty, value); }
        public Style? ItemStyle { get => (Style?)GetValue(ItemStyleProperty); set => SetValue(ItemStyleProperty, value); }
        public Style? SelectedItemStyle { get => (Style?)GetValue(SelectedItemStyleProperty); set => SetValue(SelectedItemStyleProperty, value); }
        public Style? SelectionHighlightStyle { get => (Style?)GetValue(SelectionHighlightStyleProperty); set => SetValue(SelectionHighlightStyleProperty, value); }
        public event EventHandler? SelectionChanged;

        public IReadOnlyList<object?> GetItems() => Bp.Items(ItemsSource);
        public string? GetDisplayText(object? item) => Bp.DisplayText(item, DisplayMemberPath);
        /// <summary>Host hook: the user picks the item at index.</summary>
        public void SelectItemAt(int index)
        {
            var items = GetItems();
            if (index < 0 || index >= items.Count) throw new ArgumentOutOfRangeException(nameof(index));
            if (IsEnabled) SelectedItem = items[index];
        }
    }

    /// <summary>A date (and time) picker: Date (two-way) within MinimumDate..MaximumDate; the host sets Date as the user's pick.</summary>
    public class RadDateTimePicker : RadPickerBase
    {
        public static readonly BindableProperty DateProperty = Bp.Create<RadDateTimePicker, DateTime?>(nameof(Date), null, BindingMode.TwoWay);
        public static readonly BindableProperty MinimumDateProperty = Bp.Create<RadDateTimePicker, DateTime?>(nameof(MinimumDate));
        public static readonly BindableProperty MaximumDateProperty = Bp.Create<RadDateTimePicker, DateTime?>(nameof(MaximumDate));
        public static readonly BindableProperty DefaultHighlightedDateProperty = Bp.Create<RadDateTimePicker, DateTime?>(nameof(DefaultHighlightedDate));
        public DateTime? Date { get => (DateTime?)GetValue(DateProperty); set => SetValue(DateProperty, value); }
        public DateTime? MinimumDate { get => (DateTime?)GetValue(MinimumDateProperty); set => SetValue(MinimumDateProperty, value); }
        public DateTime? MaximumDate { get => (DateTime?)GetValue(MaximumDateProperty); set => SetValue(MaximumDateProperty, value); }
        public DateTime? DefaultHighlightedDate { get => (DateTime?)GetValue(DefaultHighlightedDateProperty); set => SetValue(DefaultHighlightedDateProperty, value); }
    }

    public class RadDatePicker : RadDateTimePicker { }

    public enum ButtonVisibility { Visible, VisibleOnHover, Collapsed }
    public enum SlideViewInteractionMode { Pan, Swipe }

    /// <summary>Slides: one per item of ItemsSource (the item itself when it is a view, else made from ItemTemplate); CurrentIndex (two-way) is the one shown.
    /// All slides are logical children, so that their bindings work; <see cref="CurrentView"/> is the one the user sees.</summary>
    public class RadSlideView : View
    {
        public static readonly BindableProperty ItemsSourceProperty = Bp.Create<RadSlideView, IEnumerable>(nameof(ItemsSource), null, BindingMode.OneWay,
            (b, o, n) => ((RadSlideView)b).OnItemsSourceChanged((IEnumerable?)o, (IEnumerable?)n));
        public static readonly BindableProperty ItemTemplateProperty = Bp.Create<RadSlideView, DataTemplate>(nameof(ItemTemplate), null, BindingMode.OneWay,
            (b, o, n) => ((RadSlideView)b).Rebuild());
        public static readonly BindableProperty CurrentIndexProperty = Bp.Create<RadSlideView, int>(nameof(CurrentIndex), 0, BindingMode.TwoWay,
            (b, o, n) => ((RadSlideView)b).OnCurrentChanged());
        public static readonly BindableProperty CurrentItemProperty = Bp.Create<RadSlideView, object>(nameof(CurrentItem), null, BindingMode.OneWayToSource);
        public static readonly BindableProperty HasLoopingProperty = Bp.Create<RadSlideView, bool>(nameof(HasLooping));
        /// <summary>
        /// Navigation button visibility, orientation, indicator style and interaction mode are only
        /// stored here, and nothing is drawn. Swipe moves one slide whatever InteractionMode is,
        /// while Telerik's slide view draws its buttons and indicators and responds to the user's
        /// gestures itself.
        /// </summary>
        public static readonly BindableProperty NavigationButtonsVisibilityProperty = Bp.Create<RadSlideView, ButtonVisibility>(nameof(NavigationButtonsVisibility), ButtonVisibility.Visible);
        public static readonly BindableProperty OrientationProperty = Bp.Create<RadSlideView, Telerik.Maui.Orientation>(nameof(Orientation), Telerik.Maui.Orientation.Horizontal);
        public static readonly BindableProperty IndicatorStyleProperty = Bp.Create<RadSlideView, Style>(nameof(IndicatorStyle));
        public static readonly BindableProperty InteractionModeProperty = Bp.Create<RadSlideView, SlideViewInteractionMode>(nameof(InteractionMode), SlideViewInteractionMode.Pan);

        private readonly List<View> _views = new();

        public IEnumerable? ItemsSource { get => (IEnumerable?)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate? ItemTemplate { get => (DataTemplate?)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public int CurrentIndex { get => (int)GetValue(CurrentIndexProperty)!; set => SetValue(CurrentIndexProperty, value); }
        /// <summary>The item of the slide shown.</summary>
        public object? CurrentItem { get => GetValue(CurrentItemProperty); private set => SetValue(CurrentItemProperty, value); }
        public bool HasLooping { get => (bool)GetValue(HasLoopingProperty)!; set => SetValue(HasLoopingProperty, value); }
        public ButtonVisibility NavigationButtonsVisibility { get => (ButtonVisibility)GetValue(NavigationButtonsVisibilityProperty)!; set => SetValue(NavigationButtonsVisibilityProperty, value); }
        public Telerik.Maui.Orientation Orientation { get => (Telerik.Maui.Orientation)GetValue(OrientationProperty)!; set => SetValue(OrientationProperty, value); }
        public Style? IndicatorStyle { get => (Style?)GetValue(IndicatorStyleProperty); set => SetValue(IndicatorStyleProperty, value); }
        public SlideViewInteractionMode InteractionMode { get => (SlideViewInteractionMode)GetValue(InteractionModeProperty)!; set => SetValue(InteractionModeProperty, value); }

        /// <summary>The slides, in order (for the host).</summary>
        public IReadOnlyList<View> GetItemViews() => _views;
        /// <summary>The slides, in order.</summary>
        public IReadOnlyList<View> Items => _views;
        /// <summary>The slide shown (for the host).</summary>
        public View? CurrentView => CurrentIndex >= 0 && CurrentIndex < _views.Count ? _views[CurrentIndex] : null;

        /// <summary>Host hook: a swipe to the next (+1) or previous (-1) slide.</summary>
        public void Swipe(int delta)
        {
            var count = _views.Count;
            if (count == 0) return;
            var i = CurrentIndex + delta;
            if (HasLooping) i = ((i % count) + count) % count;
            if (i >= 0 && i < count) CurrentIndex = i;
        }

        private void OnItemsSourceChanged(IEnumerable? oldValue, IEnumerable? newValue)
        {
            if (oldValue is INotifyCollectionChanged o) o.CollectionChanged -= OnCollectionChanged;
            if (newValue is INotifyCollectionChanged n) n.CollectionChanged += OnCollectionChanged;
            Rebuild();
        }

        private void OnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e) => Rebuild();

        private void Rebuild()
        {
            foreach (var v in _views) RemoveLogicalChild(v);
            _views.Clear();
            foreach (var item in Bp.Items(ItemsSource))
                if (Bp.MakeItemView(item, ItemTemplate, this) is { } v) { _views.Add(v); AddLogicalChild(v); }
            if (CurrentIndex >= _views.Count && _views.Count > 0) CurrentIndex = _views.Count - 1;
            OnCurrentChanged();
        }

        private void OnCurrentChanged()
        {
            CurrentItem = Bp.Items(ItemsSource).Cast<object?>().ElementAtOrDefault(CurrentIndex);
            OnPropertyChanged(nameof(CurrentView));
        }
    }

    /// <summary>A collection view: ItemsSource, ItemTemplate, selection and the host hooks of the MAUI stand-in's CollectionView, plus GroupDescriptors and GroupHeaderTemplate.</summary>
    public class RadCollectionView : CollectionView
    {
        public IList<Data.PropertyGroupDescriptor> GroupDescriptors { get; } = new List<Data.PropertyGroupDescriptor>();

        public DataTemplate? GroupHeaderTemplate { get; set; }
    }
}

namespace Telerik.Maui.Controls.AutoComplete
{
    public class SuggestionItemSelectedEventArgs : EventArgs
    {
        public SuggestionItemSelectedEventArgs(object? dataItem) { DataItem = dataItem; }
        public object? DataItem { get; }
    }
}
