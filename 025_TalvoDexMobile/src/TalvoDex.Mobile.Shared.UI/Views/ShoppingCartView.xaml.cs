/*
 * Builds the shopping cart page in code. It disables everything while IsBusy is set, and switches
 * row three between an empty-cart panel and the cart list with its pay button according to
 * IsEmptyCart. A bordered floating empty-cart button appears only when the cart has items.
 */
using Evmeria.Mobile.Core;
using Evmeria.Mobile.Core.Converters;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using TalvoDex.Mobile.Controls;
using TalvoDex.Mobile.Converters;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Shared.ViewModels;
using Telerik.Maui.Controls;
using Application = Microsoft.Maui.Controls.Application;

namespace TalvoDex.Mobile.Shared.Views
{
    public partial class ShoppingCartView : Evmeria.Mobile.Core.ContentPage
    {
        private CollectionView uxShoppingCartCollectionView;
        private ImageButton uxEmptyCartButton;

        public ShoppingCartView()
        {
            InitializeComponent();

            AutoBindViewModel = true;
            ViewModel.ProductNumericInputTapped += ViewModel_ProductNumericInputTapped;
        }

        private void InitializeComponent()
        {
            var inverseBooleanConverter = new InverseBooleanConverter();

            var resources = new ResourceDictionary();
            resources.Add("InverseBooleanConverter", inverseBooleanConverter);
            resources.Add("StringLengthBooleanConverter", new StringLengthBooleanConverter());
            resources.Add("ProductPriceStyleConverter", new ProductPriceStyleConverter());
            resources.Add("ProductPriceTextDecorationConverter", new ProductPriceTextDecorationConverter());
            Resources = resources;

            SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            AutoBindViewModel = true;

            var mainGrid = new Grid();
            mainGrid.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsBusy", converter: inverseBooleanConverter));
            mainGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
            mainGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
            mainGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
            mainGrid.RowDefinitions.Add(new RowDefinition(GridLength.Star));

            var barTitle = new Evmeria.Mobile.Core.Controls.ModalViewBarTitle();
            Grid.SetRow(barTitle, 0);
            mainGrid.Children.Add(barTitle);

            var giftBonusControl = new GiftBonusControl();
            Grid.SetRow(giftBonusControl, 1);
            giftBonusControl.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowGiftBonusControl"));
            mainGrid.Children.Add(giftBonusControl);

            var userMessagesControl = new UserMessagesControl();
            Grid.SetRow(userMessagesControl, 2);
            mainGrid.Children.Add(userMessagesControl);

            // Empty cart information
            var emptyCartLayout = new StackLayout
            {
                Margin = new Thickness(0, 60, 0, 0)
            };
            Grid.SetRow(emptyCartLayout, 3);
            emptyCartLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEmptyCart"));

            var emptyCartImage = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 250,
                WidthRequest = 250
            };
            emptyCartImage.SetBinding(Image.SourceProperty, new Binding("EmptyCartInfo.Image"));
            emptyCartLayout.Children.Add(emptyCartImage);

            var emptyCartTitleLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 24,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            emptyCartTitleLabel.SetBinding(Label.TextProperty, new Binding("EmptyCartInfo.Label1"));
            emptyCartTitleLabel.SetValue(Label.TextColorProperty, FindStaticResource("PrimaryColor"));
            emptyCartLayout.Children.Add(emptyCartTitleLabel);

            var emptyCartSubtitleLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 18,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Colors.Gray
            };
            emptyCartSubtitleLabel.SetBinding(Label.TextProperty, new Binding("EmptyCartInfo.Label2"));
            emptyCartLayout.Children.Add(emptyCartSubtitleLabel);

            mainGrid.Children.Add(emptyCartLayout);

            // Cart content
            var cartGrid = new Grid
            {
                ColumnSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(cartGrid, 3);
            cartGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEmptyCart", converter: inverseBooleanConverter));
            cartGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
            cartGrid.RowDefinitions.Add(new RowDefinition(GridLength.Star));
            cartGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));

            var busyIndicator = new Evmeria.Mobile.Core.Controls.BusyIndicatorControl();
            Grid.SetRow(busyIndicator, 0);
            cartGrid.Children.Add(busyIndicator);

            uxShoppingCartCollectionView = new CollectionView
            {
                StyleId = "uxShoppingCartCollectionView",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ItemsUpdatingScrollMode = ItemsUpdatingScrollMode.KeepScrollOffset,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(uxShoppingCartCollectionView, 1);
            uxShoppingCartCollectionView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("Items"));
            uxShoppingCartCollectionView.ItemTemplate = new DataTemplate(LoadShoppingCartItemTemplate);
            cartGrid.Children.Add(uxShoppingCartCollectionView);

            var payButton = new RadButton();
            Grid.SetRow(payButton, 2);
            payButton.SetBinding(Button.CommandProperty, new Binding("ProcessToCheckoutCommand"));
            payButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("HideAddCartButton", converter: inverseBooleanConverter));
            payButton.SetValue(VisualElement.StyleProperty, FindStaticResource("ShoppingCartPayButton"));
            payButton.SetBinding(Button.TextProperty, new Binding("TotalFormatted", stringFormat: "Ir a pagar ({0})"));
            cartGrid.Children.Add(payButton);

            uxEmptyCartButton = new ImageButton
            {
                StyleId = "uxEmptyCartButton",
                IsVisible = false
            };
            uxEmptyCartButton.SetBinding(ImageButton.CommandProperty, new Binding("EmptyCartCommand"));
            uxEmptyCartButton.SetValue(ImageButton.SourceProperty, new ImageResourceExtension { Source = "cartempty.png" }.ProvideValue(null));
            uxEmptyCartButton.SetValue(VisualElement.StyleProperty, FindStaticResource("ShoppingCartEmptyFloatingButton"));
            uxEmptyCartButton.Triggers.Add(new DataTrigger(typeof(ImageButton))
            {
                Binding = new Binding("IsEmptyCart"),
                Value = "False",
                Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = true } }
            });

            var emptyCartBorder = new RadBorder
            {
                Margin = new Thickness(5, 0, 0, 3),
                BackgroundColor = Colors.WhiteSmoke,
                BorderColor = Colors.Gray,
                BorderThickness = new Thickness(3),
                CornerRadius = new Thickness(30),
                HeightRequest = 60,
                HorizontalOptions = LayoutOptions.Start,
                IsVisible = false,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 60
            };
            Grid.SetRow(emptyCartBorder, 2);
            emptyCartBorder.Triggers.Add(new DataTrigger(typeof(RadBorder))
            {
                Binding = new Binding("IsVisible", source: uxEmptyCartButton),
                Value = "True",
                Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = true } }
            });
            emptyCartBorder.Content = uxEmptyCartButton;
            cartGrid.Children.Add(emptyCartBorder);

            mainGrid.Children.Add(cartGrid);

            Content = mainGrid;
        }

        /// <summary>
        /// Looks in the page's resources first, then the application's, and returns null if neither
        /// has the key; the style and color lookups made while building the page rely on this
        /// order.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            return null;
        }
    }
}
