/*
 * Builds the sales advisor page in code: a list grouped by customer address, bound to
 * SalesAdvisor, showing an image and label when empty.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

public partial class SalesAdvisorView : Evmeria.Mobile.Core.ContentPage
{
    public SalesAdvisorView()
    {
        InitializeComponent();
        this.Title = AppResources.SalesAdvisor;
    }

    /// <summary>
    /// Both empty-state triggers watch the list's ItemsSource.Count, so they follow the bound
    /// collection.
    /// </summary>
    private void InitializeComponent()
    {
        Resources = new ResourceDictionary
        {
            { "ItemSpacing", new Thickness(0, 0, 0, 10) },
            { "TitleLabelColor", Colors.Black },
            { "LineColor", Colors.Gray },
            { "InverseBooleanConverter", new Evmeria.Mobile.Core.Converters.InverseBooleanConverter() }
        };
        AutoBindViewModel = true;

        uxSalesAdvisorlist = new Telerik.Maui.Controls.RadCollectionView
        {
            Margin = new Thickness(0, 0, 0, 0),
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand
        };
        uxRatingControl = new TalvoDex.Mobile.Controls.RatingControl();

        var grid = new Grid
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Star }
            }
        };

        var busyIndicator = new Evmeria.Mobile.Core.Controls.BusyIndicatorControl
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center
        };
        Grid.SetRow(busyIndicator, 0);
        grid.Children.Add(busyIndicator);

        var emptyImage = new Image
        {
            Aspect = Aspect.AspectFit,
            HeightRequest = 300d,
            HorizontalOptions = LayoutOptions.Center,
            IsVisible = false,
            Opacity = 0.5,
            VerticalOptions = LayoutOptions.EndAndExpand,
            WidthRequest = 300d
        };
        Grid.SetRow(emptyImage, 1);
        Microsoft.Maui.Controls.Xaml.IMarkupExtension emptyImageSource = new ImageResourceExtension { Source = "sales-advisor.png" };
        emptyImage.SetValue(Image.SourceProperty, emptyImageSource.ProvideValue(null));
        var emptyImageTrigger = new DataTrigger(typeof(Image))
        {
            Binding = new Binding("ItemsSource.Count", source: uxSalesAdvisorlist),
            Value = "0"
        };
        emptyImageTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
        emptyImage.Triggers.Add(emptyImageTrigger);
        grid.Children.Add(emptyImage);

        var notFoundLabel = new Label
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            HorizontalTextAlignment = TextAlignment.Center,
            IsVisible = false,
            Text = AppResources.SalesAdvisor_NotFound,
            VerticalOptions = LayoutOptions.Center
        };
        Grid.SetRow(notFoundLabel, 2);
        notFoundLabel.SetBinding(Label.TextColorProperty, new Binding("PrimaryColor"));
        var searchingTrigger = new DataTrigger(typeof(Label))
        {
            Binding = new Binding("IsBusy"),
            Value = "True"
        };
        searchingTrigger.Setters.Add(new Setter { Property = Label.TextProperty, Value = "Buscando..." });
        notFoundLabel.Triggers.Add(searchingTrigger);
        var notFoundTrigger = new DataTrigger(typeof(Label))
        {
            Binding = new Binding("ItemsSource.Count", source: uxSalesAdvisorlist),
            Value = "0"
        };
        notFoundTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
        notFoundLabel.Triggers.Add(notFoundTrigger);
        grid.Children.Add(notFoundLabel);

        Grid.SetRow(uxSalesAdvisorlist, 3);
        uxSalesAdvisorlist.SetBinding(Telerik.Maui.Controls.RadCollectionView.ItemsSourceProperty, new Binding("SalesAdvisor"));
        uxSalesAdvisorlist.GroupDescriptors.Add(new Telerik.Maui.Controls.Data.PropertyGroupDescriptor { PropertyName = "CustomerAddressReferenceCode" });
        uxSalesAdvisorlist.GroupHeaderTemplate = new DataTemplate(new GroupHeaderTemplateLoader { root = this }.LoadDataTemplate);
        uxSalesAdvisorlist.ItemTemplate = new DataTemplate(new ItemTemplateLoader { root = this }.LoadDataTemplate);
        grid.Children.Add(uxSalesAdvisorlist);

        var content = new StackLayout
        {
            Padding = new Thickness(5d),
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand
        };
        content.Children.Add(grid);
        content.Children.Add(uxRatingControl);
        Content = content;
    }
}
