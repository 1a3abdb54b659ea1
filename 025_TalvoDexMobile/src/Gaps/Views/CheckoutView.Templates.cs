using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

/// <summary>
/// Gap (missing from the first commit): what the checkout page written in code
/// (<c>MainTalvoDex/TalvoDex.Mobile/Shared/Views/CheckoutView.xaml.cs</c>) uses and no piece of the class holds: the
/// constructor, the item templates of its lists (a checkout of the slide view: its title, subtotal, payment method and coupon, which open their views, the delivery slots to choose from, and total; a deleted
/// product: its name) and the handlers of its previous/next buttons, which move through the checkouts of the slide view
/// and have CheckoutViewModel process each one (the last one with its purchase order).
/// </summary>
public partial class CheckoutView
{
    public CheckoutView()
    {
        InitializeComponent();
    }

    private object LoadCheckoutTemplate()
    {
        var title = new Label();
        title.SetBinding(Label.TextProperty, nameof(CheckoutInformationUI.Title));
        var subtotal = new Label();
        subtotal.SetBinding(Label.TextProperty, nameof(CheckoutInformationUI.SubTotalOrder));
        var paymentMethod = new Label { StyleId = "uxCheckoutPaymentMethod" };
        paymentMethod.SetBinding(Label.TextProperty, new Binding(nameof(CheckoutInformationUI.PaymentMethodToShow)) { TargetNullValue = "Medio de pago" });
        paymentMethod.GestureRecognizers.Add(PageCommandTap(nameof(CheckoutViewModel.OpenPaymentMethodViewCommand)));
        var coupon = new Label { StyleId = "uxCheckoutCoupon", Text = "Cupón" };
        coupon.GestureRecognizers.Add(PageCommandTap(nameof(CheckoutViewModel.NavigateToCouponViewCommand)));
        var orderScheduler = new Picker { StyleId = "uxCheckoutOrderScheduler", Title = AppResources.Checkout_OrderScheduler_Label, ItemDisplayBinding = new Binding(nameof(OrderSchedulerDTO.Name)) };
        orderScheduler.SetBinding(Picker.ItemsSourceProperty, nameof(CheckoutInformationUI.OrderSchedulers));
        orderScheduler.SetBinding(Picker.SelectedItemProperty, nameof(CheckoutInformationUI.SelectedOrderScheduler));
        orderScheduler.SetBinding(VisualElement.IsVisibleProperty, nameof(CheckoutInformationUI.AllowDispatchScheduler));
        var total = new Label();
        total.SetBinding(Label.TextProperty, new Binding(nameof(CheckoutInformationUI.TotalOrder), stringFormat: "Total {0}"));
        return new VerticalStackLayout { title, subtotal, paymentMethod, coupon, orderScheduler, total };
    }

    /// <summary>A tap that runs the page's command with the checkout of the item.</summary>
    private TapGestureRecognizer PageCommandTap(string commandName)
    {
        var tap = new TapGestureRecognizer();
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext." + commandName, source: this));
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        return tap;
    }

    private object LoadDeletedProductTemplate()
    {
        var name = new Label();
        name.SetBinding(Label.TextProperty, "Product.Name");
        return name;
    }

    private void uxCheckoutPreviousButton_Clicked(object? sender, EventArgs e)
    {
        if (uxCheckoutSlideView.CurrentIndex > 0)
            uxCheckoutSlideView.CurrentIndex--;
    }

    private async void uxCheckoutNextButton_Clicked(object? sender, EventArgs e)
    {
        if (BindingContext is not CheckoutViewModel viewModel || viewModel.Checkouts.Count == 0) return;
        int index = uxCheckoutSlideView.CurrentIndex;
        bool isLast = index >= viewModel.Checkouts.Count - 1;
        if (await viewModel.ProcessCheckoutAsync(viewModel.Checkouts[index], isLast) && !isLast)
            uxCheckoutSlideView.CurrentIndex = index + 1;
    }
}
