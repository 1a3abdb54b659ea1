using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;

namespace TalvoDex.Mobile.Shared.Views;

/// <summary>
/// Gap (missing from the first commit): the name scopes that the XAML compiler's generated template class
/// <see cref="PaymentMethodItemTemplate"/> of PaymentMethodsView held (the page's and its templates');
/// <c>PaymentMethodsView.ItemTemplate.cs</c> looks up the payment-methods list in them. Whoever creates the template gives them.
/// </summary>
public partial class PaymentMethodsView
{
    /// <summary>
    /// The payment methods are shown with the generated item template (the fullest: it binds PaymentMethod's members and selects the
    /// method on tap); the XAML's shorter template binds CardType and ProviderName, which PaymentMethod does not have.
    /// </summary>
    private void UseGeneratedPaymentMethodTemplate()
        => BindableLayout.SetItemTemplate(uxCheckoutPaymentMethodsPaymentMethodsList, new DataTemplate(new PaymentMethodItemTemplate { _scope0 = NameScope.GetNameScope(this) }.LoadDataTemplate));

    private sealed partial class PaymentMethodItemTemplate
    {
        /// <summary>
        /// Only _scope0 is set where the template is created, and it gets the page's own name
        /// scope. The other scopes stay null unless whoever creates the template sets them.
        /// </summary>
        internal INameScope _scope0;
        internal INameScope _scope28;
        internal INameScope _scope122;
        internal INameScope _scope146;
        internal INameScope _scope148;
        internal INameScope _scope163;
    }
}
