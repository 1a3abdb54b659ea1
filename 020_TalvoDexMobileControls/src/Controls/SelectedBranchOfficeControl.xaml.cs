/*
 * Shows the customer's current delivery address, or the branch office description when there is no
 * address, as a tappable label, and lets the user pick a branch office and address in a popup. The
 * constructor subscribes to static CustomerHelper events so the label refreshes when the address
 * changes, is cleared, or the branch office changes. SetParentAsync anchors the popup and fills
 * the branch office picker. Picking a branch office loads that branch's unlocked addresses for the
 * cached customer into the address picker. OK either confirms and commits a branch office change,
 * or saves only the address.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.IoC;
using Evmeria.Mobile.Core.Enums;
using Evmeria.Mobile.Core.Interfaces;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Helpers;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SelectedBranchOfficeControl : ContentView
{
    /// <summary>
    /// Read when a branch office is picked, to get the customer id for the address request. A
    /// missing customer disables the popup's accept button.
    /// </summary>
    private readonly ICustomerCacheService _customerCacheService;
    /// <summary>
    /// Queried for the unlocked addresses of the selected branch office.
    /// </summary>
    private readonly ICustomerAddressManagerService _customerAddressManagerService;
    
    public SelectedBranchOfficeControl()
    {
        InitializeComponent();

        // Grey backdrop at alpha 64 of 255, about 25% opacity, behind the popup.
        PopupAddress.OutsideBackgroundColor = Color.FromRgba(128, 128, 128, 64);
        // This handler writes the event's address text straight to the label without fetching
        // again.
        CustomerHelper.AddressChanged += CustomerHelper_AddressChanged;
        _customerCacheService = DependencyLocator.GetInstance<ICustomerCacheService>();
        _customerAddressManagerService = DependencyLocator.GetInstance<ICustomerAddressManagerService>();
        
        CustomerHelper.AddressCleared += CustomerHelper_AddressCleared;
        CustomerHelper.BranchOfficeChanged += CustomerHelper_BranchOfficeChanged;
    }
    
    private async void CustomerHelper_BranchOfficeChanged(BranchOfficeChangedArgs branchOfficeChangedArgs)
    {
        await SetCustomerAddressAsync();
    }

    /// <summary>
    /// Call this before the user opens the popup, because it sets the popup anchor and the branch
    /// office list that the click and selection handlers index into.
    /// </summary>
    public async Task SetParentAsync(ContentPage parentPage)
    {
        PopupAddress.PlacementTarget = parentPage;
        UxBranchOfficePicker.ItemsSource = await CustomerHelper.GetBranchOfficesAsync();
        await SetCustomerAddressAsync();
    }

    private void CustomerHelper_AddressChanged(AddressChangedArgs addressChangedArgs)
    {
        SetCustomerAddress(addressChangedArgs.Address.Address);
    }
    
    private async void CustomerHelper_AddressCleared()
    {
        await SetCustomerAddressAsync();
    }
    
    /// <summary>
    /// Falls back to the branch office description when there is no address or its text is empty.
    /// For example, an address whose Address is "" shows the branch description instead.
    /// </summary>
    private async Task SetCustomerAddressAsync()
    {
        var address = await CustomerHelper.GetAddressAsync();
        var displayAddress = string.Empty;
        
        if (address is null || string.IsNullOrEmpty(address.Address))
        {
            displayAddress = await CustomerHelper.GetBranchOfficeDescriptionAsync();
        }
        else
        {
            displayAddress = address.Address;
        }

        SetCustomerAddress(displayAddress);
    }

    /// <summary>
    /// The " &gt;" suffix means the label is never empty after any call here, even for an empty
    /// address.
    /// </summary>
    private void SetCustomerAddress(string address)
    {
        UxSelectedAddressDisplayName.Text = address + " >";
    }

    /// <summary>
    /// The label is empty only before any address has been drawn, so taps are ignored until then.
    /// </summary>
    private async void ClickGestureRecognizer_Clicked(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(UxSelectedAddressDisplayName.Text))
        {
            return;
        }
        
        var branchOffices = await CustomerHelper.GetBranchOfficesAsync();
        var effectivebranchOffice = await CustomerHelper.GetBranchOfficeAsync();
        
        // FindIndex gives -1 when the effective branch is not in the list, which clears the picker
        // selection. Setting SelectedIndex raises SelectedIndexChanged, which reloads the address
        // list.
        var index = branchOffices.FindIndex(x => x.Id.Equals(effectivebranchOffice.Id));
        UxBranchOfficePicker.SelectedIndex = index;
        
        PopupAddress.IsOpen = true;
    }

    /// <summary>
    /// Unfocusing first makes a tap on the icon reopen the picker even when it already has focus.
    /// </summary>
    private void AddressPickerImageTapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        if (UxAddressPicker.IsFocused)
        {
            UxAddressPicker.Unfocus();
        }

        UxAddressPicker.Focus();
    }
    
    private void BranchOfficePickerImageTapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        if (UxBranchOfficePicker.IsFocused)
        {
            UxBranchOfficePicker.Unfocus();
        }

        UxBranchOfficePicker.Focus();
    }

    /// <summary>
    /// Only a change to a different branch office asks for confirmation. When no branch is selected
    /// or it matches the effective one, only the address is saved.
    /// </summary>
    private async void RadButtonOk_Clicked(object sender, EventArgs e)
    {
        var effectiveBranchOffice = await CustomerHelper.GetBranchOfficeAsync();
        var branchOffice = UxBranchOfficePicker.SelectedItem as BranchOffice;
        
        if (branchOffice is not null && effectiveBranchOffice.Id != branchOffice.Id)
        {
            var startupView = AppSettingsHelper.StartupViewSetting;

            // The category startup view omits the cart-clearing warning from the message.
            var message = startupView.Equals(StartupViewEnum.Category) 
                ? "Vas a cambiar de sitio ó dirección y esto recarga la tienda. Deseas continuar?"
                : "Vas a cambiar de sitio ó dirección, esto recarga la tienda y limpia tu carrito. Deseas continuar?";
            
            // The commit and close run only in the accept callback, so cancelling leaves the popup
            // open with its selections.
            await DependencyLocator.GetInstance<IDeviceCommunicatorService>().PopupAlertAsync("Direcciones", message, "Aceptar", "Cancelar",
                AlertType.Warning, async () =>
                {
                    await SetBranchOfficeAndAddressAsync(branchOffice, Variables.SelectedBranchOfficePopup);
                    PopupAddress.IsOpen = false;
                });
        }
        else
        {
            await SetAddressAsync();
            PopupAddress.IsOpen = false;
        }
    }

    /// <summary>
    /// Sets branch office and address together only when an address is selected and its Id differs
    /// from the current address. Otherwise only the branch office is changed.
    /// </summary>
    private async Task SetBranchOfficeAndAddressAsync(BranchOffice branchOffice, string source)
    {
        var effectiveAddress = UxAddressPicker.SelectedItem as CustomerAddressDTO;
        var currentCustomerAddress = await CustomerHelper.GetAddressAsync();

        if (effectiveAddress is not null && (currentCustomerAddress is null || currentCustomerAddress.Id != effectiveAddress.Id))
        {
            var address = new CustomerAddressInformationDTO
            {
                Id = effectiveAddress.Id,
                Address = effectiveAddress.Address,
                CustomerId = effectiveAddress.CustomerId,
                Description = effectiveAddress.Description,
                Email = effectiveAddress.Email,
                IsEditable = effectiveAddress.IsEditable,
                MobileNumber = effectiveAddress.MobileNumber,
                Name = effectiveAddress.Name,
                PhoneNumber = effectiveAddress.PhoneNumber,
                PositiveBalance = effectiveAddress.PositiveBalance,
                ReferenceCode = effectiveAddress.ReferenceCode
            };

            await CustomerHelper.SetBranchOfficeAndAddressAsync(branchOffice, address, source);
        }
        else
        {
            CustomerHelper.SetBranchOffice(branchOffice, source);
        }
    }
    
    /// <summary>
    /// Saves the selected address only when its Id differs from the current one. Otherwise it just
    /// redraws the label.
    /// </summary>
    private async Task SetAddressAsync()
    {
        var effectiveAddress = UxAddressPicker.SelectedItem as CustomerAddressDTO;
        var currentCustomerAddress = await CustomerHelper.GetAddressAsync();

        if (effectiveAddress is not null && (currentCustomerAddress is null || currentCustomerAddress.Id != effectiveAddress.Id))
        {
            var address = new CustomerAddressInformationDTO
            {
                Id = effectiveAddress.Id,
                Address = effectiveAddress.Address,
                CustomerId = effectiveAddress.CustomerId,
                Description = effectiveAddress.Description,
                Email = effectiveAddress.Email,
                IsEditable = effectiveAddress.IsEditable,
                MobileNumber = effectiveAddress.MobileNumber,
                Name = effectiveAddress.Name,
                PhoneNumber = effectiveAddress.PhoneNumber,
                PositiveBalance = effectiveAddress.PositiveBalance,
                ReferenceCode = effectiveAddress.ReferenceCode
            };
            
            await CustomerHelper.SetAddressAsync(address, string.Empty);
        }
        else
        {
            await SetCustomerAddressAsync();
        }
    }

    private void RadButtonClosePopupAddress_Clicked(object sender, EventArgs e)
    {
        PopupAddress.IsOpen = false;
    }

    /// <summary>
    /// Rebuilds the address list for the newly selected branch office and enables accept once
    /// addresses load.
    /// </summary>
    private async void UxBranchOfficePicker_SelectedIndexChanged(object sender, EventArgs e)
    {
        var customer = _customerCacheService.Get();
        if (customer is null || customer.BasicInformation is null)
        {
            uxPopupAddressAcceptButton.IsEnabled = false;
            return;
        }

        // A negative index, such as -1 from a branch not found, keeps the previous address list
        // and button state.
        if (UxBranchOfficePicker.SelectedIndex < 0)
        {
            return;
        }
        
        // Indexes a freshly fetched branch list with the picker index, so both lists must share
        // the same order.
        var branchOffices = (await CustomerHelper.GetBranchOfficesAsync())[UxBranchOfficePicker.SelectedIndex];

        var request = new CustomerAddressManagerRequestDTO
        {
            CustomerId = customer.BasicInformation.Id,
            BranchOfficeIdCollection = new List<Guid>
            {
                branchOffices.Id
            },
            IncludeEcommerceBranchOffices = true,
            IncludePositiveBalance = true,
        };

        var response = await _customerAddressManagerService.GetAllUnlockedAsync(request);
        // Treats a null response, transport errors, a missing payload or an unsuccessful payload
        // as failure.
        if (response?.Data is null || response.Data.HasErrors || response.Data.Payload is null || response.Data.Payload.Successful == false)
        {
            // The server message is shown only when there is one. The address list is always
            // emptied on failure.
            var message = response?.Data?.Payload?.UserMessage;
            if(message.IsNotNullOrEmpty())
            {
                await DependencyLocator.GetInstance<IDeviceCommunicatorService>().PopupAlertAsync("Direcciones", message);
            }

            UxAddressPicker.ItemsSource = null;
            return;
        }
        
        var addresses = response?.Data?.Payload?.EntityCollection;
        UxAddressPicker.ItemsSource = addresses.ToList();
        // Preselects the first address, so OK saves it unless the user chooses another.
        UxAddressPicker.SelectedIndex = 0;
        
        uxPopupAddressAcceptButton.IsEnabled = true;
    }
}
