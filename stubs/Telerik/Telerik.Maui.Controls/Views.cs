// Stand-in for Telerik UI for .NET MAUI (assembly Telerik.Maui.Controls), written for TalvoDex.Mobile: button, border, popup,
// busy indicator, badge, check box, progress bar, rating and PDF viewer, with only the members the project uses.
// Plain views with bindable properties; commands and events fire; no drawing or layout. Not Telerik's code.
using System.Windows.Input;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Telerik.Windows.Documents.Fixed.Model;

namespace Telerik.Maui.Controls
{
    /// <summary>A button: Text, Command, Clicked/Pressed/Released and the host hook SendClicked() come from the MAUI stand-in's Button.</summary>
    public class RadButton : Button
    {
        public static readonly BindableProperty BorderThicknessProperty = Bp.Create<RadButton, Thickness>(nameof(BorderThickness));
        public static readonly BindableProperty HorizontalContentAlignmentProperty = Bp.Create<RadButton, LayoutAlignment>(nameof(HorizontalContentAlignment), LayoutAlignment.Center);
        public Thickness BorderThickness { get => (Thickness)GetValue(BorderThicknessProperty)!; set => SetValue(BorderThicknessProperty, value); }
        public LayoutAlignment HorizontalContentAlignment { get => (LayoutAlignment)GetValue(HorizontalContentAlignmentProperty)!; set => SetValue(HorizontalContentAlignmentProperty, value); }
    }

    /// <summary>A border around one child (Content).</summary>
    public class RadBorder : ContentView
    {
        public static readonly BindableProperty CornerRadiusProperty = Bp.Create<RadBorder, Thickness>(nameof(CornerRadius));
        public static readonly BindableProperty BorderColorProperty = Bp.Create<RadBorder, Color>(nameof(BorderColor));
        public static readonly BindableProperty BorderThicknessProperty = Bp.Create<RadBorder, Thickness>(nameof(BorderThickness));
        public static readonly BindableProperty BorderBrushProperty = Bp.Create<RadBorder, Brush>(nameof(BorderBrush));
        public static readonly BindableProperty StrokeThicknessProperty = Bp.Create<RadBorder, double>(nameof(StrokeThickness), 1d);
        public Thickness CornerRadius { get => (Thickness)GetValue(CornerRadiusProperty)!; set => SetValue(CornerRadiusProperty, value); }
        public Color? BorderColor { get => (Color?)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public Thickness BorderThickness { get => (Thickness)GetValue(BorderThicknessProperty)!; set => SetValue(BorderThicknessProperty, value); }
        public Brush? BorderBrush { get => (Brush?)GetValue(BorderBrushProperty); set => SetValue(BorderBrushProperty, value); }
        public double StrokeThickness { get => (double)GetValue(StrokeThicknessProperty)!; set => SetValue(StrokeThicknessProperty, value); }
    }

    public enum PlacementMode { Relative, Top, Bottom, Left, Right, Center }
    public enum PopupAnimationType { None, Fade, Zoom }

    /// <summary>A popup: its Content is shown while IsOpen. IsVisible follows IsOpen, so a host that skips hidden elements skips a closed popup.
    /// Opening and closing are reported to the host (HostBridge kind "popup").</summary>
    [ContentProperty(nameof(Content))]
    public class PopupBase : VisualElement
    {
        public static readonly BindableProperty IsOpenProperty = Bp.Create<PopupBase, bool>(nameof(IsOpen), false, BindingMode.TwoWay,
            (b, o, n) => ((PopupBase)b).OnIsOpenChanged((bool)n));
        public static readonly BindableProperty ContentProperty = Bp.Create<PopupBase, View>(nameof(Content), null, BindingMode.OneWay, (b, o, n) =>
        {
            var e = (Element)b;
            if (o is Element oe) e.RemoveLogicalChild(oe);
            if (n is Element ne) e.AddLogicalChild(ne);
        });
        public static readonly BindableProperty IsModalProperty = Bp.Create<PopupBase, bool>(nameof(IsModal));
        public static readonly BindableProperty PlacementProperty = Bp.Create<PopupBase, PlacementMode>(nameof(Placement), PlacementMode.Relative);
        public static readonly BindableProperty PlacementTargetProperty = Bp.Create<PopupBase, VisualElement>(nameof(PlacementTarget));
        public static readonly BindableProperty OutsideBackgroundColorProperty = Bp.Create<PopupBase, Color>(nameof(OutsideBackgroundColor));
        public static readonly BindableProperty AnimationTypeProperty = Bp.Create<PopupBase, PopupAnimationType>(nameof(AnimationType), PopupAnimationType.Zoom);

        public PopupBase() { IsVisible = false; }

        public bool IsOpen { get => (bool)GetValue(IsOpenProperty)!; set => SetValue(IsOpenProperty, value); }
        public View? Content { get => (View?)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public bool IsModal { get => (bool)GetValue(IsModalProperty)!; set => SetValue(IsModalProperty, value); }
        public PlacementMode Placement { get => (PlacementMode)GetValue(PlacementProperty)!; set => SetValue(PlacementProperty, value); }
        public VisualElement? PlacementTarget { get => (VisualElement?)GetValue(PlacementTargetProperty); set => SetValue(PlacementTargetProperty, value); }
        public Color? OutsideBackgroundColor { get => (Color?)GetValue(OutsideBackgroundColorProperty); set => SetValue(OutsideBackgroundColorProperty, value); }
        public PopupAnimationType AnimationType { get => (PopupAnimationType)GetValue(AnimationTypeProperty)!; set => SetValue(AnimationTypeProperty, value); }

        public event EventHandler? Opened;
        public event EventHandler? Closed;

        private static readonly List<PopupBase> Open = new();

        /// <summary>The popups open now, the last one on top: the host shows them over the page and passes on taps to them.</summary>
        public static IReadOnlyList<PopupBase> OpenPopups => Open;

        private void OnIsOpenChanged(bool open)
        {
            IsVisible = open;
            // Removing before adding keeps each popup in the list at most once, and a popup set
            // open again moves to the end, the top, while closing only removes it. Telerik's popup
            // has no such list.
            Open.Remove(this);
            if (open) Open.Add(this);
            // The report text is "opened" or "closed", then the StyleId if it is not empty, then,
            // on opening only, the non-blank Label texts under Content joined by " | ". For
            // example, StyleId "confirm" with two labels gives "opened confirm: Delete? | Cannot
            // undo". Telerik's popup sends no report.
            HostBridge.Report("popup", (open ? "opened" : "closed") + (StyleId is { Length: > 0 } id ? " " + id : "")
                + (open && Content != null ? ": " + string.Join(" | ", Content.Descendants().OfType<Label>().Select(l => l.Text).Where(t => !string.IsNullOrWhiteSpace(t))) : ""));
            (open ? Opened : Closed)?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A popup, attached to an element with the attached property RadPopup.Popup (it becomes that element's logical child).</summary>
    public class RadPopup : PopupBase
    {
        public static readonly BindableProperty PopupProperty = BindableProperty.CreateAttached("Popup", typeof(RadPopup), typeof(RadPopup), null,
            propertyChanged: (b, o, n) =>
            {
                if (b is not Element target) return;
                if (o is RadPopup old) target.RemoveLogicalChild(old);
                if (n is RadPopup popup)
                {
                    target.AddLogicalChild(popup);
                    if (popup.PlacementTarget == null && target is VisualElement ve) popup.PlacementTarget = ve;
                }
            });
        public static RadPopup? GetPopup(BindableObject target) => (RadPopup?)target.GetValue(PopupProperty);
        public static void SetPopup(BindableObject target, RadPopup? popup) => target.SetValue(PopupProperty, popup);
    }

    /// <summary>Shows Content, and a busy animation while IsBusy; turning busy on is reported to the host (HostBridge kind "loading").</summary>
    public class RadBusyIndicator : ContentView
    {
        public static readonly BindableProperty IsBusyProperty = Bp.Create<RadBusyIndicator, bool>(nameof(IsBusy), false, BindingMode.OneWay,
            (b, o, n) => { if ((bool)n) ((RadBusyIndicator)b).ReportBusy(); });
        public static readonly BindableProperty AnimationContentColorProperty = Bp.Create<RadBusyIndicator, Color>(nameof(AnimationContentColor));
        public static readonly BindableProperty AnimationContentHeightRequestProperty = Bp.Create<RadBusyIndicator, double>(nameof(AnimationContentHeightRequest), -1d);
        public static readonly BindableProperty AnimationContentWidthRequestProperty = Bp.Create<RadBusyIndicator, double>(nameof(AnimationContentWidthRequest), -1d);
        public static readonly BindableProperty AnimationTypeProperty = Bp.Create<RadBusyIndicator, BusyIndicator.AnimationType>(nameof(AnimationType), BusyIndicator.AnimationType.Animation1);
        public static readonly BindableProperty BusyContentProperty = Bp.Create<RadBusyIndicator, object>(nameof(BusyContent));
        public static readonly BindableProperty BusyContentTemplateProperty = Bp.Create<RadBusyIndicator, ControlTemplate>(nameof(BusyContentTemplate));
        public static readonly BindableProperty AnimationContentProperty = Bp.Create<RadBusyIndicator, View>(nameof(AnimationContent));

        public bool IsBusy { get => (bool)GetValue(IsBusyProperty)!; set => SetValue(IsBusyProperty, value); }
        public Color? AnimationContentColor { get => (Color?)GetValue(AnimationContentColorProperty); set => SetValue(AnimationContentColorProperty, value); }
        public double AnimationContentHeightRequest { get => (double)GetValue(AnimationContentHeightRequestProperty)!; set => SetValue(AnimationContentHeightRequestProperty, value); }
        public double AnimationContentWidthRequest { get => (double)GetValue(AnimationContentWidthRequestProperty)!; set => SetValue(AnimationContentWidthRequestProperty, value); }
        public BusyIndicator.AnimationType AnimationType { get => (BusyIndicator.AnimationType)GetValue(AnimationTypeProperty)!; set => SetValue(AnimationTypeProperty, value); }
        public object? BusyContent { get => GetValue(BusyContentProperty); set => SetValue(BusyContentProperty, value); }
        public ControlTemplate? BusyContentTemplate { get => (ControlTemplate?)GetValue(BusyContentTemplateProperty); set => SetValue(BusyContentTemplateProperty, value); }
        public View? AnimationContent { get => (View?)GetValue(AnimationContentProperty); set => SetValue(AnimationContentProperty, value); }

        private void ReportBusy()
        {
            // The busy text comes from BusyContent. A string is used as it is, and a Label gives
            // its Text. Any other element gives the first non-empty Label text found under it.
            // Anything else, or an empty result, is reported as "busy". Turning IsBusy off sends
            // nothing. Telerik's busy indicator draws an animation and sends no report.
            var text = BusyContent switch
            {
                string s => s,
                Label l => l.Text,
                Element e => e.Descendants().OfType<Label>().Select(l => l.Text).FirstOrDefault(t => !string.IsNullOrEmpty(t)),
                _ => null
            };
            HostBridge.Report("loading", string.IsNullOrEmpty(text) ? "busy" : text!);
        }
    }

    public enum BadgeAnimationType { None, Scale }
    public enum BadgePosition { Start, Center, End }
    public enum BadgeVisibility { Visible, Hidden }

    /// <summary>A badge (BadgeText) over its Content.</summary>
    public class RadBadgeView : ContentView
    {
        public static readonly BindableProperty BadgeTextProperty = Bp.Create<RadBadgeView, string>(nameof(BadgeText));
        public static readonly BindableProperty BadgeBackgroundColorProperty = Bp.Create<RadBadgeView, Color>(nameof(BadgeBackgroundColor));
        public static readonly BindableProperty BadgeBorderColorProperty = Bp.Create<RadBadgeView, Color>(nameof(BadgeBorderColor));
        public static readonly BindableProperty BadgeTextColorProperty = Bp.Create<RadBadgeView, Color>(nameof(BadgeTextColor));
        public static readonly BindableProperty BadgeBorderThicknessProperty = Bp.Create<RadBadgeView, double>(nameof(BadgeBorderThickness));
        public static readonly BindableProperty BadgeOffsetXProperty = Bp.Create<RadBadgeView, double>(nameof(BadgeOffsetX));
        public static readonly BindableProperty BadgeOffsetYProperty = Bp.Create<RadBadgeView, double>(nameof(BadgeOffsetY));
        public static readonly BindableProperty BadgeFontSizeProperty = Bp.Create<RadBadgeView, double>(nameof(BadgeFontSize), 12d);
        public static readonly BindableProperty BadgeVerticalPositionProperty = Bp.Create<RadBadgeView, BadgePosition>(nameof(BadgeVerticalPosition), BadgePosition.Start);
        public static readonly BindableProperty BadgeVisibilityProperty = Bp.Create<RadBadgeView, BadgeVisibility>(nameof(BadgeVisibility), BadgeVisibility.Visible);
        public static readonly BindableProperty BadgeAnimationTypeProperty = Bp.Create<RadBadgeView, BadgeAnimationType>(nameof(BadgeAnimationType), BadgeAnimationType.None);

        public string? BadgeText { get => (string?)GetValue(BadgeTextProperty); set => SetValue(BadgeTextProperty, value); }
        public Color? BadgeBackgroundColor { get => (Color?)GetValue(BadgeBackgroundColorProperty); set => SetValue(BadgeBackgroundColorProperty, value); }
        public Color? BadgeBorderColor { get => (Color?)GetValue(BadgeBorderColorProperty); set => SetValue(BadgeBorderColorProperty, value); }
        public Color? BadgeTextColor { get => (Color?)GetValue(BadgeTextColorProperty); set => SetValue(BadgeTextColorProperty, value); }
        public double BadgeBorderThickness { get => (double)GetValue(BadgeBorderThicknessProperty)!; set => SetValue(BadgeBorderThicknessProperty, value); }
        public double BadgeOffsetX { get => (double)GetValue(BadgeOffsetXProperty)!; set => SetValue(BadgeOffsetXProperty, value); }
        public double BadgeOffsetY { get => (double)GetValue(BadgeOffsetYProperty)!; set => SetValue(BadgeOffsetYProperty, value); }
        public double BadgeFontSize { get => (double)GetValue(BadgeFontSizeProperty)!; set => SetValue(BadgeFontSizeProperty, value); }
        public BadgePosition BadgeVerticalPosition { get => (BadgePosition)GetValue(BadgeVerticalPositionProperty)!; set => SetValue(BadgeVerticalPositionProperty, value); }
        public BadgeVisibility BadgeVisibility { get => (BadgeVisibility)GetValue(BadgeVisibilityProperty)!; set => SetValue(BadgeVisibilityProperty, value); }
        public BadgeAnimationType BadgeAnimationType { get => (BadgeAnimationType)GetValue(BadgeAnimationTypeProperty)!; set => SetValue(BadgeAnimationTypeProperty, value); }
    }

    public class IsCheckedChangedEventArgs : EventArgs
    {
        public IsCheckedChangedEventArgs(bool? oldValue, bool? newValue) { OldValue = oldValue; NewValue = newValue; }
        public bool? OldValue { get; }
        public bool? NewValue { get; }
    }

    /// <summary>A check box: IsChecked (two-way), IsCheckedChanged; the host hook Toggle() is a tap.</summary>
    public class RadCheckBox : View
    {
        public static readonly BindableProperty IsCheckedProperty = Bp.Create<RadCheckBox, bool?>(nameof(IsChecked), false, BindingMode.TwoWay,
            (b, o, n) => ((RadCheckBox)b).IsCheckedChanged?.Invoke(b, new IsCheckedChangedEventArgs((bool?)o, (bool?)n)));
        public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
        public event EventHandler<IsCheckedChangedEventArgs>? IsCheckedChanged;
        /// <summary>Host hook: a tap on the check box.</summary>
        public void Toggle() { if (IsEnabled) IsChecked = IsChecked != true; }
    }

    public class RadLinearProgressBar : View
    {
        public static readonly BindableProperty ValueProperty = Bp.Create<RadLinearProgressBar, double>(nameof(Value));
        public static readonly BindableProperty ValueRangeStartProperty = Bp.Create<RadLinearProgressBar, double>(nameof(ValueRangeStart));
        public static readonly BindableProperty ValueRangeEndProperty = Bp.Create<RadLinearProgressBar, double>(nameof(ValueRangeEnd), 100d);
        public static readonly BindableProperty IsIndeterminateProperty = Bp.Create<RadLinearProgressBar, bool>(nameof(IsIndeterminate));
        public double Value { get => (double)GetValue(ValueProperty)!; set => SetValue(ValueProperty, value); }
        public double ValueRangeStart { get => (double)GetValue(ValueRangeStartProperty)!; set => SetValue(ValueRangeStartProperty, value); }
        public double ValueRangeEnd { get => (double)GetValue(ValueRangeEndProperty)!; set => SetValue(ValueRangeEndProperty, value); }
        public bool IsIndeterminate { get => (bool)GetValue(IsIndeterminateProperty)!; set => SetValue(IsIndeterminateProperty, value); }
    }

    public class RadRatingBase : View
    {
        public static readonly BindableProperty ValueProperty = Bp.Create<RadRatingBase, double>(nameof(Value), 0d, BindingMode.TwoWay);
        public static readonly BindableProperty ItemsCountProperty = Bp.Create<RadRatingBase, int>(nameof(ItemsCount), 5);
        public double Value { get => (double)GetValue(ValueProperty)!; set => SetValue(ValueProperty, value); }
        public int ItemsCount { get => (int)GetValue(ItemsCountProperty)!; set => SetValue(ItemsCountProperty, value); }
    }

    /// <summary>A star rating: Value (two-way); the host sets Value as the user's tap.</summary>
    public class RadShapeRating : RadRatingBase
    {
        public static readonly BindableProperty SelectedItemFillProperty = Bp.Create<RadShapeRating, Brush>(nameof(SelectedItemFill));
        public Brush? SelectedItemFill { get => (Brush?)GetValue(SelectedItemFillProperty); set => SetValue(SelectedItemFillProperty, value); }
    }

    /// <summary>Shows a PDF document (Source); nothing is drawn.</summary>
    public class RadPdfViewer : View
    {
        public static readonly BindableProperty SourceProperty = Bp.Create<RadPdfViewer, object>(nameof(Source));
        /// <summary>A RadFixedDocument (or any document source the page binds).</summary>
        public object? Source { get => GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public RadFixedDocument? Document => Source as RadFixedDocument;
    }

    public abstract class ToolbarItemBase : View { }

    public class ButtonToolbarItem : ToolbarItemBase
    {
        public static readonly BindableProperty CommandProperty = Bp.Create<ButtonToolbarItem, ICommand>(nameof(Command));
        public static readonly BindableProperty CommandParameterProperty = Bp.Create<ButtonToolbarItem, object>(nameof(CommandParameter));
        public static readonly BindableProperty ImageSourceProperty = Bp.Create<ButtonToolbarItem, ImageSource>(nameof(ImageSource));
        public static readonly BindableProperty TextProperty = Bp.Create<ButtonToolbarItem, string>(nameof(Text));
        public ICommand? Command { get => (ICommand?)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object? CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public ImageSource? ImageSource { get => (ImageSource?)GetValue(ImageSourceProperty); set => SetValue(ImageSourceProperty, value); }
        public string? Text { get => (string?)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public event EventHandler? Clicked;
        /// <summary>Host hook: a tap on the toolbar button.</summary>
        public void SendClicked()
        {
            if (!IsEnabled) return;
            Clicked?.Invoke(this, EventArgs.Empty);
            if (Command?.CanExecute(CommandParameter) == true) Command.Execute(CommandParameter);
        }
    }

    public class PdfViewerNavigateToPreviousPageToolbarItem : ToolbarItemBase { }
    public class PdfViewerNavigateToPageToolbarItem : ToolbarItemBase { }
    public class PdfViewerNavigateToNextPageToolbarItem : ToolbarItemBase { }

    /// <summary>The PDF viewer's toolbar: its items (children in XAML) act on PdfViewer.</summary>
    [ContentProperty(nameof(Items))]
    public class RadPdfViewerToolbar : View
    {
        public static readonly BindableProperty PdfViewerProperty = Bp.Create<RadPdfViewerToolbar, RadPdfViewer>(nameof(PdfViewer));
        public RadPdfViewerToolbar()
        {
            var items = new System.Collections.ObjectModel.ObservableCollection<ToolbarItemBase>();
            items.CollectionChanged += (s, e) =>
            {
                foreach (var o in e.OldItems?.OfType<Element>() ?? Enumerable.Empty<Element>()) RemoveLogicalChild(o);
                foreach (var n in e.NewItems?.OfType<Element>() ?? Enumerable.Empty<Element>()) AddLogicalChild(n);
            };
            Items = items;
        }
        public RadPdfViewer? PdfViewer { get => (RadPdfViewer?)GetValue(PdfViewerProperty); set => SetValue(PdfViewerProperty, value); }
        public IList<ToolbarItemBase> Items { get; }
    }
}

namespace Telerik.Maui.Controls.BusyIndicator
{
    public enum AnimationType { Animation1, Animation2, Animation3, Animation4, Animation5, Animation6, Animation7, Animation8, Animation9, Animation10, Custom }
}

namespace Telerik.Maui.Controls.SlideView
{
    /// <summary>The slide view's page indicator (styled in XAML).</summary>
    public class SlideViewIndicator : View { }
}

namespace Telerik.Maui.Controls.Data
{
    public class PropertyGroupDescriptor
    {
        public string? PropertyName { get; set; }
    }
}
