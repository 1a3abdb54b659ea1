using TalvoDex.Mobile.Service;
using TalvoDex.Mobile.Service.Interface;
using TalvoDex.Mobile.Shared.Mvvm;
using TalvoDex.Mobile.Shared.Mvvm.Models;

namespace TalvoDex.Mobile.Shared.Views;

public partial class PaymentMethodsView : Evmeria.Mobile.Core.ContentPage
{
}
