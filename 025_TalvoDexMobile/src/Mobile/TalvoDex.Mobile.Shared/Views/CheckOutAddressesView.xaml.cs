using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Shared.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CheckOutAddressesView : Evmeria.Mobile.Core.ContentPage {
	public CheckOutAddressesView() {
        InitializeComponent();
    }
    
}
