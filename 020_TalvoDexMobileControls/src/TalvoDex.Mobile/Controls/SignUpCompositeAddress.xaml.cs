/*
 * Opens an address modal seeded with the view model's current address, then hands the returned
 * address back to the view model while a loader stays shown.
 */
using Evmeria.Mobile.Core.Exceptions;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Entity.Models;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpCompositeAddressControl : ContentView
{
    public async Task<AddressModel> GetAddress()
    {
        using var _ = ShowLoader();
        var vm = BindingContext as SignUpCompositeAddressControlViewModel;

        var model = await _notifier.ShowModal<AddressModel, AddressViewModel>(vm.Address);

        // manage loader of previous dialog (it was hidden by the modal)
        ShowLoader();

        if (model is not null)
        {
            // A null house number, or one containing b in either case such as "12B", goes to
            // OnAddressMayBeIncompatible; any other goes to OnAddressChanged.
            if (model.HouseNumber is not null && !model.HouseNumber.ToLower().Contains('b'))
                vm.OnAddressChanged(model);
            else
                vm.OnAddressMayBeIncompatible(model);
            return model;
        }
        else
            return null;
    }
}
