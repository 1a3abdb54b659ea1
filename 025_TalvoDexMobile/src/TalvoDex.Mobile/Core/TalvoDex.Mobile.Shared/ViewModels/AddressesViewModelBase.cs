/*
 * Runs the customer's delivery-address screen in a MAUI view model: when the view appears it loads
 * the customer's addresses from the address manager service, marks the one stored through
 * CustomerHelper as selected, and builds a distinct city list used to filter what is shown.
 * Commands built in the constructor send edit, delete, new and select actions to virtual methods
 * that derived view models can override. Selecting an address can switch the branch office behind
 * a confirmation popup, then stores the address and closes the modal. Deleting sends the request,
 * resyncs the customer cache and account, picks a replacement when the current delivery address
 * was removed, and reloads the list. The create, edit and delete flags come from account
 * restrictions, the sign-up setting and the command modules returned with the addresses.
 */
using System.Windows.Input;
using Evmeria.Core.Api;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using TalvoDex.Mobile.Shared.Models;
using Microsoft.Maui.Graphics;
using Console = System.Console;
using System.ComponentModel;
using Environment = System.Environment;
using TalvoDex.Mobile.Resources;
using IBranchOfficeService = TalvoDex.Core.FrontOffice.Interfaces.IBranchOfficeService;
using Evmeria.Mobile.Core.Enums;

namespace TalvoDex.Mobile.Shared.ViewModels;

internal class AddressesViewModelBase : PlatformViewModelBase
{
    protected readonly ICustomerCacheService _customerCacheService;
    protected readonly ICustomerAddressService _customerAddressService;
    protected readonly ISecurityService _securityService;
    protected readonly IApplicationMonitoringService _applicationMonitoringService;
    protected readonly IBranchOfficeService _branchOfficeService;
    protected readonly IAccountCacheService _accountCacheService;
    private readonly ICustomerAddressManagerService _customerAddressManagerService;
        


        
    /// <summary>
    /// Command modules returned alongside the address list; SetUserRestrictions searches it for the
    /// edit and delete module names, so it stays empty and both flags stay off until PopulateList
    /// gets a valid response.
    /// </summary>
    private List<AvailableCommandByUIModuleSummaryDTO> _addressCommands = new List<AvailableCommandByUIModuleSummaryDTO>();
    protected CustomerActiveInformationDTO _customer;
    protected CityDTO _city;
    private bool _isCreateAddressEnabled;
    private bool _isEditAddressEnabled;
    private bool _isDeleteAddressEnabled;

    /// <summary>
    /// Addresses is the bound list and may be filtered by city; UserAddresses keeps the full
    /// ordered set, which is the source FilterAddresses filters from.
    /// </summary>
    public ObservableList<Address> Addresses { get; set; } = new();
    public List<Address> UserAddresses { get; set; } = new();
    public ObservableList<CityDTO> Cities { get; set; } = new();



    public AddressesViewModelBase(ICustomerAddressService customerAddressService,
        ISecurityService securityService, 
        ICustomerCacheService customerCacheService, 
        IApplicationMonitoringService applicationMonitoringService, 
        IBranchOfficeService branchOfficeService, IAccountCacheService accountCacheService, ICustomerAddressManagerService customerAddressManagerService)
    {
        _customerCacheService = customerCacheService;
        _customerAddressService = customerAddressService;
        _securityService= securityService;
        _applicationMonitoringService = applicationMonitoringService;
        _branchOfficeService = branchOfficeService;
        _accountCacheService = accountCacheService;
        _customerAddressManagerService = customerAddressManagerService;

        // Each command is created once and only forwards to a virtual method, so overriding the
        // method changes the behavior without rebinding the command.
        EditAddressCommand = new Command<Address>(async (address) =>
        {
            await EditAddressAsync(address);

        });

        DeleteAddressCommand = new Command<Address>(async (address) =>
        {
            await DeleteAddressAsync(address);
            
        });

        NewAddressCommand = new Command(async () =>
        {
            await NewAddress();
        });

        CloseModalViewCommand = new Command(() =>
        {
            _navigationService.PopModalAsync();
        });

        SetAddressCommand = new Command<Address>(async (address) =>
        {
            // Only the wrapped CustomerAddress DTO is passed on, and the call goes through the
            // same ExcecuteFuncAsync wrapper that OnViewAppearingAsync uses.
            await ExcecuteFuncAsync(async () => await SetBranchOfficeAndAddressAsync(address.CustomerAddress));
            
        });

        // Customer is read from the cache at construction, and PopulateList dereferences
        // Customer.BasicInformation.Id, so the cache must hold a customer before the view appears.
        Customer= _customerCacheService.Get();
    }


    public CustomerActiveInformationDTO Customer
    {
        get => _customer;

        set => SetProperty(ref _customer, value);
    }

    public bool IsComercialInformation => AppSettingsHelper.IsEnableComercialInformation ;

    public bool IsCreateAddressEnabled
    {
        get => _isCreateAddressEnabled;

        set => SetProperty(ref _isCreateAddressEnabled, value);
    }

    public bool IsEditAddressEnabled
    {
        get => _isEditAddressEnabled;

        set => SetProperty(ref _isEditAddressEnabled, value);
    }

    public bool IsDeleteAddressEnabled
    {
        get => _isDeleteAddressEnabled;

        set => SetProperty(ref _isDeleteAddressEnabled, value);
    }


    public ICommand EditAddressCommand { get; }
    public ICommand DeleteAddressCommand { get; }
    public ICommand NewAddressCommand { get; }
    public ICommand CloseModalViewCommand { get; }
    public ICommand SetAddressCommand { get; }
    public CityDTO City
    {
        get => _city;

        // A null city reloads the full list from the service, while a non-null city filters the
        // local UserAddresses by name without a service call.
        set
        {
            _city = value;

            if (_city == null)
            {
                PopulateList();
            }
            else
            {
                FilterAddresses();
            }

        }
    }
    public override async Task OnViewAppearingAsync()
    {
        await ExcecuteFuncAsync(async () => await PopulateList());
    }
    /// <summary>
    /// Fetches addresses for the MyAddress module, rebuilds UserAddresses, Addresses and Cities
    /// from the result, and then recomputes the permission flags.
    /// </summary>
    protected virtual async Task PopulateList()
    {
        var resAddressCustomerByCustomerID =
            await _customerAddressManagerService.GetAddressesByCustomerIdAsync(
                new GetAddressRequestDTO()
                {
                    CustomerId = Customer.BasicInformation.Id,
                    ShowIn = "UIModules_MyAddress"
                });
        // When the response is not valid, the collections and flags keep whatever they held
        // before.
        if (resAddressCustomerByCustomerID.IsValidResponse())
        {
            var addressList = resAddressCustomerByCustomerID.Data.Payload.EntityCollection;
            _addressCommands = resAddressCustomerByCustomerID.Data.Payload.AvailableCommandByUIModules;

            // A null IsMain is normalized to false so that every address carries a definite value.
            foreach (var deleted in  addressList)
            {
                if(!deleted.IsMain.HasValue)
                    deleted.IsMain = false;
            }


            // All three collections are cleared before refilling, so repeated appearances of the
            // view do not duplicate entries.
            UserAddresses.Clear();
            var addressesToShow = new List<Address>();
            Addresses.Clear();
            var cities = new List<CityDTO>();
            Cities.Clear();


            // An address counts as selected when its Id equals the Id of the address stored
            // through CustomerHelper; at most one entry matches unless the service returns
            // duplicate Ids.
            var storedLocation = await CustomerHelper.GetAddressAsync();
            foreach (var address in addressList)
            {
                var addressForView = new Address()
                {
                    CustomerAddress = address, IsSelected = storedLocation.Id.Equals(address.Id)
                };
                addressesToShow.Add(addressForView);
                // Cities are deduplicated by Id in order of first appearance; for example,
                // addresses in cities A, B and A produce the list A, B.
                if (!cities.Where(c => c.Id.Equals(address.City.Id)).Any())
                    cities.Add(address.City);
            }

            // The selected address comes first and the rest follow in ascending city name; for
            // example, a selected address in Zeta and others in Beta and Alfa give Zeta, Alfa,
            // Beta. The query is deferred, so each AddRange below enumerates and sorts it again,
            // yielding the same sequence of the same Address objects.
            var addressesOrdered =
                addressesToShow.OrderByDescending(a => a.IsSelected).ThenBy(a => a.CustomerAddress.City.Name);
            UserAddresses.AddRange(addressesOrdered);

            Addresses.AddRange(addressesOrdered);
            Cities.AddRange(cities);
            // Must run after _addressCommands was replaced above, because the edit and delete
            // flags are read from it.
            SetUserRestrictions();
        }
    }

    /// <summary>
    /// Opens the billing-information form instead of the address form when the JalneTro startup
    /// view is configured and the customer has an empty business unit id.
    /// </summary>
    protected virtual async Task NewAddress()
    {
        await ExcecuteFuncAsync(async () =>
        {
            // The customer is read fresh from the cache here rather than taken from the Customer
            // property set at construction.
            var currentCustomer = _customerCacheService.Get();
            
            if (
                AppSettingsHelper.StartupViewSetting.Equals(StartupViewEnum.JalneTro) && 
                currentCustomer.BasicInformation.BusinessUnitId.Equals(Guid.Empty))
            {
                
                
                await _navigationService.NavigateToModalAsync(ViewNames.CompleteBillingInfoView,
                    new NavigationParameters
                    {
                        { Variables.Title, Title },
                    });
            }
            else
            {
                // A null Address parameter is passed here, while EditAddressAsync passes the
                // existing DTO to the same form.
                await _navigationService.NavigateToModalAsync(ViewNames.AddressFormView,
                    new NavigationParameters
                    {
                        { Variables.Address, null },
                    });
            }
            
        });

    }

    /// <summary>
    /// Switches the branch office when the chosen address belongs to another one, otherwise just
    /// stores the address; closeView controls whether the modal is popped afterward.
    /// </summary>
    protected virtual async Task SetBranchOfficeAndAddressAsync(CustomerAddressDTO? customerAddress, bool closeView = true)
    {

        // With the site-selection flag off, nothing is stored and the modal stays open.
        if (!FeaturesFlagService.SiteSelectionView)
        {
            return;
        }
        
        var currentBranchOffice = await CustomerHelper.GetBranchOfficeAsync();
        var branchList = await _branchOfficeService.GetBranchOffices();

        // The branch office is matched by customerAddress.BranchOfficeId; when no branch office
        // matches or it is already the current one, the address is stored directly without a
        // prompt.
        var effectiveBranchOffice = branchList.Where(b=>b.Id.Equals(customerAddress.BranchOfficeId)).FirstOrDefault();
        if (effectiveBranchOffice != null && currentBranchOffice.Id != effectiveBranchOffice.Id)
        {
            var selectedBranchOffice = new BranchOffice()
            {
                Id = effectiveBranchOffice.Id,
                AlternativeName = effectiveBranchOffice.AlternativeName,
                Description = effectiveBranchOffice.Description,
                Name = effectiveBranchOffice.Name
            };

            // The JalneTro wording leaves out the warning about clearing the cart; every other
            // startup view includes it.
            var messageCartInfo = AppSettingsHelper.StartupViewSetting.Equals(StartupViewEnum.JalneTro)
                ? "Vas a cambiar de sitio ó dirección y esto recarga la tienda. Deseas continuar?"
                : 
                "Vas a cambiar de sitio ó dirección, esto recarga la tienda y limpia tu carrito. Deseas continuar?";
            
            // The switch happens in this callback: branch office first, then the address (which
            // may close the modal), then a cache sync for the new branch office.
            await _deviceCommunicatorService.PopupAlertAsync("Direcciones",
                messageCartInfo,
            "Aceptar", "Cancelar", AlertType.YesNo,
                async () =>
                {
                    CustomerHelper.SetBranchOffice(selectedBranchOffice, Variables.ManageAddress);
                    await SetAddressAsync(customerAddress!, closeView);
                    var result = await _customerCacheService.Sync(selectedBranchOffice.Id);

                    // A failed sync is only reported; the branch office and address stored above
                    // stay in place.
                    if (!result.Success)
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Direcciones", result.Message);
                    }
                });
        }
        else
        {
            await SetAddressAsync(customerAddress!, closeView);
        }



    }

    /// <summary>
    /// Stores the address only when its Id differs from the stored one, copying the listed fields
    /// into a CustomerAddressInformationDTO; fields not listed are not carried over.
    /// </summary>
    private async Task SetAddressAsync(CustomerAddressDTO? customerAddressDTO, bool closeView)
    {
        CustomerAddressDTO? effectiveAddress = customerAddressDTO;
        var currentAddress = await CustomerHelper.GetAddressAsync();
        if (effectiveAddress != null && currentAddress.Id != effectiveAddress.Id)
        {
            await CustomerHelper.SetAddressAsync(new CustomerAddressInformationDTO()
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
            },"");

        }
        
        // The modal is popped whenever closeView is true, even when the address was null or
        // unchanged.
        if (closeView)
            await _navigationService.PopModalAsync();
    }

    /// <summary>
    /// Filters by exact, case-sensitive city name and assigns a new ObservableList, raising
    /// PropertyChanged by hand because the Addresses setter does not notify; with no match the
    /// bound list becomes empty.
    /// </summary>
    protected virtual void FilterAddresses()
    {
        var filteredAddresses = UserAddresses.Where(a => a.CustomerAddress.City.Name.Equals(City.Name)).ToList();
        if (filteredAddresses.Count > 0)
        {
            Addresses = new();
            Addresses.AddRange(filteredAddresses);
            OnPropertyChanged(nameof(Addresses));
        }
        else
        {
            Addresses = new();
            OnPropertyChanged(nameof(Addresses));
        }
    }


    /// <summary>
    /// ReadOnly accounts lose all three actions; with sign-up disabled only creation is blocked,
    /// and in both remaining cases edit and delete depend on the module names returned with the
    /// addresses.
    /// </summary>
    private void SetUserRestrictions()
    {
        //Follow the Account Restrictions
        var restrictions = _accountCacheService.GetAccountRestrictions();
        if (restrictions.ReadOnly)
        {
            IsCreateAddressEnabled = false;
            IsEditAddressEnabled = false;
            IsDeleteAddressEnabled = false;
        }
        else if (!AppSettingsHelper.IsSignUpEnabled)
        {
            IsCreateAddressEnabled = false;
            IsEditAddressEnabled = _addressCommands.Any(c=>c.Module.Equals("UIModules_MyAddress_Edit"));
            IsDeleteAddressEnabled = _addressCommands.Any(c=>c.Module.Equals("UIModules_MyAddress_Delete"));

        }
        else
        {
            IsCreateAddressEnabled = true;
            IsEditAddressEnabled =  _addressCommands.Any(c=>c.Module.Equals("UIModules_MyAddress_Edit"));
            IsDeleteAddressEnabled = _addressCommands.Any(c=>c.Module.Equals("UIModules_MyAddress_Delete"));
        }
    }

    /// <summary>
    /// Opens the same form as NewAddress but hands it the existing address DTO.
    /// </summary>
    protected virtual async Task EditAddressAsync(Address address)
    {
        await ExcecuteFuncAsync(async () =>
        {
            await _navigationService.NavigateToModalAsync(ViewNames.AddressFormView,
                new NavigationParameters
                {
                    { Variables.Address, address.CustomerAddress },
                });
        });
    }

    /// <summary>
    /// Asks for confirmation and does the deletion in the popup callback, so the request is built
    /// and sent from inside that callback.
    /// </summary>
    protected virtual async Task DeleteAddressAsync(Address address)
    {
        await _deviceCommunicatorService.PopupAlertAsync("Direcciones", "Vamos a eliminar tu dirección, ¿deseas continuar?", AppResources.AlertButtons_OkButton, AppResources.AlertButtons_CancelButton, AlertType.YesNo,
            async () =>
            {
                await ExcecuteFuncAsync(async () =>
                {

                    var customer = _customerCacheService.Get();

                    // This request is used only as data for the TrackAddress call after a
                    // successful deletion; the delete call below sends ids and the reference code.
                    // A missing LocationIdentifier becomes 0.
                    var deleteCustomerAddress = new CustomerAddressRequestDTO()
                    {
                        Id = address.CustomerAddress.Id,
                        Address = string.Empty,
                        City = address.CustomerAddress.City.Code,
                        CityId = address.CustomerAddress.City.Id,
                        State = address.CustomerAddress.State.Code,
                        StateId = address.CustomerAddress.State.Id,
                        NeighborhoodId = address.CustomerAddress.Neighborhood.Id,

                        CustomerAccount = address.CustomerAddress?.ReferenceCode,
                        IdentificationNumber = customer.BasicInformation.Identification,

                        Neighborhood = address.CustomerAddress.Neighborhood.Code,

                        CustomerId = customer.BasicInformation.Id,

                        NeighborhoodName = address.CustomerAddress.Neighborhood.Name,
                        MobileNumber = address.CustomerAddress.MobileNumber,

                        PhoneNumber = address.CustomerAddress.PhoneNumber,

                        Longitude = address.CustomerAddress.Longitude,
                        Latitude = address.CustomerAddress.Latitude,
                        Email = address.CustomerAddress.Email.Trim().ToLower(),

                        PostalCode = address.CustomerAddress.PostalCode,

                        IsDeleted = true,

                        AddressName = address.CustomerAddress.Address,

                        LocationIdentifier = address.CustomerAddress.LocationIdentifier ?? 0,

                        PaymTerm = address.CustomerAddress.PaymTerm,

                    };

                    // Any startup view other than the two listed falls back to the same
                    // application name as JalneTro.
                    var response = await _customerAddressManagerService.DeleteAddressAsync(new CustomerFactoryRequestDTO()
                    {
                        ApplicationName = AppSettingsHelper.StartupViewSetting switch
                        {
                            StartupViewEnum.JalneTro => "JalneTro",
                            StartupViewEnum.Lorrevex => "Surtiapp",
                            _ =>"JalneTro"
                        },
                        
                        CustomerAddressId = address.CustomerAddress.Id,
                        CustomerAddressReferenceCode = address.CustomerAddress.ReferenceCode,
                        CustomerId = customer.BasicInformation.Id
                        });
                    
                    // HasErrors is checked first, then Successful; an unsuccessful payload shows
                    // its own UserMessage, or the default text when the payload is null.
                    if (response.Data.HasErrors)
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Direcciones",
                            "Algo pasó al Eliminar la dirección. inténtalo nuevamente.", AlertType.Information);
                    }
                    else if (response.Data.Payload.Successful)
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Direcciones",
                            response.GetUserMessageWithWildcard("La dirección fue eliminada con éxito!.",
                                Environment.NewLine));
                        _applicationMonitoringService.TrackAddress(address.CustomerAddress.City.Name,
                            address.CustomerAddress.State.Name, deleteCustomerAddress);
                        // The current delivery address is read before ClearAddress runs, so it can
                        // still be compared with the deleted address afterward.
                        var currentDeliveryAddress = await CustomerHelper.GetAddressAsync();
                        var currentBranchOffice = await CustomerHelper.GetBranchOfficeAsync();
                        // A failed sync is reported, but the flow continues with the account
                        // refresh and the list reload.
                        var syncResult = await _customerCacheService.Sync(currentBranchOffice.Id);
                        if (!syncResult.Success)
                        {
                            await _deviceCommunicatorService.PopupAlertAsync("Direcciones", syncResult.Message);
                        }

                        await _securityService.RefreshAccountAsync();
                        CustomerHelper.ClearAddress(true);

                        // When the deleted address was the current delivery address, a replacement
                        // is chosen: the first address with IsMain true, otherwise the first one
                        // returned.
                        if (currentDeliveryAddress.Id.Equals(address.CustomerAddress.Id))
                        {
                            var respCustomersAddresses = await _customerAddressService.GetAddressesByCustomerIdAsync(Customer.BasicInformation.Id);
                            // With errors or an empty list no replacement is chosen and no new
                            // address is stored.
                            if (!respCustomersAddresses.Data.HasErrors && respCustomersAddresses.Data.Payload.Count>0)
                            {
                                var customerDefaultAddress =
                                    respCustomersAddresses.Data.Payload.Where(a => a.IsMain.Equals(true)).FirstOrDefault();
                                if(customerDefaultAddress==null)
                                    customerDefaultAddress = respCustomersAddresses.Data.Payload.FirstOrDefault();


                                // closeView is false so this screen stays open; a different branch
                                // office for the replacement still triggers the confirmation
                                // popup.
                                await SetBranchOfficeAndAddressAsync(customerDefaultAddress, false);
                            }
                        }

                        // Reloads from the service so the deleted address leaves both lists and
                        // the permission flags are recomputed.
                        await PopulateList();
                    }
                    else
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Direcciones",
                            response.Data.Payload?.UserMessage ??
                            "Algo pasó al Eliminar la dirección. inténtalo nuevamente.", AlertType.Information);
                    }
                });
            });


    }
}
