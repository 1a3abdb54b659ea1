using TalvoDex.Mobile.Services;

namespace TalvoDex.Mobile.Shared.Views;


/// <summary>
/// Shows locations of the client.
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MyAddressesView : Evmeria.Mobile.Core.ContentPage
{
    /// <summary>
    /// Page constructor.
    /// </summary>
    public MyAddressesView()
	{
        InitializeComponent();
	}
}
