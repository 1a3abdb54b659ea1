
namespace TalvoDex.Mobile.Shared.Views;

public partial class PaymentMethodsView : Evmeria.Mobile.Core.ContentPage
{
}
