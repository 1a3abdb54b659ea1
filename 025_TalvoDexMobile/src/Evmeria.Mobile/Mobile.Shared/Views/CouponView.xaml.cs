/*
 * Builds, in code, the item templates for two coupon lists, one for available coupons and one for
 * expired ones, and switches the highlight between the two option buttons. Each template draws a
 * rounded card: a background image, a check mark, a terms link, the coupon code, a description and
 * two status lines. Bound item properties and data triggers decide which of these parts show. Taps
 * go to commands on the view model, reached through the BindingContext of the matching collection.
 * Colors and converters come from FindResource, which looks in page resources first and then in
 * application resources.
 */
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Shared.ViewModels;
using System.Windows.Input;
using Telerik.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Resources.Helpers;

namespace TalvoDex.Mobile.Shared.Views;

public partial class CouponView : Evmeria.Mobile.Core.ContentPage
{

    ICommand clearFilterCommand;

    public CouponView()
    {
        // This creates the named XAML elements, such as the collections and option buttons. The
        // templates and click handlers read those fields, so nothing that uses them can run before
        // this call.
        InitializeComponent();
    }

    /// <summary>
    /// Builds the card template for the available-coupon list. Bindings without an explicit source
    /// resolve against the coupon item that the collection assigns to each card. Command bindings
    /// point back at uxCouponsCollection so they can reach the page-level view model.
    /// </summary>
    DataTemplate CreateCouponTemplate()
    {
        // The factory lambda runs each time the collection needs a new card view. The resource
        // lookups and all controls below are therefore created fresh for every card.
        return new DataTemplate(() =>
        {
            // FindResource returns null for a missing key. The cast lets null through, so a
            // missing key leaves the binding with no converter instead of throwing here.
            var stringLengthConverter = (IValueConverter)FindResource("StringLengthBooleanConverter");
            var inverseConverter = (IValueConverter)FindResource("InverseBooleanConverter");

            var border = new RadBorder
            {
                BorderThickness = new Thickness(0),
                CornerRadius = new Thickness(20)
            };
            // The border stays at thickness 0 until the item's IsSelected is true. The trigger
            // then sets it to 2, so only selected cards show an outline in PrimaryColor.
            border.SetValue(RadBorder.BorderColorProperty, FindResource("PrimaryColor"));
            border.Triggers.Add(new DataTrigger(typeof(RadBorder))
            {
                Binding = new Binding("IsSelected"),
                Value = true,
                Setters = { new Setter { Property = RadBorder.BorderThicknessProperty, Value = new Thickness(2) } }
            });

            // The layout has a fixed 120-unit left column and a left-over right column. Its two
            // auto rows hold the code and description, and its two star rows split the remaining
            // height of the 150-unit card between the status lines.
            var grid = new Grid
            {
                BackgroundColor = Colors.Transparent,
                HeightRequest = 150,
                ColumnDefinitions = new ColumnDefinitionCollection(
                    new ColumnDefinition(new GridLength(120)),
                    new ColumnDefinition(GridLength.Star)),
                RowDefinitions = new RowDefinitionCollection(
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(GridLength.Star))
            };

            var selectTap = new TapGestureRecognizer();
            // The item itself is the binding context, so the command is taken from the
            // collection's BindingContext through this source binding instead.
            selectTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.SetAvaliableCouponCommand", source: uxCouponsCollection));
            // The path "." passes the whole tapped coupon item as the command parameter.
            selectTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            grid.GestureRecognizers.Add(selectTap);

            var couponImage = new Image
            {
                Aspect = Aspect.Fill,
                BackgroundColor = Colors.Transparent
            };
            // Spanning all 4 rows and both columns makes the image the card's background. Every
            // later child is added after it and so draws on top.
            Grid.SetRowSpan(couponImage, 4);
            Grid.SetColumnSpan(couponImage, 2);
            couponImage.SetBinding(Image.SourceProperty, new Binding("ImageUrl"));
            grid.Children.Add(couponImage);

            var checkedImage = new Image
            {
                HeightRequest = 60,
                WidthRequest = 60
            };
            Grid.SetRowSpan(checkedImage, 4);
            Grid.SetColumn(checkedImage, 0);
            // The check mark appears only while IsSelected is true, on the left column over the
            // background.
            checkedImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSelected"));
            // ProvideValue is called directly with a null service provider to turn the resource
            // name into an image source outside of XAML.
            checkedImage.SetValue(Image.SourceProperty, new ImageResourceExtension { Source = "record_checked.png" }.ProvideValue(null));
            grid.Children.Add(checkedImage);

            var termsLabel = new Label
            {
                Margin = new Thickness(5, 15, 10, 0),
                FontAutoScalingEnabled = false,
                FontSize = 11,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = AppResources.Coupon_TermsAndConditions_Label,
                TextDecorations = TextDecorations.Underline,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(termsLabel, 0);
            Grid.SetColumn(termsLabel, 0);
            // The link's visibility comes from running TermsConditions through the string-length
            // converter, so the link shows only when that converter returns true.
            termsLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("TermsConditions", converter: stringLengthConverter));
            termsLabel.SetValue(Label.TextColorProperty, FindResource("CouponTermsConditionsTextColor"));
            var termsTap = new TapGestureRecognizer();
            // Terms taps go to a separate command on the same view model, again with the tapped
            // item as the parameter.
            termsTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.TermsAndConditionsCommand", source: uxCouponsCollection));
            termsTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            termsLabel.GestureRecognizers.Add(termsTap);
            grid.Children.Add(termsLabel);

            var codeLabel = new Label
            {
                Margin = new Thickness(0, 15, 10, 0),
                FontAttributes = FontAttributes.Bold,
                FontAutoScalingEnabled = false,
                FontSize = 23,
                LineBreakMode = LineBreakMode.TailTruncation,
                MaxLines = 1
            };
            Grid.SetRow(codeLabel, 0);
            Grid.SetColumn(codeLabel, 1);
            // With the inverse converter, the code shows only when OnlyDisplayImage is false. An
            // image-only coupon therefore shows just its picture and the optional terms link.
            codeLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("OnlyDisplayImage", converter: inverseConverter));
            codeLabel.SetBinding(Label.TextProperty, new Binding("CouponCode"));
            grid.Children.Add(codeLabel);

            var descriptionLabel = new Label
            {
                Margin = new Thickness(0, 0, 10, 0),
                FontAutoScalingEnabled = false,
                FontSize = 14,
                LineBreakMode = LineBreakMode.TailTruncation,
                MaxLines = 3,
                TextColor = Colors.DarkSlateGray
            };
            Grid.SetRow(descriptionLabel, 1);
            Grid.SetColumn(descriptionLabel, 1);
            descriptionLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("OnlyDisplayImage", converter: inverseConverter));
            descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description"));
            grid.Children.Add(descriptionLabel);

            var outOfStockLabel = new Label
            {
                Margin = new Thickness(0, 0, 10, -5),
                FontAttributes = FontAttributes.Bold,
                FontAutoScalingEnabled = false,
                FontSize = 12,
                LineBreakMode = LineBreakMode.TailTruncation,
                MaxLines = 1,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(outOfStockLabel, 2);
            Grid.SetColumn(outOfStockLabel, 1);
            outOfStockLabel.SetBinding(Label.TextProperty, new Binding("OutOfStockMessage"));
            // Either trigger hides the label on its own. If OnlyDisplayImage is true, or the
            // converter maps the message to false, IsVisible becomes false. For example, with
            // OnlyDisplayImage false and a converter result of true, neither trigger matches and
            // the label stays visible.
            outOfStockLabel.Triggers.Add(HideLabelWhen(new Binding("OnlyDisplayImage"), true));
            outOfStockLabel.Triggers.Add(HideLabelWhen(new Binding("OutOfStockMessage", converter: stringLengthConverter), false));
            grid.Children.Add(outOfStockLabel);

            var expirationLabel = new Label
            {
                Margin = new Thickness(0, 0, 10, 10),
                FontAttributes = FontAttributes.Bold,
                FontAutoScalingEnabled = false,
                FontSize = 12,
                LineBreakMode = LineBreakMode.TailTruncation,
                MaxLines = 1,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(expirationLabel, 3);
            Grid.SetColumn(expirationLabel, 1);
            expirationLabel.SetBinding(Label.TextProperty, new Binding("ExpirationMessage"));
            expirationLabel.Triggers.Add(HideLabelWhen(new Binding("OnlyDisplayImage"), true));
            expirationLabel.Triggers.Add(HideLabelWhen(new Binding("ExpirationMessage", converter: stringLengthConverter), false));
            grid.Children.Add(expirationLabel);

            border.Content = grid;
            return border;
        });
    }

    /// <summary>
    /// Makes a label trigger that sets IsVisible to false whenever the bound value equals the given
    /// value. When the binding no longer matches, the trigger's setter is undone and the label's
    /// own visibility comes back.
    /// </summary>
    static DataTrigger HideLabelWhen(Binding binding, object value)
    {
        return new DataTrigger(typeof(Label))
        {
            Binding = binding,
            Value = value,
            Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = false } }
        };
    }

    /// <summary>
    /// Page resources take priority over application resources for the same key. It returns null
    /// when neither dictionary has the key.
    /// </summary>
    object FindResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;
        // The application object is checked for null so that a lookup made while no application
        // exists returns null instead of throwing.
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;
        return null;
    }

    /// <summary>
    /// Builds the card template for the expired-coupon list. Its layout and rules are the same as
    /// the available-coupon card. It differs in using nameof on ExpiredCouponDTO for the binding
    /// paths, in taking its command from uxExpiredCouponsCollection, and in having no selection
    /// tap.
    /// </summary>
    private DataTemplate CreateExpiredCouponItemTemplate()
    {
        return new DataTemplate(() =>
        {
            var border = new Telerik.Maui.Controls.RadBorder();
            border.SetValue(Telerik.Maui.Controls.RadBorder.BorderColorProperty, FindResource("PrimaryColor"));
            border.BorderThickness = new Thickness(0);
            border.CornerRadius = new Thickness(20);

            // The IsSelected trigger's Value is written as the string "True" here, unlike the
            // boolean used by the available-coupon card.
            var selectedTrigger = new DataTrigger(typeof(Telerik.Maui.Controls.RadBorder))
            {
                Binding = new Binding(nameof(ExpiredCouponDTO.IsSelected)),
                Value = "True"
            };
            selectedTrigger.Setters.Add(new Setter { Property = Telerik.Maui.Controls.RadBorder.BorderThicknessProperty, Value = new Thickness(2) });
            border.Triggers.Add(selectedTrigger);

            var grid = new Grid
            {
                BackgroundColor = Colors.Transparent,
                HeightRequest = 150,
                ColumnDefinitions =
                {
                    new ColumnDefinition(new GridLength(120)),
                    new ColumnDefinition(GridLength.Star)
                },
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(GridLength.Star)
                }
            };

            var couponImage = new Image
            {
                Aspect = Aspect.Fill,
                BackgroundColor = Colors.Transparent
            };
            Grid.SetRowSpan(couponImage, 4);
            Grid.SetColumnSpan(couponImage, 2);
            // This overload takes a property path string. The nameof keeps the path tied to the
            // ExpiredCouponDTO property name when that property is renamed.
            couponImage.SetBinding(Image.SourceProperty, nameof(ExpiredCouponDTO.ImageUrl));
            grid.Children.Add(couponImage);

            var checkedImage = new Image
            {
                HeightRequest = 60,
                WidthRequest = 60
            };
            Grid.SetRowSpan(checkedImage, 4);
            Grid.SetColumn(checkedImage, 0);
            checkedImage.SetBinding(VisualElement.IsVisibleProperty, nameof(ExpiredCouponDTO.IsSelected));
            // The cast calls ProvideValue through IMarkupExtension. Apart from that it builds the
            // same check-mark image as the available-coupon card.
            checkedImage.SetValue(Image.SourceProperty,
                ((IMarkupExtension)new TalvoDex.Mobile.Resources.ImageResourceExtension { Source = "record_checked.png" }).ProvideValue(null));
            grid.Children.Add(checkedImage);

            var termsLabel = new Label
            {
                Margin = new Thickness(5, 15, 10, 0),
                FontAutoScalingEnabled = false,
                FontSize = 11,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = TalvoDex.Mobile.Resources.AppResources.Coupon_TermsAndConditions_Label,
                TextDecorations = TextDecorations.Underline,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(termsLabel, 0);
            Grid.SetColumn(termsLabel, 0);
            termsLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(nameof(ExpiredCouponDTO.TermsConditions), converter: (IValueConverter)FindResource("StringLengthBooleanConverter")));
            termsLabel.SetValue(Label.TextColorProperty, FindResource("CouponTermsConditionsTextColor"));

            var termsTap = new TapGestureRecognizer();
            // Terms taps on expired cards go to TermsAndConditionsExpiredCommand, found through
            // the expired collection's BindingContext, with the item as parameter.
            termsTap.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("BindingContext.TermsAndConditionsExpiredCommand", source: uxExpiredCouponsCollection));
            termsTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            termsLabel.GestureRecognizers.Add(termsTap);
            grid.Children.Add(termsLabel);

            var codeLabel = new Label
            {
                Margin = new Thickness(0, 15, 10, 0),
                FontAttributes = FontAttributes.Bold,
                FontAutoScalingEnabled = false,
                FontSize = 23,
                LineBreakMode = LineBreakMode.TailTruncation,
                MaxLines = 1
            };
            Grid.SetRow(codeLabel, 0);
            Grid.SetColumn(codeLabel, 1);
            codeLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(nameof(ExpiredCouponDTO.OnlyDisplayImage), converter: (IValueConverter)FindResource("InverseBooleanConverter")));
            codeLabel.SetBinding(Label.TextProperty, nameof(ExpiredCouponDTO.CouponCode));
            grid.Children.Add(codeLabel);

            var descriptionLabel = new Label
            {
                Margin = new Thickness(0, 0, 10, 0),
                FontAutoScalingEnabled = false,
                FontSize = 14,
                LineBreakMode = LineBreakMode.TailTruncation,
                MaxLines = 3,
                TextColor = Colors.DarkSlateGray
            };
            Grid.SetRow(descriptionLabel, 1);
            Grid.SetColumn(descriptionLabel, 1);
            descriptionLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(nameof(ExpiredCouponDTO.OnlyDisplayImage), converter: (IValueConverter)FindResource("InverseBooleanConverter")));
            descriptionLabel.SetBinding(Label.TextProperty, nameof(ExpiredCouponDTO.Description));
            grid.Children.Add(descriptionLabel);

            var outOfStockLabel = new Label
            {
                Margin = new Thickness(0, 0, 10, -5),
                FontAttributes = FontAttributes.Bold,
                FontAutoScalingEnabled = false,
                FontSize = 12,
                LineBreakMode = LineBreakMode.TailTruncation,
                MaxLines = 1,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(outOfStockLabel, 2);
            Grid.SetColumn(outOfStockLabel, 1);
            outOfStockLabel.SetBinding(Label.TextProperty, nameof(ExpiredCouponDTO.OutOfStockMessage));
            // These triggers compare against the strings "True" and "False", matching the
            // string-typed value that CreateHideTrigger accepts.
            outOfStockLabel.Triggers.Add(CreateHideTrigger(new Binding(nameof(ExpiredCouponDTO.OnlyDisplayImage)), "True"));
            outOfStockLabel.Triggers.Add(CreateHideTrigger(
                new Binding(nameof(ExpiredCouponDTO.OutOfStockMessage), converter: (IValueConverter)FindResource("StringLengthBooleanConverter")), "False"));
            grid.Children.Add(outOfStockLabel);

            var expirationLabel = new Label
            {
                Margin = new Thickness(0, 0, 10, 10),
                FontAttributes = FontAttributes.Bold,
                FontAutoScalingEnabled = false,
                FontSize = 12,
                LineBreakMode = LineBreakMode.TailTruncation,
                MaxLines = 1,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(expirationLabel, 3);
            Grid.SetColumn(expirationLabel, 1);
            expirationLabel.SetBinding(Label.TextProperty, nameof(ExpiredCouponDTO.ExpirationMessage));
            expirationLabel.Triggers.Add(CreateHideTrigger(new Binding(nameof(ExpiredCouponDTO.OnlyDisplayImage)), "True"));
            expirationLabel.Triggers.Add(CreateHideTrigger(
                new Binding(nameof(ExpiredCouponDTO.ExpirationMessage), converter: (IValueConverter)FindResource("StringLengthBooleanConverter")), "False"));
            grid.Children.Add(expirationLabel);

            border.Content = grid;
            return border;
        });
    }

    /// <summary>
    /// Works like HideLabelWhen but takes any BindingBase and a string value, and adds the setter
    /// after the trigger is built.
    /// </summary>
    private static DataTrigger CreateHideTrigger(BindingBase binding, string value)
    {
        var trigger = new DataTrigger(typeof(Label))
        {
            Binding = binding,
            Value = value
        };
        trigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
        return trigger;
    }

    /// <summary>
    /// Highlights the available-coupons button with the resource colors and resets the expired
    /// button to WhiteSmoke with black text. The handler changes only these colors; it does not
    /// filter or load any list itself.
    /// </summary>
    private void uxAvaliableCouponsOptionButton_Clicked(object sender, EventArgs e)
    {
        uxExpiredCouponsOptionButton.BackgroundColor = Colors.WhiteSmoke;
        uxExpiredCouponsOptionButton.TextColor = Colors.Black;

        uxAvaliableCouponsOptionButton.BackgroundColor = ResourceHelper.PrimaryColor;
        uxAvaliableCouponsOptionButton.TextColor = ResourceHelper.TextButtonColor;
    }

    /// <summary>
    /// Does the reverse of the available-coupons handler, so exactly one of the two option buttons
    /// carries PrimaryColor after either one is clicked.
    /// </summary>
    private void uxExpiredCouponsOptionButton_Clicked(object sender, EventArgs e)
    {
        uxAvaliableCouponsOptionButton.BackgroundColor = Colors.WhiteSmoke;
        uxAvaliableCouponsOptionButton.TextColor = Colors.Black;

        uxExpiredCouponsOptionButton.BackgroundColor = ResourceHelper.PrimaryColor;
        uxExpiredCouponsOptionButton.TextColor = ResourceHelper.TextButtonColor;
    }
}
