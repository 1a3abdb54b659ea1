using Microsoft.Maui.Controls;
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Shared.Views;

/// <summary>
/// Gap (missing from the first commit): the properties behind the bindable properties that
/// <c>TalvoDex.Mobile.Shared/Views/CheckoutView.xaml.cs</c> declares. Each holds the checkout information
/// (<see cref="CheckoutInformationUI"/>, the type those bindable properties are declared with); when the checkout
/// information changes, the others follow it.
/// </summary>
public partial class CheckoutView
{
    public CheckoutInformationUI CheckoutInformation { get => (CheckoutInformationUI)GetValue(CheckoutInformationProperty); set => SetValue(CheckoutInformationProperty, value); }
    public CheckoutInformationUI SavingsShoppingClubAmount { get => (CheckoutInformationUI)GetValue(SavingsShoppingClubAmountProperty); set => SetValue(SavingsShoppingClubAmountProperty, value); }
    public CheckoutInformationUI ShowTotalDiscount { get => (CheckoutInformationUI)GetValue(ShowTotalDiscountProperty); set => SetValue(ShowTotalDiscountProperty, value); }
    public CheckoutInformationUI TotalDiscount { get => (CheckoutInformationUI)GetValue(TotalDiscountProperty); set => SetValue(TotalDiscountProperty, value); }
    public CheckoutInformationUI Notes { get => (CheckoutInformationUI)GetValue(NotesProperty); set => SetValue(NotesProperty, value); }
    public CheckoutInformationUI DeliveryMessage { get => (CheckoutInformationUI)GetValue(DeliveryMessageProperty); set => SetValue(DeliveryMessageProperty, value); }

    private static void OnCheckoutInformationChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is not CheckoutView view || newValue is not CheckoutInformationUI checkoutInformation) return;
        view.SavingsShoppingClubAmount = checkoutInformation;
        view.ShowTotalDiscount = checkoutInformation;
        view.TotalDiscount = checkoutInformation;
        view.Notes = checkoutInformation;
        view.DeliveryMessage = checkoutInformation;
    }
}
