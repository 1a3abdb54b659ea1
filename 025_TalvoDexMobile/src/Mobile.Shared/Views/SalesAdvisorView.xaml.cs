using Evmeria.Mobile.Core;
using ContentPage = Evmeria.Mobile.Core.ContentPage;
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SalesAdvisorView : ContentPage
    {
    }
}
