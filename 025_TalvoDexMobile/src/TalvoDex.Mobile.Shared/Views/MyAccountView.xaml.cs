/*
 * Code-behind for an account page that passes its control events to the view model. Taps on the
 * picker images open the address and branch office pickers, the switch toggles call view model
 * methods, and a picker selection hands the chosen item to the view model.
 */
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

public partial class MyAccountView : Evmeria.Mobile.Core.ContentPage
{
	private MyAccountViewModel ViewModel => GetViewModel<MyAccountViewModel>();

    public MyAccountView()
	{
		InitializeComponent();
	}

	private void AddressPickerImageTapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        // A picker that already has focus is unfocused first, so each tap runs Focus from an
        // unfocused state.
        if (UxAddressPicker.IsFocused)
            UxAddressPicker.Unfocus();

        UxAddressPicker.Focus();
    }

    private void BranchOfficePickerImageTapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        if (UxBranchOfficePicker.IsFocused)
            UxBranchOfficePicker.Unfocus();

        UxBranchOfficePicker.Focus();
    }

    /// <summary>
    /// The toggled value in the event args is not passed on, because the view model method takes no
    /// argument.
    /// </summary>
    private async void ReceivePromotionalCommunicationsCustomer_Toggled(object sender, ToggledEventArgs e)
        => await ViewModel.ReceivePromotionalCommunicationsCustomer();

    private async void AcceptTermsCustomer_Toggled(object sender, ToggledEventArgs e)
        => await ViewModel.AcceptTermsCustomer();

    private async void UxBranchOfficePicker_SelectedIndexChanged(object sender, EventArgs e)
    {
        var picker = (Picker)sender;

        // A null selection, or an item of any other type, leaves the view model unchanged.
        if (picker?.SelectedItem is Evmeria.Core.Api.BranchOffice branchOffice)
            await GetViewModel<MyAccountViewModel>().SetSelectedBranchOfficeAsync(branchOffice);
    }

    private async void UxAddressPicker_SelectedIndexChanged(object sender, EventArgs e)
    {
        var picker = (Picker)sender;

        if (picker?.SelectedItem is TalvoDex.Core.DTO.CustomerAddressDTO customerAddress)
            await GetViewModel<MyAccountViewModel>().SetSelectedAddressAsync(customerAddress);
    }
}
