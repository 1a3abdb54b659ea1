/*
 * Builds the marking page in code: a busy indicator bound to IsBusy wraps a four-row grid of
 * specs, a repeat switch hidden when QuantityProducts is "1", the marking list and a save button.
 */
#nullable disable
using Evmeria.Mobile.Core.Controls;
using Evmeria.Mobile.Core.Converters;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;
using TalvoDex.Mobile.Controls;
using TalvoDex.Mobile.Converters;
using Telerik.Maui.Controls;
using Telerik.Maui.Controls.BusyIndicator;

namespace TalvoDex.Mobile.Shared.Views;

public partial class MarkingView : Evmeria.Mobile.Core.ContentPage
{
    private void InitializeComponent()
    {
        INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
        NameScope.SetNameScope(this, nameScope);

        var splashIcon = new Image
        {
            Aspect = Aspect.AspectFit,
            HeightRequest = 140,
            Source = ImageSource.FromFile("primaryapplogo.png"),
            WidthRequest = 140
        };

        var processingLabel = new Label
        {
            FontSize = 16,
            HorizontalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Center,
            Text = "Estamos procesando tu información...",
            TextColor = Colors.White
        };

        var markingSpecsControl = new MarkingSpecsControl
        {
            Margin = new Thickness(0, 10, 0, 0)
        };
        Grid.SetRow(markingSpecsControl, 0);
        markingSpecsControl.SetBinding(IsVisibleProperty, new Binding("HasMarkingSpecs"));

        var markingCollection = new CollectionView
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            ItemTemplate = new DataTemplate(LoadMarkingItemTemplate)
        };
        Grid.SetRow(markingCollection, 2);
        markingCollection.SetBinding(ItemsView.ItemsSourceProperty, new Binding("MarkingItems"));

        nameScope.RegisterName("uxMarkingView", this);
        if (StyleId == null)
        {
            StyleId = "uxMarkingView";
        }
        nameScope.RegisterName("SplashIcon", splashIcon);
        if (splashIcon.StyleId == null)
        {
            splashIcon.StyleId = "SplashIcon";
        }
        nameScope.RegisterName("uxMarkingSpecsControl", markingSpecsControl);
        if (markingSpecsControl.StyleId == null)
        {
            markingSpecsControl.StyleId = "uxMarkingSpecsControl";
        }
        nameScope.RegisterName("uxMarkingCollection", markingCollection);
        if (markingCollection.StyleId == null)
        {
            markingCollection.StyleId = "uxMarkingCollection";
        }

        uxMarkingView = this;
        SplashIcon = splashIcon;
        uxMarkingSpecsControl = markingSpecsControl;
        uxMarkingCollection = markingCollection;

        Resources = new ResourceDictionary
        {
            { "InverseBooleanConverter", new InverseBooleanConverter() },
            { "MarkingTypeImageConverter", new MarkingTypeImageConverter() },
            { "MarkingTypeLegendConverter", new MarkingTypeLegendConverter() },
            { "ImageFromBase64Converter", new ImageFromBase64Converter() }
        };
        SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
        AutoBindViewModel = true;

        var busyIndicator = new RadBusyIndicator
        {
            AnimationContentColor = Colors.LightGray,
            AnimationContentHeightRequest = 100,
            AnimationContentWidthRequest = 100,
            AnimationType = AnimationType.Animation6,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            BusyContent = new StackLayout
            {
                Children = { splashIcon, processingLabel }
            },
            BusyContentTemplate = new ControlTemplate(LoadBusyContentTemplate)
        };
        busyIndicator.SetBinding(RadBusyIndicator.IsBusyProperty, new Binding("IsBusy"));

        var repeatGrid = new Grid
        {
            Padding = new Thickness(10, 0, 0, 0),
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition { Width = GridLength.Star }
            }
        };
        Grid.SetRow(repeatGrid, 1);
        repeatGrid.Triggers.Add(new DataTrigger(typeof(Grid))
        {
            Binding = new Binding("QuantityProducts"),
            Value = "1",
            Setters = { new Setter { Property = IsVisibleProperty, Value = false } }
        });

        var repeatLabel = new Label
        {
            VerticalOptions = LayoutOptions.Center
        };
        Grid.SetColumn(repeatLabel, 0);
        repeatLabel.SetBinding(Label.TextProperty, new Binding("QuantityProducts", stringFormat: "Repetir la marcación para los ({0}) productos"));
        repeatGrid.Children.Add(repeatLabel);

        var markingSwitch = new Switch
        {
            Style = GetResourceStyle("MarkingSwitch")
        };
        Grid.SetColumn(markingSwitch, 1);
        markingSwitch.SetBinding(Switch.IsToggledProperty, new Binding("IsRepeat"));
        markingSwitch.Toggled += MarkingSwitch_Toggled;
        repeatGrid.Children.Add(markingSwitch);

        var markingBorder = new Border
        {
            Style = GetResourceStyle("MarkingBorder"),
            Content = markingCollection
        };
        Grid.SetRow(markingBorder, 2);

        var saveButton = new RadButton
        {
            Margin = new Thickness(10),
            Style = GetResourceStyle("MainRadButton"),
            Text = "Guardar",
            VerticalOptions = LayoutOptions.End
        };
        Grid.SetRow(saveButton, 3);
        saveButton.SetBinding(Button.CommandProperty, new Binding("SaveInformationCommand"));

        var contentGrid = new Grid
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Star },
                new RowDefinition { Height = GridLength.Auto }
            }
        };
        contentGrid.Children.Add(markingSpecsControl);
        contentGrid.Children.Add(repeatGrid);
        contentGrid.Children.Add(markingBorder);
        contentGrid.Children.Add(saveButton);

        busyIndicator.Content = new StackLayout
        {
            Children = { new ModalViewBarTitle(), contentGrid }
        };

        Content = new StackLayout
        {
            Children = { busyIndicator }
        };
    }

    private static Style GetResourceStyle(string key)
    {
        object value = null;
        // Yields null when there is no current application, the key is absent, or its value is not
        // a Style.
        Application.Current?.Resources.TryGetValue(key, out value);
        return value as Style;
    }
}
