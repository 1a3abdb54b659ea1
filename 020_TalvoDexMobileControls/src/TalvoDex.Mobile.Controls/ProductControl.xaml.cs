using FFImageLoading;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Services;
using Telerik.Maui.Controls.Compatibility;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using Telerik.Maui.Controls.Compatibility.Primitives;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ProductControl : ContentView
{
    #region Binding Properties

    #region Bind Property BackgroundColorHex

    /// <summary>
    /// The Hex Backgroun Color Id property.
    /// </summary>
    public static readonly BindableProperty BackgroundColorHexProperty = BindableProperty.Create(
        propertyName: nameof(BackgroundColorHex),
        returnType: typeof(string),
        declaringType: typeof(ProductControl),
        defaultValue: "#F7F8F6",
        defaultBindingMode: BindingMode.TwoWay);

    /// <summary>
    /// This property has no change callback, and nothing in this file reacts to it. Its default is
    /// #F7F8F6.
    /// </summary>
    public string BackgroundColorHex
    {
        get => (string)GetValue(BackgroundColorHexProperty);
        set => SetValue(BackgroundColorHexProperty, value);
    }

    #endregion

    #region Bind Property Card

    /// <summary>
    /// The Card bindable property.
    /// </summary>
    public static readonly BindableProperty CardProperty = BindableProperty.Create(
        propertyName: nameof(Card),
        returnType: typeof(ProductStoreCardDTO),
        declaringType: typeof(ProductControl),
        defaultValue: null,
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: CardChanged);

    /// <summary>
    /// This event is raised when the Card property value changes.
    /// </summary>
    public static void CardChanged(BindableObject b, object o, object n)
    {
        //We want to access the control entity directly given that it implements the bindable properties
        if (b is not ProductControl control)
            return;

        // Check if the FFImageLoading collectionView is null because sometimes the render is not ready yet
        if (control.GiftIconMobile == null)
        {
            // The card load waits until ProductCardControl reports a non-null GiftIconMobile.
            // Until then the image target is missing.
            control.ProductCardControl.PropertyChanged += (s, e) =>
            {
                // Reads control.Card when the event fires rather than capturing n, so the latest
                // card is the one loaded.
                if (e.PropertyName == nameof(CardProductControl.GiftIconMobile) && control.GiftIconMobile != null)
                    control.LoadCardData(control.Card);
            };
        }
        else
            control.LoadCardData(control.Card);

    }


    /// <summary>
    /// Gets or sets the Card value.
    /// </summary>
    public ProductStoreCardDTO Card
    {
        get => (ProductStoreCardDTO)GetValue(CardProperty);
        set => SetValue(CardProperty, value);
    }

    #endregion

    #region Bind Property ShowTopNavigatorItem

    /// <summary>
    /// The show top navigator item bindable property.
    /// </summary>
    public static readonly BindableProperty ShowTopNavigatorItemProperty = BindableProperty.Create(
        propertyName: nameof(ShowTopNavigatorItem),
        returnType: typeof(bool),
        declaringType: typeof(ProductControl),
        defaultValue: true,
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: ShowTopNavigatorItemChanged);

    /// <summary>
    /// This event is raised when the ShowTopNavigatorItem property value changes.
    /// </summary>
    public static void ShowTopNavigatorItemChanged(BindableObject b, object o, object n)
    {
        //We want to access the control entity directly given that it implements the bindable properties
        if (b is not ProductControl control)
            return;

        // Any value that is not a bool, such as null, is ignored and leaves visibility unchanged.
        if (n is not bool newValue)
            return;

        // The callback runs only when the value changes. Until a value other than the default true
        // is set, the item keeps its visibility from markup.
        control.TopNavigatorItem.IsVisible = newValue;
    }

    /// <summary>
    /// Gets or sets the ShowTopNavigatorItem value.
    /// </summary>
    public bool ShowTopNavigatorItem
    {
        // TwoWay by default, so the control can push changes back to a bound source.
        get => (bool)GetValue(ShowTopNavigatorItemProperty);
        set => SetValue(ShowTopNavigatorItemProperty, value);
    }

    #endregion

    #region Bind Property ShowBottomNavigatorItem

    /// <summary>
    /// The show bottom navigator item property.
    /// </summary>
    public static readonly BindableProperty ShowBottomNavigatorItemProperty = BindableProperty.Create(
        propertyName: nameof(ShowBottomNavigatorItem),
        returnType: typeof(bool),
        declaringType: typeof(ProductControl),
        defaultValue: true,
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: ShowBottomNavigatorItemChanged);

    /// <summary>
    /// This event is raised when the ShowBottomNavigatorItem property value changes.
    /// </summary>
    public static void ShowBottomNavigatorItemChanged(BindableObject b, object o, object n)
    {
        //We want to access the control entity directly given that it implements the bindable properties
        if (b is not ProductControl control)
            return;

        // Any value that is not a bool is ignored and leaves visibility unchanged.
        if (n is not bool newValue)
            return;

        // The callback runs only on a change away from the default true. Until then the item keeps
        // its visibility from markup.
        control.BottomNavigatorItem.IsVisible = newValue;
    }


    /// <summary>
    /// Gets or sets the ShowBottomNavigatorItem value.
    /// </summary>
    public bool ShowBottomNavigatorItem
    {
        get => (bool)GetValue(ShowBottomNavigatorItemProperty);
        set => SetValue(ShowBottomNavigatorItemProperty, value);
    }

    #endregion

    #region Bind Property ShowAditionalInformationPopup

    /// <summary>
    /// The show aditional information popup bindable property.
    /// </summary>
    public static readonly BindableProperty ShowAditionalInformationPopupProperty = BindableProperty.Create(
        propertyName: nameof(ShowAditionalInformationPopup),
        returnType: typeof(bool),
        declaringType: typeof(ProductControl),
        defaultValue: false,
        defaultBindingMode: BindingMode.TwoWay);

    /// <summary>
    /// Gets or sets the ShowAditionalInformationPopup value.
    /// </summary>
    public bool ShowAditionalInformationPopup
    {
        // This property has no change callback, and nothing in this file reads it.
        get => (bool)GetValue(ShowAditionalInformationPopupProperty);
        set => SetValue(ShowAditionalInformationPopupProperty, value);
    }

    #endregion

    #region Bind Property Sold Out Item

    /// <summary>
    /// The Sold Out Item bindable property.
    /// </summary>
    public static readonly BindableProperty ShowSoldOutItemProperty = BindableProperty.Create(
        propertyName: nameof(ShowSoldOutItem),
        returnType: typeof(bool),
        declaringType: typeof(ProductControl),
        defaultValue: false,
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: ShowSoldOutItemChanged);

    /// <summary>
    /// This event is raised when the Sold Out Item property value changes.
    /// </summary>
    public static void ShowSoldOutItemChanged(BindableObject b, object o, object n)
    {
        //We want to access the control entity directly given that it implements the bindable properties
        if (b is not ProductControl control)
            return;

        if (n is not bool newValue)
            return;

        // The two labels stay mutually exclusive. A sold-out item hides the additional details
        // link.
        control.SeeAditionalProductDetailsLabel.IsVisible = !newValue;
        control.SoldOutLabel.IsVisible = newValue;

    }

    /// <summary>
    /// Gets or sets the ShowSoldOutItem value.
    /// </summary>
    public bool ShowSoldOutItem
    {
        get => (bool)GetValue(ShowSoldOutItemProperty);
        set => SetValue(ShowSoldOutItemProperty, value);
    }

    #endregion

    #region Bind Property ShowPurchaseButtons

    /// <summary>
    /// The Show Purchase buttons bindable property.
    /// </summary>
    public static readonly BindableProperty ShowPurchaseButtonsProperty = BindableProperty.Create(
        propertyName: nameof(ShowPurchaseButtons),
        returnType: typeof(bool),
        declaringType: typeof(ProductControl),
        defaultValue: false,
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: ShowPurchaseButtonsChanged);

    /// <summary>
    /// This event is raised when the Show Purchase Buttons property value changes.
    /// </summary>
    public static void ShowPurchaseButtonsChanged(BindableObject b, object o, object n)
    {
        //We want to access the control entity directly given that it implements the bindable properties
        if (b is not ProductControl control)
            return;

        if (n is not bool newValue)
            return;

        // The default is false and the callback does not fire for the default. The grid keeps its
        // markup visibility until a value is set.
        control.PurchaseButtonsGrid.IsVisible = newValue;

    }

    /// <summary>
    /// Gets or sets the ShowPurchaseButtons value.
    /// </summary>
    public bool ShowPurchaseButtons
    {
        get => (bool)GetValue(ShowPurchaseButtonsProperty);
        set => SetValue(ShowPurchaseButtonsProperty, value);
    }

    #endregion

    #region Bind Property AddButtonCommand

    /// <summary>
    /// The Add Button Command bindable property.
    /// </summary>
    public static readonly BindableProperty AddButtonCommandProperty = BindableProperty.Create(
        propertyName: nameof(AddButtonCommand),
        returnType: typeof(Command),
        declaringType: typeof(ProductControl),
        defaultValue: null,
        defaultBindingMode: BindingMode.TwoWay);

    /// <summary>
    /// Gets or sets the AddButtonCommand value.
    /// </summary>
    public Command AddButtonCommand
    {
        // The property type is Command, not ICommand, so other ICommand implementations fail the
        // bindable property's type check.
        get => (Command)GetValue(AddButtonCommandProperty);
        set => SetValue(AddButtonCommandProperty, value);
    }

    #endregion

    #region Bind Property SubtractButtonCommand

    /// <summary>
    /// The Subtract Button Command bindable property.
    /// </summary>
    public static readonly BindableProperty SubtractButtonCommandProperty = BindableProperty.Create(
        propertyName: nameof(SubtractButtonCommand),
        returnType: typeof(Command),
        declaringType: typeof(ProductControl),
        defaultValue: null,
        defaultBindingMode: BindingMode.TwoWay);

    /// <summary>
    /// Gets or sets the SubtractButtonCommand value.
    /// </summary>
    public Command SubtractButtonCommand
    {
        // Same type rule as AddButtonCommand, so only Command instances bind.
        get => (Command)GetValue(SubtractButtonCommandProperty);
        set => SetValue(SubtractButtonCommandProperty, value);
    }

    #endregion

    #endregion

    #region Public Variables

    /// <summary>
    /// Evaluated on every read, so each access calls LoadCardProductControl again.
    /// </summary>
    public CardProductControl ProductCardControl => LoadCardProductControl();

    #endregion
}
