/*
 * Address picker shown before checkout. Each time the view appears it loads the customer's
 * addresses, keeps those of the current branch office, marks the customer's current address and
 * lists it first. Tapping an address makes it the only selected item. Continuing copies it into an
 * address-information object that is passed to the checkout modal. The customer is read from the
 * cache once, in the constructor, and its id drives every address query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using Evmeria.Mobile.Core.Interfaces;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;

namespace TalvoDex.Mobile.Shared.ViewModels;

internal class CheckOutAddressesViewModel : MobileViewModelBase
{
    private readonly ICustomerCacheService _customerCacheService;
    private readonly ICustomerAddressService _customerAddressService;
    private CustomerAddressDTO _selectedAddress;

    public ICommand SetSelectedAddressCommand { get; }
    public ICommand NavigateToCheckoutCommand { get; }

    public CustomerActiveInformationDTO Customer { get; set; }

    public CheckOutAddressesViewModel(
        ICustomerAddressService customerAddressService,
        ICustomerCacheService customerCacheService)
    {
        Title = AppResources.Checkout_SelectAddress_Title;

        _customerCacheService = customerCacheService;
        _customerAddressService = customerAddressService;

        // Read only here, so a change to the cached customer after construction is not seen by
        // later loads.
        Customer = _customerCacheService.Get();

        SetSelectedAddressCommand = new Command<CustomerAddressDTO>(SetSelectedAddress);
        NavigateToCheckoutCommand = new Command(async () => await NavigateToCheckoutAsync());
    }

    public override async Task OnViewAppearingAsync()
    {
        await base.OnViewAppearingAsync();
        await LoadAddressByCustomer();
    }

    /// <summary>
    /// Clears IsSelected on every listed address before marking the new one, so at most one stays
    /// selected. A null argument returns early and keeps the previous selection; this is what
    /// happens when LoadAddressByCustomer finds no current address.
    /// </summary>
    private void SetSelectedAddress(CustomerAddressDTO address)
    {
        if (address == null) return;
        foreach (CustomerAddressDTO item in AddressByCustomer)
        {
            item.IsSelected = false;
        }
        address.IsSelected = true;
        _selectedAddress = address;
    }

    private async Task NavigateToCheckoutAsync()
    {
        await ExcecuteFuncAsync(
            async () =>
            {
                // Without a selection the user gets a validation alert and stays on this page.
                if (_selectedAddress == null)
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_SelectAddressValidationMessage);
                    return;
                }

                // Copies the selected fields into the type the checkout view receives as the
                // Address parameter; fields not listed here are not carried over.
                var address = new CustomerAddressInformationDTO
                {
                    Address = _selectedAddress.Address,
                    Id = _selectedAddress.Id,
                    Neighborhood = _selectedAddress.Neighborhood,
                    City = _selectedAddress.City,
                    HasCredit = _selectedAddress.HasCredit,
                    CustomerGroup = _selectedAddress.CustomerGroup,
                    Email = _selectedAddress.Email,
                    MobileNumber = _selectedAddress.MobileNumber,
                    PhoneNumber = _selectedAddress.PhoneNumber,
                    ReferenceCode = _selectedAddress.ReferenceCode,
                    CustomerId = _selectedAddress.CustomerId,
                    LocationIdentifier = _selectedAddress.LocationIdentifier
                };  

                await _navigationService.NavigateToModalAsync(
                    ViewNames.CheckoutView,
                    new NavigationParameters { { Variables.Address, address } });
            },
            ExceptionHandlerHelper.HandleConnectionException);
    }

    private Task LoadAddressByCustomer()
    {
        return ExcecuteFuncAsync(
            async () =>
            {
                var branchOffice = await CustomerHelper.GetBranchOfficeAsync();
                var response = await _customerAddressService.GetAddressesByCustomerIdAsync(Customer.BasicInformation.Id);

                if (!response.Data.HasErrors)
                {

                    // Only addresses of the branch office returned by CustomerHelper are offered.
                    // On a response with errors, the earlier list stays as it was.
                    var addresses = response.Data.Payload.Where(x => x.BranchOfficeId.Equals(branchOffice.Id));

                    CustomerAddressInformationDTO currentAddress = await CustomerHelper.GetAddressAsync();
                    var selectedItem = addresses.FirstOrDefault(x => x.Id.Equals(currentAddress.Id));

                    var itemsCollection = new List<CustomerAddressDTO>();

                    if (selectedItem != null)
                    {
                        selectedItem.IsSelected = true;
                        var stack = new List<CustomerAddressDTO>();
                        // OrderByDescending on the bool puts the selected address first and keeps
                        // the others in server order, because LINQ ordering is stable: A, B, C
                        // with B current becomes B, A, C.
                        stack.AddRange(addresses.OrderByDescending(x => x.IsSelected));
                        itemsCollection = stack;
                    }
                    else
                    {
                        itemsCollection = addresses.ToList();
                    }

                    var observableList = new ObservableList<CustomerAddressDTO>();
                    foreach (var item in itemsCollection)
                    {
                        observableList.Add(item);
                    }

                    // The whole list is replaced rather than edited, so a single property change
                    // tells the view to rebind.
                    AddressByCustomer = observableList;

                    SetSelectedAddress(selectedItem);
                }
            },
            ExceptionHandlerHelper.HandleConnectionException);
    }

    public ObservableList<CustomerAddressDTO> AddressByCustomer
    {
        get { return _addressByCustomer; }
        set { SetProperty(ref _addressByCustomer, value); }
    }
    /// <summary>
    /// Starts empty, so SetSelectedAddress can loop over it before the first load completes.
    /// </summary>
    private ObservableList<CustomerAddressDTO> _addressByCustomer = new ObservableList<CustomerAddressDTO>();


}
