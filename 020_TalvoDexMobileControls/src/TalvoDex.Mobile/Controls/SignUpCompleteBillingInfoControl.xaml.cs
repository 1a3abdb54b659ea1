using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using Evmeria.Core.Extensions;
using Evmeria.Core.IoC;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpCompleteBillingInfoControl : ContentView
{
}
