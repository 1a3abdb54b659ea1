using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Shapes;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Controls.Classes;
using TalvoDex.Mobile.Controls.Interfaces;
using TalvoDex.Mobile.Entity;
using Evmeria.Core.Extensions;

namespace TalvoDex.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignUpCompositeAddressControl : ContentView
    {
    }
}
