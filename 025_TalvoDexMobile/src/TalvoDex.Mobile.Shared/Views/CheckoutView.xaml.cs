/*
 * Declares the bindable properties through which the checkout page receives its data from
 * bindings. Each property is registered on CheckoutView and typed as CheckoutInformationUI. Only
 * CheckoutInformation reports changes, through OnCheckoutInformationChanged; the others just store
 * what a binding sets. The other five default to a CheckoutInformationUI with one field preset,
 * created once when the static fields initialize.
 */
using TalvoDex.Mobile.Entity;
using CommunityToolkit.Mvvm.Input;
using TalvoDex.Core.Shared;
using TalvoDex.Mobile.Services;
using System.Reflection.Metadata.Ecma335;
using TalvoDex.Mobile.Resources;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Mapper;
using Evmeria.Mobile.Core;
using CommunityToolkit.Maui.Views;
using TalvoDex.Mobile.Shared.ViewModels;
using TalvoDex.Mobile.Converters;
using Newtonsoft.Json;
using Element = Microsoft.Maui.Controls.Element;
using Button = Microsoft.Maui.Controls.Button;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Shared.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CheckoutView : Evmeria.Mobile.Core.ContentPage
{
	#region Bindings

    /// <summary>
    /// Defaults to null, so OnCheckoutInformationChanged runs only when a binding or caller assigns
    /// a value that differs from the current one; assigning the same object again raises no
    /// callback.
    /// </summary>
    public static readonly BindableProperty CheckoutInformationProperty = BindableProperty.Create(nameof(CheckoutInformation),
                                                                                                            typeof(CheckoutInformationUI),
                                                                                                            typeof(CheckoutView), null, propertyChanged: OnCheckoutInformationChanged);

    /// <summary>
    /// The default is a single CheckoutInformationUI with SavingsShoppingClubAmount "0,00" and its
    /// show flag on, so every page that never sets this property reads that same object.
    /// </summary>
    public static readonly BindableProperty SavingsShoppingClubAmountProperty = BindableProperty.Create(nameof(SavingsShoppingClubAmount),
																											typeof(CheckoutInformationUI),
																											typeof(CheckoutView), new CheckoutInformationUI() { SavingsShoppingClubAmount = "0,00", ShowSavingsShoppingClubAmount = true});

    /// <summary>
    /// The default hides the total discount, because ShowTotalDiscount is false on the preset
    /// instance.
    /// </summary>
    public static readonly BindableProperty ShowTotalDiscountProperty = BindableProperty.Create(nameof(ShowTotalDiscount),
                                                                                                            typeof(CheckoutInformationUI),
                                                                                                            typeof(CheckoutView), new CheckoutInformationUI() { ShowTotalDiscount = false });

    /// <summary>
    /// The preset TotalDiscount is "0", without the two decimals used by the savings default above.
    /// </summary>
    public static readonly BindableProperty TotalDiscountProperty = BindableProperty.Create(nameof(TotalDiscount),
                                                                                                            typeof(CheckoutInformationUI),
                                                                                                            typeof(CheckoutView), new CheckoutInformationUI() { TotalDiscount = "0" });

    /// <summary>
    /// Defaults to an instance whose Notes is an empty string rather than null.
    /// </summary>
    public static readonly BindableProperty NotesProperty = BindableProperty.Create(nameof(Notes),
                                                                                    typeof(CheckoutInformationUI),
                                                                                    typeof(CheckoutView), new CheckoutInformationUI() { Notes = string.Empty });

    /// <summary>
    /// As with Notes, the preset DeliveryMessage is an empty string.
    /// </summary>
    public static readonly BindableProperty DeliveryMessageProperty = BindableProperty.Create(nameof(DeliveryMessage),
                                                                                            typeof(CheckoutInformationUI),
                                                                                            typeof(CheckoutView), new CheckoutInformationUI() { DeliveryMessage = string.Empty });

	#endregion
}
