using System;
using Microsoft.Maui.Controls;
using Telerik.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

/// <summary>
/// Gap (missing from the first commit): what MarkingView's code (<c>TalvoDex/TalvoDex.Mobile.Shared/Views/MarkingView.xaml.cs</c>,
/// whose InitializeComponent builds the view) calls and does not hold: the constructor, its named elements, the busy
/// content's loader, the repeat switch's handler, and one marking's item (the elements of <c>MarkingView.xaml</c> that
/// the view model reads: marking type, position, predefined or written message within the settings' length, the
/// quantity, and the image button).
/// </summary>
public partial class MarkingView
{
    private MarkingView uxMarkingView;
    private Image SplashIcon;
    private TalvoDex.Mobile.Controls.MarkingSpecsControl uxMarkingSpecsControl;
    private CollectionView uxMarkingCollection;

    public MarkingView()
    {
        InitializeComponent();
    }

    private MarkingViewModel ViewModel => GetViewModel<MarkingViewModel>();

    private object LoadBusyContentTemplate() => new ContentPresenter();

    /// <summary>Repeating the marking leaves one marking for all the products.</summary>
    private void MarkingSwitch_Toggled(object sender, ToggledEventArgs e)
    {
        if (e.Value)
            ViewModel.MarkingRepeatProduct();
    }

    private object LoadMarkingItemTemplate()
    {
        var markingType = ComboBox("uxMarkingType", "MarkingTypes", "Mark", "Tipo de marcación");
        markingType.SetBinding(RadComboBox.SelectedItemProperty, new Binding(nameof(MarkingPurchaseDTO.MarkingType), BindingMode.TwoWay));
        markingType.SelectionChanged += (s, e) => ViewModel.GetPositionsByMarkingType(markingType.SelectedItem as MarkingTypeDTO);

        var position = ComboBox("uxMarkingPosition", "MarkingPositions", "Position", "Posición del mensaje");
        position.SetBinding(RadComboBox.SelectedItemProperty, new Binding(nameof(MarkingPurchaseDTO.MarkingPosition), BindingMode.TwoWay));

        var predefinedMessage = ComboBox("uxMarkingMessage", "MarkingMessages", ".", "Mensajes predeterminados");
        predefinedMessage.SelectionChanged += (s, e) => ViewModel.Message = predefinedMessage.SelectedItem as string;

        var message = new Editor { StyleId = "uxMarkingMessageEditor", Placeholder = "Escribe tu mensaje" };
        message.SetBinding(InputView.TextProperty, new Binding("BindingContext.Message", BindingMode.TwoWay, source: this));
        message.SetBinding(InputView.MaxLengthProperty, new Binding("BindingContext.MarkingMessageMaxLength", source: this));

        var quantity = new Label();
        quantity.SetBinding(Label.TextProperty, new Binding(nameof(MarkingPurchaseDTO.Quantity), stringFormat: "Cantidad de productos a marcar: {0}"));

        var image = new RadButton { Text = "Cargar imagen" };
        image.SetBinding(Button.CommandProperty, new Binding("BindingContext.SelectImageCommand", source: this));
        image.SetBinding(Button.CommandParameterProperty, new Binding("."));

        return new VerticalStackLayout { markingType, position, predefinedMessage, message, quantity, image };
    }

    private RadComboBox ComboBox(string name, string itemsPath, string displayMemberPath, string placeholder)
    {
        var comboBox = new RadComboBox { StyleId = name, DisplayMemberPath = displayMemberPath, Placeholder = placeholder };
        comboBox.SetBinding(RadComboBox.ItemsSourceProperty, new Binding("BindingContext." + itemsPath, source: this));
        return comboBox;
    }
}
