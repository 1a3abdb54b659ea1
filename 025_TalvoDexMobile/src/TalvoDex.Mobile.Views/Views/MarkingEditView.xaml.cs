/*
 * Builds the marking-edit page in code. It holds pickers for type, position and predefined
 * message, a length-limited message editor, an image picker and a read-only quantity input, all
 * inside a busy indicator bound to IsBusy. Triggers on the selected type's InternalCode, passed
 * through converters, show or hide the message and image parts.
 */
using Evmeria.Mobile.Core;
using Evmeria.Mobile.Core.Enums;
using Evmeria.Mobile.Core.Extensions;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Mapper;
using TalvoDex.Mobile.Shared.ViewModels;
using Telerik.Maui.Controls;
using Telerik.Maui.Controls.BusyIndicator;

namespace TalvoDex.Mobile.Shared.Views;

public partial class MarkingEditView : Evmeria.Mobile.Core.ContentPage
{
	public MarkingEditView()
	{ 
        InitializeComponent();
	}

    private void InitializeComponent()
    {
        var inverseBooleanConverter = new Evmeria.Mobile.Core.Converters.InverseBooleanConverter();
        var markingTypeImageConverter = new TalvoDex.Mobile.Converters.MarkingTypeImageConverter();
        var markingTypeLegendConverter = new TalvoDex.Mobile.Converters.MarkingTypeLegendConverter();
        var imageFromBase64Converter = new TalvoDex.Mobile.Converters.ImageFromBase64Converter();

        uxMarkingEditView = this;
        Resources = new ResourceDictionary
        {
            { "InverseBooleanConverter", inverseBooleanConverter },
            { "MarkingTypeImageConverter", markingTypeImageConverter },
            { "MarkingTypeLegendConverter", markingTypeLegendConverter },
            { "ImageFromBase64Converter", imageFromBase64Converter }
        };
        SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
        AutoBindViewModel = true;

        // Busy overlay
        SplashIcon = new Image
        {
            Aspect = Aspect.AspectFit,
            HeightRequest = 140,
            Source = ImageSource.FromFile("primaryapplogo.png"),
            WidthRequest = 140
        };
        var busyContent = new StackLayout
        {
            Children =
            {
                SplashIcon,
                new Label
                {
                    FontSize = 16,
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Text = "Estamos procesando tu información...",
                    TextColor = Colors.White
                }
            }
        };

        var busyIndicator = new RadBusyIndicator
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand
        };
        busyIndicator.SetValue(RadBusyIndicator.AnimationContentColorProperty, Colors.LightGray);
        busyIndicator.SetValue(RadBusyIndicator.AnimationContentHeightRequestProperty, 100d);
        busyIndicator.SetValue(RadBusyIndicator.AnimationContentWidthRequestProperty, 100d);
        busyIndicator.SetValue(RadBusyIndicator.AnimationTypeProperty, AnimationType.Animation6);
        busyIndicator.SetBinding(RadBusyIndicator.IsBusyProperty, new Binding("IsBusy"));
        busyIndicator.SetValue(RadBusyIndicator.BusyContentProperty, busyContent);
        busyIndicator.SetValue(RadBusyIndicator.BusyContentTemplateProperty, new ControlTemplate(LoadBusyContentTemplate));

        // Header and specs
        var modalViewBarTitle = new Evmeria.Mobile.Core.Controls.ModalViewBarTitle();

        uxMarkingSpecsControl = new TalvoDex.Mobile.Controls.MarkingSpecsControl
        {
            Margin = new Thickness(0, 10, 0, 0)
        };
        uxMarkingSpecsControl.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasMarkingSpecs"));

        // Marking type
        uxMarkingType = new RadComboBox
        {
            Style = (Style)FindResource("RadComboBoxBase")
        };
        uxMarkingType.SetValue(RadComboBox.DisplayMemberPathProperty, "Mark");
        uxMarkingType.SetBinding(RadComboBox.ItemsSourceProperty, new Binding("MarkingTypes"));
        uxMarkingType.SetValue(RadComboBox.PlaceholderProperty, "Tipo de marcación");
        uxMarkingType.SetBinding(RadComboBox.SelectedItemProperty, new Binding("MarkingType", BindingMode.TwoWay));
        uxMarkingType.Triggers.Add(CreateDataTrigger(typeof(RadComboBox), new Binding("IsBusy"), "True", VisualElement.IsEnabledProperty, false));
        uxMarkingType.Triggers.Add(CreateDataTrigger(typeof(RadComboBox), new Binding("IsProcessing"), "True", VisualElement.IsEnabledProperty, false));

        // Marking position
        var markingPosition = new RadComboBox
        {
            IsVisible = true,
            Style = (Style)FindResource("RadComboBoxBase")
        };
        markingPosition.SetValue(RadComboBox.DisplayMemberPathProperty, "Position");
        markingPosition.SetBinding(RadComboBox.ItemsSourceProperty, new Binding("MarkingPositions"));
        markingPosition.SetValue(RadComboBox.PlaceholderProperty, "Posición del mensaje");
        markingPosition.SetBinding(RadComboBox.SelectedItemProperty, new Binding("MarkingPosition", BindingMode.TwoWay));
        markingPosition.Triggers.Add(CreateDataTrigger(typeof(RadComboBox), new Binding("IsBusy"), "True", VisualElement.IsEnabledProperty, false));
        markingPosition.Triggers.Add(CreateDataTrigger(typeof(RadComboBox), new Binding("IsProcessing"), "True", VisualElement.IsEnabledProperty, false));

        // Predefined messages
        uxMarkingMessage = new RadComboBox
        {
            IsVisible = false,
            Style = (Style)FindResource("RadComboBoxBase")
        };
        uxMarkingMessage.SetValue(RadComboBox.DisplayMemberPathProperty, ".");
        uxMarkingMessage.SetBinding(RadComboBox.ItemsSourceProperty, new Binding("MarkingMessages"));
        uxMarkingMessage.SetValue(RadComboBox.PlaceholderProperty, "Mensajes predeterminados");
        uxMarkingMessage.SelectionChanged += uxMarkingMessage_SelectionChanged;
        uxMarkingMessage.Triggers.Add(CreateDataTrigger(typeof(RadComboBox), new Binding("IsBusy"), "True", VisualElement.IsEnabledProperty, false));
        uxMarkingMessage.Triggers.Add(CreateDataTrigger(typeof(RadComboBox), new Binding("IsProcessing"), "True", VisualElement.IsEnabledProperty, false));
        uxMarkingMessage.Triggers.Add(CreateDataTrigger(typeof(RadComboBox),
            new Binding("SelectedItem.InternalCode", converter: markingTypeLegendConverter, source: uxMarkingType),
            "True", VisualElement.IsVisibleProperty, true));
        uxMarkingMessage.Triggers.Add(CreateDataTrigger(typeof(RadComboBox),
            new Binding("SelectedItem.InternalCode", converter: markingTypeLegendConverter, source: uxMarkingType),
            "False", RadComboBox.SelectedItemProperty, ""));

        // Free message
        var maxLengthSpan = new Span { FontAutoScalingEnabled = false };
        maxLengthSpan.SetBinding(Span.TextProperty, new Binding("BindingContext.MarkingMessageMaxLength", source: this));
        var maxLengthLabel = new Label
        {
            FormattedText = new FormattedString
            {
                Spans =
                {
                    new Span { FontAutoScalingEnabled = false, Text = "Escribe tu mensaje que no supere los " },
                    maxLengthSpan,
                    new Span { FontAutoScalingEnabled = false, Text = " caracteres." }
                }
            }
        };

        var messageEditor = new Editor
        {
            Style = (Style)FindResource("MarkingMessage")
        };
        uxMarkingMessageLabel = messageEditor;
        messageEditor.SetBinding(InputView.MaxLengthProperty, new Binding("BindingContext.MarkingMessageMaxLength", source: this));
        messageEditor.SetBinding(Editor.TextProperty, new Binding("Message", BindingMode.TwoWay));
        messageEditor.TextChanged += Editor_TextChanged;
        messageEditor.Triggers.Add(CreateDataTrigger(typeof(Editor),
            new Binding("SelectedItem.InternalCode", converter: markingTypeLegendConverter, source: uxMarkingType),
            "False", Editor.TextProperty, ""));

        var messageBorder = new RadBorder
        {
            Style = (Style)FindResource("MarkingMessageRadBorder"),
            Content = messageEditor
        };

        var remainingLengthSpan = new Span { FontAutoScalingEnabled = false };
        remainingLengthSpan.SetBinding(Span.TextProperty, new Binding("BindingContext.RemainingMarkingMessageLength", source: this));
        var remainingLengthLabel = new Label
        {
            FormattedText = new FormattedString
            {
                Spans =
                {
                    new Span { FontAutoScalingEnabled = false, Text = "Caracteres restantes " },
                    remainingLengthSpan
                }
            }
        };

        var messageLayout = new StackLayout
        {
            Children =
            {
                maxLengthLabel,
                messageBorder,
                remainingLengthLabel
            }
        };
        messageLayout.Triggers.Add(CreateDataTrigger(typeof(StackLayout),
            new Binding("SelectedItem.InternalCode", converter: markingTypeLegendConverter, source: uxMarkingType),
            "False", VisualElement.IsVisibleProperty, false));

        // Image
        var markingImage = new Image
        {
            Aspect = Aspect.AspectFit,
            HeightRequest = 250,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            WidthRequest = 250
        };
        markingImage.SetBinding(Image.SourceProperty, new Binding("ImageContent", converter: imageFromBase64Converter));
        markingImage.Triggers.Add(CreateDataTrigger(typeof(Image), new Binding("ImageName") { TargetNullValue = "" }, "", VisualElement.IsVisibleProperty, false));
        markingImage.Triggers.Add(CreateDataTrigger(typeof(Image), new Binding("HiddeImage"), "True", VisualElement.IsVisibleProperty, false));

        var selectImageButton = new RadButton
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            IsVisible = false,
            Style = (Style)FindResource("MainRadButton"),
            Text = "Cargar imagen",
            VerticalOptions = LayoutOptions.StartAndExpand
        };
        selectImageButton.SetBinding(Button.CommandProperty, new Binding("SelectImageCommand"));
        selectImageButton.Triggers.Add(CreateDataTrigger(typeof(RadButton),
            new Binding("SelectedItem.InternalCode", converter: markingTypeImageConverter, source: uxMarkingType),
            "True", VisualElement.IsVisibleProperty, true));

        // Quantity
        var quantityGrid = new Grid
        {
            Padding = new Thickness(10, 5, 0, 5),
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star)
            }
        };
        quantityGrid.Triggers.Add(CreateDataTrigger(typeof(Grid), new Binding("IsRepeat"), "True", VisualElement.IsVisibleProperty, false));

        var quantityLabel = new Label
        {
            Text = "Cantidad de productos a marcar:",
            VerticalOptions = LayoutOptions.Center
        };
        Grid.SetColumn(quantityLabel, 0);
        quantityGrid.Children.Add(quantityLabel);

        uxMarkingQuantityNumericInput = new TalvoDex.Mobile.Controls.ProductNumericInput
        {
            Style = (Style)FindResource("NumericInput"),
            VerticalOptions = LayoutOptions.End
        };
        Grid.SetColumn(uxMarkingQuantityNumericInput, 1);
        uxMarkingQuantityNumericInput.SetValue(RadNumericInput.IsReadOnlyProperty, true);
        uxMarkingQuantityNumericInput.SetBinding(RadNumericInput.MaximumProperty, new Binding("QuantityProducts"));
        uxMarkingQuantityNumericInput.SetBinding(RadNumericInput.ValueProperty, new Binding("Quantity", BindingMode.TwoWay));
        quantityGrid.Children.Add(uxMarkingQuantityNumericInput);

        var markingLayout = new StackLayout
        {
            Children =
            {
                uxMarkingType,
                markingPosition,
                uxMarkingMessage,
                messageLayout,
                markingImage,
                selectImageButton,
                quantityGrid
            }
        };

        var markingBorder = new Border
        {
            Style = (Style)FindResource("MarkingBorder"),
            Content = markingLayout
        };

        var scrollView = new ScrollView
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = { markingBorder }
            }
        };

        // Save
        var saveButton = new RadButton
        {
            Style = (Style)FindResource("AccountButton"),
            Text = "Guardar",
            VerticalOptions = LayoutOptions.End
        };
        saveButton.SetBinding(Button.CommandProperty, new Binding("SaveInformationCommand"));

        var bodyLayout = new StackLayout
        {
            Children =
            {
                modalViewBarTitle,
                uxMarkingSpecsControl,
                scrollView,
                saveButton
            }
        };
        busyIndicator.SetValue(RadBusyIndicator.ContentProperty, bodyLayout);

        Content = new StackLayout
        {
            Children = { busyIndicator }
        };
    }

    private void uxMarkingMessage_SelectionChanged(object? sender, ComboBoxSelectionChangedEventArgs e)
    {
        if (e.AddedItems.Count > 0 && 
            e.AddedItems[0] is string markingMessage &&
            string.IsNullOrWhiteSpace(markingMessage) == false)
        {
            // A chosen predefined message is split by SplitMessage at the view model's maximum
            // length, then joined with newlines into the editor.
            uxMarkingMessageLabel.Text = string.Join(Environment.NewLine, markingMessage.SplitMessage(GetViewModel<MarkingEditViewModel>().MarkingMessageMaxLength));
        }
    }

    private void Editor_TextChanged(object? sender, TextChangedEventArgs e)
    {
        // Longer text is cut back to the limit: with a limit of 40, typing 45 characters keeps the
        // first 40.
        if (e.NewTextValue.Length > GetViewModel<MarkingEditViewModel>().MarkingMessageMaxLength)
            uxMarkingMessageLabel.Text = e.NewTextValue[..GetViewModel<MarkingEditViewModel>().MarkingMessageMaxLength];
    }

    private object? FindResource(string key)
    {
        // Page resources take precedence over application resources; a key found in neither
        // returns null.
        if (Resources.TryGetValue(key, out var value))
            return value;

        if (Microsoft.Maui.Controls.Application.Current?.Resources.TryGetValue(key, out value) == true)
            return value;

        return null;
    }

    private static DataTrigger CreateDataTrigger(Type targetType, BindingBase binding, object value, BindableProperty property, object setterValue)
    {
        var trigger = new DataTrigger(targetType)
        {
            Binding = binding,
            Value = value
        };
        trigger.Setters.Add(new Setter { Property = property, Value = setterValue });
        return trigger;
    }
}
