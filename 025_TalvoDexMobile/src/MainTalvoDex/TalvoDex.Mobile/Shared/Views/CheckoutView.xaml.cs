/*
 * Builds the checkout page in code instead of XAML: a modal popup that lists deleted products, a
 * horizontal slide view of checkouts, and a footer with terms and payroll switches and back/next
 * buttons. Controls bind by property name to the automatically bound view model.
 */
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Controls;
using TalvoDex.Mobile.Resources;
using Telerik.Maui.Controls;

namespace TalvoDex.Mobile.Shared.Views;

/// <summary>
/// XAML CheckoutView Code Behind
/// </summary>
public partial class CheckoutView : Evmeria.Mobile.Core.ContentPage
{
    private CheckoutView uxCheckoutView;
    private RadPopup uxCheckoutDeletedProductsPopup;
    private CollectionView uxCheckoutDeletedProductsList;
    private RadButton uxCheckoutAcceptDeletedProductsPopup;
    private RadSlideView uxCheckoutSlideView;
    private Switch uxCheckoutAcceptTerms;
    private Switch uxCheckoutAcceptPayrollDiscount;
    private RadButton uxCheckoutPreviousButton;
    private RadButton uxCheckoutNextButton;
    private NewsViewerControl UxNewsViewer;

    /// <summary>
    /// The deleted-products popup is attached to the root layout rather than added as a child.
    /// </summary>
    private void InitializeComponent()
    {
        uxCheckoutView = this;

        var indicatorStyle = new Style(typeof(Telerik.Maui.Controls.SlideView.SlideViewIndicator))
        {
            Setters =
            {
                new Setter { Property = VisualElement.WidthRequestProperty, Value = 0d },
                new Setter { Property = VisualElement.HeightRequestProperty, Value = 0d },
                new Setter { Property = VisualElement.IsVisibleProperty, Value = false }
            }
        };

        Resources = new ResourceDictionary
        {
            { "InverseBooleanConverter", new Evmeria.Mobile.Core.Converters.InverseBooleanConverter() },
            { "StringLengthBooleanConverter", new Evmeria.Mobile.Core.Converters.StringLengthBooleanConverter() },
            { "IndicatorStyle", indicatorStyle }
        };

        SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
        AutoBindViewModel = true;

        // Deleted products popup
        var deletedProductsGrid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Star },
                new RowDefinition { Height = GridLength.Auto }
            }
        };

        var warningImage = new Image
        {
            Aspect = Aspect.AspectFit,
            HeightRequest = 70,
            HorizontalOptions = LayoutOptions.Center,
            WidthRequest = 70
        };
        warningImage.SetValue(Image.SourceProperty,
            ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)new ImageResourceExtension { Source = "shoppingCartWarning.png" }).ProvideValue(null));
        deletedProductsGrid.Add(warningImage, 0, 0);

        var deletedProductsLabel = new Label
        {
            FontAttributes = FontAttributes.Bold,
            FontSize = 16,
            HorizontalTextAlignment = TextAlignment.Center,
            Text = AppResources.Checkout_DeletedProducts_Label
        };
        deletedProductsLabel.SetValue(Label.TextColorProperty, Application.Current.Resources["PrimaryColor"]);
        deletedProductsGrid.Add(deletedProductsLabel, 0, 1);

        uxCheckoutDeletedProductsList = new CollectionView
        {
            Margin = new Thickness(0, 5, 0, 5),
            HeightRequest = 300,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical) { ItemSpacing = 2 },
            ItemTemplate = new DataTemplate(LoadDeletedProductTemplate)
        };
        uxCheckoutDeletedProductsList.SetBinding(ItemsView.ItemsSourceProperty, new Binding("DeletedProducts"));
        deletedProductsGrid.Add(uxCheckoutDeletedProductsList, 0, 2);

        uxCheckoutAcceptDeletedProductsPopup = new RadButton
        {
            Style = (Style)Application.Current.Resources["MainRadButton"],
            Text = AppResources.Button_Accept_Text,
            VerticalOptions = LayoutOptions.EndAndExpand
        };
        uxCheckoutAcceptDeletedProductsPopup.SetBinding(Button.CommandProperty, new Binding("AcceptDeletedProductsPopupCommand"));
        deletedProductsGrid.Add(uxCheckoutAcceptDeletedProductsPopup, 0, 3);

        var deletedProductsLayout = new StackLayout { Padding = new Thickness(5) };
        deletedProductsLayout.Children.Add(deletedProductsGrid);

        var deletedProductsBorder = new RadBorder
        {
            Margin = new Thickness(15),
            BackgroundColor = Colors.White,
            CornerRadius = new Thickness(20),
            WidthRequest = 350,
            Content = deletedProductsLayout
        };

        uxCheckoutDeletedProductsPopup = new RadPopup
        {
            IsModal = true,
            Placement = PlacementMode.Center,
            Content = deletedProductsBorder
        };
        uxCheckoutDeletedProductsPopup.SetBinding(PopupBase.IsOpenProperty, new Binding("IsDeletedProductsPopupOpen"));

        // Authenticated user content
        var authenticatedLayout = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand
        };
        authenticatedLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsUserAuthenticated"));
        authenticatedLayout.Triggers.Add(CreateDisableTrigger(typeof(StackLayout), "IsBusy"));
        authenticatedLayout.Triggers.Add(CreateDisableTrigger(typeof(StackLayout), "IsProcessing"));

        authenticatedLayout.Children.Add(new Evmeria.Mobile.Core.Controls.ModalViewBarTitle { UseCommand = true });
        authenticatedLayout.Children.Add(new Evmeria.Mobile.Core.Controls.BusyIndicatorControl());

        uxCheckoutSlideView = new RadSlideView
        {
            HasLooping = false,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            IndicatorStyle = indicatorStyle,
            NavigationButtonsVisibility = ButtonVisibility.Collapsed,
            Orientation = Telerik.Maui.Orientation.Horizontal,
            VerticalOptions = LayoutOptions.FillAndExpand,
            ItemTemplate = new DataTemplate(LoadCheckoutTemplate)
        };
        uxCheckoutSlideView.SetBinding(RadSlideView.ItemsSourceProperty, new Binding("Checkouts"));
        authenticatedLayout.Children.Add(uxCheckoutSlideView);

        // Policies
        var termsGrid = new Grid
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto }
            },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition { Width = GridLength.Star }
            }
        };
        termsGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowAcceptTerms"));
        termsGrid.Triggers.Add(new DataTrigger(typeof(Grid))
        {
            Binding = new Binding("AcceptTerms"),
            Value = "True",
            Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = false } }
        });

        uxCheckoutAcceptTerms = new Switch
        {
            Style = (Style)Application.Current.Resources["SignUpSwitch"],
            VerticalOptions = LayoutOptions.Start
        };
        uxCheckoutAcceptTerms.SetBinding(Switch.IsToggledProperty, new Binding("AcceptTerms"));
        termsGrid.Add(uxCheckoutAcceptTerms, 0, 0);

        var policiesInformationLabel = new Label
        {
            Margin = new Thickness(0, 0, 0, 10),
            FontAttributes = FontAttributes.Bold,
            Text = AppResources.Policies_Information_Label,
            TextColor = Colors.Black,
            VerticalOptions = LayoutOptions.Center
        };
        termsGrid.Add(policiesInformationLabel, 1, 0);

        var habeasDataLabel = CreatePolicyLink(AppResources.Policy_HabeasData, "HabeasDataCommand");
        termsGrid.Add(habeasDataLabel, 0, 1);
        Grid.SetColumnSpan(habeasDataLabel, 2);

        var privacyPolicyLabel = CreatePolicyLink(AppResources.Policy_PrivacyPolicy, "PrivacyPolicyCommand");
        termsGrid.Add(privacyPolicyLabel, 0, 2);
        Grid.SetColumnSpan(privacyPolicyLabel, 2);

        var termsConditionsLabel = CreatePolicyLink(AppResources.Policy_TermsConditions, "TermsConditionsCommand");
        termsGrid.Add(termsConditionsLabel, 0, 3);
        Grid.SetColumnSpan(termsConditionsLabel, 2);

        // Payroll discount
        var payrollGrid = new Grid
        {
            Margin = new Thickness(0, 10, 0, 10),
            VerticalOptions = LayoutOptions.FillAndExpand,
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto }
            },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition { Width = GridLength.Star }
            }
        };
        payrollGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("PayrollDiscountEnable"));

        uxCheckoutAcceptPayrollDiscount = new Switch
        {
            Style = (Style)Application.Current.Resources["SignUpSwitch"],
            VerticalOptions = LayoutOptions.Start
        };
        uxCheckoutAcceptPayrollDiscount.SetBinding(Switch.IsToggledProperty, new Binding("AcceptPayrollDiscount"));
        payrollGrid.Add(uxCheckoutAcceptPayrollDiscount, 0, 0);

        var payrollLabel = new Label
        {
            BackgroundColor = Colors.Transparent,
            TextColor = Colors.Blue,
            FormattedText = new FormattedString
            {
                Spans =
                {
                    new Span
                    {
                        FontAttributes = FontAttributes.Bold,
                        FontAutoScalingEnabled = false,
                        Text = AppResources.Policies_Information_Label,
                        TextColor = Colors.Black
                    },
                    new Span
                    {
                        FontAutoScalingEnabled = false,
                        Text = "\n"
                    },
                    new Span
                    {
                        FontAttributes = FontAttributes.Bold,
                        FontAutoScalingEnabled = false,
                        Text = " •  ",
                        TextColor = Colors.Black
                    },
                    new Span
                    {
                        CharacterSpacing = 0,
                        Text = AppResources.Policy_Payroll
                    }
                }
            }
        };
        var payrollTap = new TapGestureRecognizer();
        payrollTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("OpenPoliciesCommand"));
        payrollLabel.GestureRecognizers.Add(payrollTap);
        payrollGrid.Add(payrollLabel, 1, 0);

        // Navigation buttons
        var buttonsGrid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto }
            },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = GridLength.Star }
            }
        };

        uxCheckoutPreviousButton = new RadButton
        {
            Margin = new Thickness(5),
            Style = (Style)Application.Current.Resources["SecondaryButton"],
            Text = AppResources.Button_BackButton_Text,
            VerticalOptions = LayoutOptions.EndAndExpand
        };
        uxCheckoutPreviousButton.Clicked += uxCheckoutPreviousButton_Clicked;
        uxCheckoutPreviousButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowPreviousButton"));
        uxCheckoutPreviousButton.Triggers.Add(CreateDisableTrigger(typeof(RadButton), "IsBusy"));
        buttonsGrid.Add(uxCheckoutPreviousButton, 0, 0);

        uxCheckoutNextButton = new RadButton
        {
            Margin = new Thickness(5),
            Style = (Style)Application.Current.Resources["MainRadButton"],
            Text = AppResources.Button_NextButton_Text,
            VerticalOptions = LayoutOptions.EndAndExpand
        };
        uxCheckoutNextButton.Clicked += uxCheckoutNextButton_Clicked;
        uxCheckoutNextButton.Triggers.Add(CreateDisableTrigger(typeof(RadButton), "IsBusy"));
        buttonsGrid.Add(uxCheckoutNextButton, 1, 0);

        var footerLayout = new StackLayout();
        footerLayout.Children.Add(termsGrid);
        footerLayout.Children.Add(payrollGrid);
        footerLayout.Children.Add(buttonsGrid);

        var footerBorder = new RadBorder
        {
            Padding = new Thickness(8, 10, 8, 10),
            BackgroundColor = new Color(0.9254902f, 0.9254902f, 0.9254902f, 1f),
            CornerRadius = new Thickness(35, 35, 0, 0),
            Content = footerLayout
        };
        authenticatedLayout.Children.Add(footerBorder);

        UxNewsViewer = new NewsViewerControl
        {
            AlwaysShowsUp = true,
            NotificationKey = BannerStyleEnum.Checkout
        };
        authenticatedLayout.Children.Add(UxNewsViewer);

        var rootLayout = new StackLayout();
        rootLayout.SetValue(RadPopup.PopupProperty, uxCheckoutDeletedProductsPopup);
        rootLayout.Children.Add(authenticatedLayout);
        rootLayout.Children.Add(new NotAuthenticatedUserControl { IsVisibleModalBar = true });

        Content = rootLayout;
    }

    /// <summary>
    /// Disables the target while the view-model property at path matches "True", for example while
    /// IsBusy is set.
    /// </summary>
    private static DataTrigger CreateDisableTrigger(Type targetType, string path)
    {
        return new DataTrigger(targetType)
        {
            Binding = new Binding(path),
            Value = "True",
            Setters = { new Setter { Property = VisualElement.IsEnabledProperty, Value = false } }
        };
    }

    /// <summary>
    /// The tap command resolves against the label's inherited binding context.
    /// </summary>
    private static Label CreatePolicyLink(string text, string commandPath)
    {
        var label = new Label
        {
            Text = text,
            TextColor = Colors.Blue
        };
        var tap = new TapGestureRecognizer();
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath));
        label.GestureRecognizers.Add(tap);
        return label;
    }
}
