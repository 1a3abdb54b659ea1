using CommunityToolkit.Maui.Views;
using TalvoDex.Mobile.Controls;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

public partial class ShoppingCartView : Evmeria.Mobile.Core.ContentPage
{
    private ShoppingCartViewModel ViewModel => GetViewModel<ShoppingCartViewModel>();

    public ShoppingCartView()
    {
        InitializeComponent();
        ViewModel.ProductNumericInputTapped += ViewModel_ProductNumericInputTapped;
    }

    private async void ViewModel_ProductNumericInputTapped(object sender, EventArgs e)
    {
        object popupResult = await this.ShowPopupAsync(new ProductNumericInputPopupControl());
                                
        if(popupResult is bool accept)
        {
            if (accept)
            {
                await ViewModel.QuantityEntryAcceptButtonAsync();                
            }
            else
            {
                ViewModel.QuantityEntryCancelButton();
            }
        }                
    }
}
