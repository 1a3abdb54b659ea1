/*
 * Page code-behind that builds its XAML-defined layout on construction and answers every
 * back-button press with true.
 */
using Evmeria.Mobile.Core;
using ContentPage = Evmeria.Mobile.Core.ContentPage;

namespace TalvoDex.Mobile.Shared.Views;

public partial class UpdateCustomerInformationView : ContentPage
{
    public UpdateCustomerInformationView()
    {
        InitializeComponent();
    }
    
    protected override bool OnBackButtonPressed() => true;
}
