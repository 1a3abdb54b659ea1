using EvmeriaAlerts = TalvoDex.Mobile.Shared.Utilities.EvmeriaAlerts;
using TalvoDex.Mobile.Entity;
using CommunityToolkit.Mvvm.Input;
using TalvoDex.Core.ViewCommand;
using TalvoDex.Core.OnlinePayment.Interfaces;
using TalvoDex.Core.Shared;
using CarouselView = TalvoDex.Mobile.Controls.Carousel.CarouselView;
using CarouselViewItemSelectedEventArgs = TalvoDex.Mobile.Controls.Carousel.CarouselViewItemSelectedEventArgs;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.ViewModels;
using TalvoDex.Mobile.Services.Interfaces;
using TalvoDex.Core.Services.Interfaces;
using TalvoDex.Mobile.Extensions;
using TalvoDex.Mobile.Helpers;
using System.Reflection.Metadata.Ecma335;
using TalvoDex.Mobile.Resources;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Styles;
using TalvoDex.Mobile.Helpers.System;
using TalvoDex.Mobile.Mapper;
using TalvoDex.Mobile.Models;
using Evmeria.Mobile.Core;
using Evmeria.Mobile.Services.Interfaces;
using Evmeria.Mobile.Shared.Mobile.Services;
using CommunityToolkit.Maui.Views;
using TalvoDex.Mobile.Controls.MessageBox.OrigemMessage;
using TalvoDex.Mobile.Shared.ViewModels;
using TalvoDex.Mobile.Converters;
using Newtonsoft.Json;
using Telerik.Windows.Documents.Fixed.Model.Editing.Lists;
using Element = Microsoft.Maui.Controls.Element;
using Button = Microsoft.Maui.Controls.Button;
using ReorderingAction = Telerik.Maui.Controls.DataGrid.ReorderingAction;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Controls.Xaml;
using AppoloCore.Extensions;
using TalvoDex.Mobile.Models.Message;
using ShimmerView = TalvoDex.Mobile.Controls.ShimmerView;

namespace TalvoDex.Mobile.Shared.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CheckoutView : Evmeria.Mobile.Core.ContentPage
{
	#region Bindings

    public static readonly BindableProperty CheckoutInformationProperty = BindableProperty.Create(nameof(CheckoutInformation),
                                                                                                            typeof(CheckoutInformationUI),
                                                                                                            typeof(CheckoutView), null, propertyChanged: OnCheckoutInformationChanged);

    public static readonly BindableProperty SavingsShoppingClubAmountProperty = BindableProperty.Create(nameof(SavingsShoppingClubAmount),
																											typeof(CheckoutInformationUI),
																											typeof(CheckoutView), new CheckoutInformationUI() { SavingsShoppingClubAmount = "0,00", SavingsShoppingClubAmountHasValue = true});

    public static readonly BindableProperty ShowTotalDiscountProperty = BindableProperty.Create(nameof(ShowTotalDiscount),
                                                                                                            typeof(CheckoutInformationUI),
                                                                                                            typeof(CheckoutView), new CheckoutInformationUI() { ShowTotalDiscount = false });

    public static readonly BindableProperty TotalDiscountProperty = BindableProperty.Create(nameof(TotalDiscount),
                                                                                                            typeof(CheckoutInformationUI),
                                                                                                            typeof(CheckoutView), new CheckoutInformationUI() { TotalDiscount = "0" });

    public static readonly BindableProperty NotesProperty = BindableProperty.Create(nameof(Notes),
                                                                                    typeof(CheckoutInformationUI),
                                                                                    typeof(CheckoutView), new CheckoutInformationUI() { Notes = string.Empty });

    public static readonly BindableProperty DeliveryMessageProperty = BindableProperty.Create(nameof(DeliveryMessage),
                                                                                            typeof(CheckoutInformationUI),
                                                                                            typeof(CheckoutView), new CheckoutInformationUI() { DeliveryMessage = string.Empty });

	#endregion
}
