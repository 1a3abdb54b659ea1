using Evmeria.Mobile.Core;

namespace TalvoDex.Mobile.Shared.Views;

public partial class UpdateCustomerInformationView : ContentPage
{
    public UpdateCustomerInformationView()
    {
        InitializeComponent();
    }
    
    protected override bool OnBackButtonPressed() => true;
}
