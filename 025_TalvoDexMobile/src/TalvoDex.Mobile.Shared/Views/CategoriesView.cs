/*
 * Builds the categories page in code as a four-row grid. A search bar sits on top, and a banner
 * strip or busy indicator sits below it. A 100-unit department list runs beside a two-column
 * category grid, with a customer-information control at the bottom. A hidden news viewer is added
 * without a row.
 */
using Evmeria.Mobile.Core.Controls;
using Evmeria.Mobile.Core.Converters;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Controls;
using TalvoDex.Mobile.Converters;
using TalvoDex.Mobile.Services;
using iOSPage = Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page;

namespace TalvoDex.Mobile.Shared.Views
{
    [global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("Views/CategoriesView.xaml")]
    [global::Microsoft.Maui.Controls.Xaml.XamlCompilationAttribute(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
    public partial class CategoriesView : Evmeria.Mobile.Core.ContentPage
    {
        /// <summary>
        /// FindResource checks page resources before application resources and returns null if
        /// neither has the key. Page Resources is replaced first with only the four converters, so
        /// styles such as "DepartmentGrid" must come from the application.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        [global::System.Diagnostics.CodeAnalysis.MemberNotNullAttribute(nameof(uxSearchProductsControl))]
        [global::System.Diagnostics.CodeAnalysis.MemberNotNullAttribute(nameof(UxDepartmentCollectionView))]
        [global::System.Diagnostics.CodeAnalysis.MemberNotNullAttribute(nameof(UxCategoryCollectionView))]
        [global::System.Diagnostics.CodeAnalysis.MemberNotNullAttribute(nameof(uxUpdateCustomerInformationControl))]
        [global::System.Diagnostics.CodeAnalysis.MemberNotNullAttribute(nameof(UxNewsViewer))]
        private void InitializeComponent()
        {
            object FindResource(string key)
            {
                if (Resources != null && Resources.TryGetValue(key, out var value))
                    return value;
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                    return value;
                return null;
            }

            var stringLengthBooleanConverter = new StringLengthBooleanConverter();
            Resources = new ResourceDictionary
            {
                { "BoolToSelectedColorConverter", new BoolToSelectedColorConverter() },
                { "BoolToSeparatorColorConverter", new BoolToSeparatorColorConverter() },
                { "GridHeightConverter", new GridHeightConverter() },
                { "StringLengthBooleanConverter", stringLengthBooleanConverter }
            };

            SetValue(iOSPage.UseSafeAreaProperty, true);
            AutoBindViewModel = true;
            IconImageSource = ImageSource.FromFile("store.png");
            NavigationPage.SetHasNavigationBar(this, false);

            var layoutGrid = new Grid
            {
                RowSpacing = 0,
                Style = (Style)FindResource("DepartmentGrid")
            };
            layoutGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
            layoutGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
            layoutGrid.RowDefinitions.Add(new RowDefinition(GridLength.Star));
            layoutGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
            layoutGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(100)));
            layoutGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));

            uxSearchProductsControl = new SearchProductsControl { StyleId = "uxSearchProductsControl" };
            Grid.SetRow(uxSearchProductsControl, 0);
            Grid.SetColumnSpan(uxSearchProductsControl, 2);
            layoutGrid.Children.Add(uxSearchProductsControl);

            var busyIndicator = new Telerik.Maui.Controls.RadBusyIndicator
            {
                Margin = new Thickness(5),
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(busyIndicator, 1);
            Grid.SetColumnSpan(busyIndicator, 2);
            busyIndicator.SetBinding(Telerik.Maui.Controls.RadBusyIndicator.AnimationContentColorProperty, "PrimaryColor");
            busyIndicator.SetBinding(Telerik.Maui.Controls.RadBusyIndicator.IsBusyProperty, "IsProcessingBanners");
            busyIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsProcessingBanners");
            layoutGrid.Children.Add(busyIndicator);

            var bannersControl = new BannersControl
            {
                HeightRequest = 200,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(bannersControl, 1);
            Grid.SetColumnSpan(bannersControl, 2);
            bannersControl.SetDynamicResource(VisualElement.BackgroundColorProperty, "PrimaryBackgroundColor");
            bannersControl.SetBinding(VisualElement.IsVisibleProperty, "BannerVisible");
            var hideBannerTrigger = new DataTrigger(typeof(BannersControl))
            {
                Binding = new Binding("PlatformOption.DisplayBanner"),
                Value = "False"
            };
            hideBannerTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
            bannersControl.Triggers.Add(hideBannerTrigger);
            layoutGrid.Children.Add(bannersControl);

            UxDepartmentCollectionView = new CollectionView
            {
                StyleId = "UxDepartmentCollectionView",
                SelectionMode = SelectionMode.Single,
                Style = (Style)FindResource("DepartmentsCollectionView"),
                VerticalScrollBarVisibility = ScrollBarVisibility.Always,
                ItemsLayout = new GridItemsLayout(ItemsLayoutOrientation.Vertical)
                {
                    HorizontalItemSpacing = 0,
                    Span = 1,
                    VerticalItemSpacing = 0
                },
                ItemTemplate = new DataTemplate(new DepartmentItemTemplate { root = this }.LoadDataTemplate)
            };
            Grid.SetRow(UxDepartmentCollectionView, 2);
            Grid.SetColumn(UxDepartmentCollectionView, 0);
            UxDepartmentCollectionView.SetBinding(ItemsView.ItemsSourceProperty, "Categories");
            layoutGrid.Children.Add(UxDepartmentCollectionView);

            var stackLayoutCategory = new StackLayout();
            Grid.SetRow(stackLayoutCategory, 2);
            Grid.SetColumn(stackLayoutCategory, 1);

            var labelCategoryName = new Label
            {
                BackgroundColor = new Color(0.9764706f, 0.9764706f, 0.9764706f, 1f),
                FontAttributes = FontAttributes.Bold,
                FontSize = 15,
                HeightRequest = 33,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Colors.Gray,
                VerticalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            labelCategoryName.SetBinding(VisualElement.IsVisibleProperty, new Binding(".", source: FeaturesFlagService.ShowDepartmentNameModule));
            labelCategoryName.SetBinding(Label.TextProperty, "CategoryName");

            var allianceTextTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("AllianceText", converter: stringLengthBooleanConverter),
                Value = "True"
            };
            allianceTextTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
            labelCategoryName.Triggers.Add(allianceTextTrigger);

            var allianceImageTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("AllianceImageUrl", converter: stringLengthBooleanConverter),
                Value = "True"
            };
            allianceImageTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
            labelCategoryName.Triggers.Add(allianceImageTrigger);
            stackLayoutCategory.Children.Add(labelCategoryName);

            UxCategoryCollectionView = new CollectionView
            {
                StyleId = "UxCategoryCollectionView",
                Style = (Style)FindResource("CategoryCollectionView"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalScrollBarVisibility = ScrollBarVisibility.Always,
                ItemsLayout = new GridItemsLayout(ItemsLayoutOrientation.Vertical)
                {
                    HorizontalItemSpacing = 8,
                    Span = 2,
                    VerticalItemSpacing = 8
                },
                ItemTemplate = new DataTemplate(new CategoryItemTemplate { root = this }.LoadDataTemplate)
            };
            UxCategoryCollectionView.SetBinding(ItemsView.ItemsSourceProperty, "Items");
            stackLayoutCategory.Children.Add(UxCategoryCollectionView);
            layoutGrid.Children.Add(stackLayoutCategory);

            var busyIndicatorControl = new BusyIndicatorControl();
            Grid.SetRow(busyIndicatorControl, 2);
            Grid.SetColumn(busyIndicatorControl, 1);
            layoutGrid.Children.Add(busyIndicatorControl);

            uxUpdateCustomerInformationControl = new UpdateCustomerInformationControl { StyleId = "uxUpdateCustomerInformationControl" };
            Grid.SetRow(uxUpdateCustomerInformationControl, 3);
            Grid.SetColumnSpan(uxUpdateCustomerInformationControl, 2);
            layoutGrid.Children.Add(uxUpdateCustomerInformationControl);

            UxNewsViewer = new NewsViewerControl
            {
                StyleId = "UxNewsViewer",
                AlwaysShowsUp = true,
                IsVisible = false,
                NotificationKey = BannerStyleEnum.Categories
            };
            layoutGrid.Children.Add(UxNewsViewer);

            Content = layoutGrid;
        }
    }
}
