using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MarkingView : Evmeria.Mobile.Core.ContentPage
    {
    }
}
