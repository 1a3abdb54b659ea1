/*
 * Builds the tips page in code: a modal rating popup, a search bar that passes its text to the
 * view model's SearchTip, and a pull-to-refresh tip list whose empty view shows loading text while
 * busy or not yet displayed.
 */
using Evmeria.Mobile.Core;
using TalvoDex.Mobile.Shared.ViewModels;
using Telerik.Maui.Controls;
using Application = Microsoft.Maui.Controls.Application;

namespace TalvoDex.Mobile.Shared.Views;

public partial class MyTipsView : Evmeria.Mobile.Core.ContentPage
{
    #region fields

    private RadPopup RatingPopup;
    private SearchBar uxSearchTipBar;
    private CollectionView UxTipsColletionView;
    private Label UxLoadingTipsLabel;

    #endregion fields

    #region initialization

    private void InitializeComponent()
    {
        Resources = new ResourceDictionary
        {
            { "StringLengthBooleanConverter", new Evmeria.Mobile.Core.Converters.StringLengthBooleanConverter() },
            { "InverseBooleanConverter", new Evmeria.Mobile.Core.Converters.InverseBooleanConverter() },
        };
        SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
        AutoBindViewModel = true;

        // Rating popup
        var closeButton = new RadButton
        {
            HorizontalOptions = LayoutOptions.End,
        };
        closeButton.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("ThirdColor"));
        closeButton.Clicked += RadButton_Clicked;
        closeButton.SetValue(VisualElement.StyleProperty, GetStaticResource("ClosePopupButton"));
        closeButton.VerticalOptions = LayoutOptions.Start;

        var ratingLabel = new Label
        {
            Margin = new Thickness(0, 0, 0, 10),
            FontAttributes = FontAttributes.Bold,
            FontSize = 20,
            HorizontalTextAlignment = TextAlignment.Center,
        };
        ratingLabel.SetValue(Label.TextProperty, GetStaticResource("RaitingLabelText"));
        ratingLabel.SetValue(Label.TextColorProperty, GetStaticResource("PrimaryColor"));

        var shapeRating = new RadShapeRating
        {
            Margin = new Thickness(0, 0, 0, 10),
            HorizontalOptions = LayoutOptions.Center,
        };
        shapeRating.SetBinding(RadRatingBase.ValueProperty, new Binding("Rating", BindingMode.TwoWay));

        var rateButton = new RadButton();
        rateButton.SetBinding(Button.CommandProperty, new Binding("RateCommand"));
        rateButton.SetValue(VisualElement.StyleProperty, GetStaticResource("MainRadButton"));
        rateButton.Text = "Calificar";
        rateButton.VerticalOptions = LayoutOptions.EndAndExpand;

        var ratingLayout = new StackLayout
        {
            Padding = new Thickness(15),
        };
        ratingLayout.Children.Add(closeButton);
        ratingLayout.Children.Add(ratingLabel);
        ratingLayout.Children.Add(shapeRating);
        ratingLayout.Children.Add(rateButton);

        var ratingBorder = new RadBorder
        {
            Margin = new Thickness(15),
            BackgroundColor = Colors.White,
            CornerRadius = new Thickness(20),
            WidthRequest = 350,
            Content = ratingLayout,
        };

        RatingPopup = new RadPopup
        {
            IsModal = true,
        };
        RatingPopup.SetBinding(RadPopup.IsOpenProperty, new Binding("ShowRatingPopup"));
        RatingPopup.Placement = PlacementMode.Center;
        RatingPopup.Content = ratingBorder;

        // Title bar
        var modalTitle = new Evmeria.Mobile.Core.Controls.ModalViewBarTitle();
        modalTitle.SetBinding(VisualElement.IsVisibleProperty, new Binding("ModalTitleVisible"));

        // Search bar
        uxSearchTipBar = new SearchBar
        {
            StyleId = "uxSearchTipBar",
            Margin = new Thickness(0, 6, 0, 0),
            Placeholder = "Buscar.",
        };
        Grid.SetRow(uxSearchTipBar, 0);
        Grid.SetColumn(uxSearchTipBar, 0);
        uxSearchTipBar.SetValue(VisualElement.StyleProperty, GetStaticResource("SearchBar"));
        uxSearchTipBar.TextChanged += uxSearchTipBar_TextChanged;

        // Empty view
        var emptyImage = new Image
        {
            Aspect = Aspect.AspectFit,
            HeightRequest = 170,
            HorizontalOptions = LayoutOptions.Center,
            Opacity = 0.5,
            Source = ImageSource.FromFile("notification.png"),
            VerticalOptions = LayoutOptions.EndAndExpand,
            WidthRequest = 170,
        };
        Grid.SetRow(emptyImage, 0);

        UxLoadingTipsLabel = new Label
        {
            StyleId = "UxLoadingTipsLabel",
            FontAttributes = FontAttributes.Bold,
            FontSize = 15,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            HorizontalTextAlignment = TextAlignment.Center,
        };
        Grid.SetRow(UxLoadingTipsLabel, 1);
        UxLoadingTipsLabel.SetValue(Label.TextProperty, GetStaticResource("LoadingTipsText"));
        UxLoadingTipsLabel.VerticalOptions = LayoutOptions.StartAndExpand;
        UxLoadingTipsLabel.Triggers.Add(new DataTrigger(typeof(Label))
        {
            Binding = new Binding("ViewDisplayed"),
            Value = "False",
            Setters = { new Setter { Property = Label.TextProperty, Value = "Cargando..." } },
        });
        UxLoadingTipsLabel.Triggers.Add(new DataTrigger(typeof(Label))
        {
            Binding = new Binding("IsBusy"),
            Value = "True",
            Setters = { new Setter { Property = Label.TextProperty, Value = "Cargando..." } },
        });

        var emptyGrid = new Grid
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            RowDefinitions =
            {
                new RowDefinition(GridLength.Star),
                new RowDefinition(GridLength.Star),
            },
        };
        emptyGrid.Children.Add(emptyImage);
        emptyGrid.Children.Add(UxLoadingTipsLabel);

        // Tips list
        UxTipsColletionView = new CollectionView
        {
            StyleId = "UxTipsColletionView",
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
        };
        UxTipsColletionView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("ContentBySupplierCards"));
        UxTipsColletionView.EmptyView = emptyGrid;
        UxTipsColletionView.ItemTemplate = new DataTemplate(CreateTipItemView);

        var refreshView = new RefreshView();
        refreshView.SetBinding(RefreshView.CommandProperty, new Binding("RefreshCommand"));
        refreshView.SetBinding(RefreshView.IsRefreshingProperty, new Binding("IsBusy", BindingMode.OneWay));
        refreshView.Content = UxTipsColletionView;

        // Page content
        var rootLayout = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
        };
        rootLayout.SetValue(RadPopup.PopupProperty, RatingPopup);
        rootLayout.Children.Add(modalTitle);
        rootLayout.Children.Add(uxSearchTipBar);
        rootLayout.Children.Add(refreshView);

        Content = rootLayout;
    }

    private static object GetStaticResource(string key)
    {
        // Looks up app-level resources, so Application.Current must exist before this page is
        // built.
        return Application.Current.Resources[key];
    }

    protected override void OnAppearing()
    {
        this.SetAppearingCommand(nameof(UxTipsColletionView));
        base.OnAppearing();
    }

    #endregion initialization

    #region events

    private void RadButton_Clicked(object sender, EventArgs e)
    {
        ValidateFieldsAndPrepareRating();
    }

    private async void ValidateFieldsAndPrepareRating()
    {
        // RateCommand runs only when ValidateOperation succeeds; otherwise the popup stays open.
        var isValid = ValidateOperation();
        var viewModel = (MyTipsViewModel)BindingContext;
        if (isValid)
        {
            RatingPopup.IsOpen = false;
            viewModel.RateCommand.Execute(null);
        }
    }

    private void uxSearchTipBar_TextChanged(object sender, TextChangedEventArgs e)
    {
        var viewModel = BindingContext as MyTipsViewModel;
        // Ignored when the binding context is null or another type.
        viewModel?.SearchTip(((SearchBar)sender).Text);
    }

    #endregion events

    public MyTipsView()
    {
        InitializeComponent();

        // Runs after InitializeComponent because that is where RatingPopup is created; alpha 64 is
        // about 25% opacity.
        RatingPopup.OutsideBackgroundColor = Color.FromRgba(128, 128, 128, 64); // Fixed transparency value. 

    }
}
