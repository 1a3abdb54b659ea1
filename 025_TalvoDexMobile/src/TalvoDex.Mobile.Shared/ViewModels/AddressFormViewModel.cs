/*
 * Backs a modal form that creates, edits or deletes one customer address. NavigateParameters
 * decides between edit and new mode and fills the form from the passed address, and
 * OnViewAppearingAsync then loads the picker lists. SaveAddress and DeleteAddress each ask for
 * confirmation and send a CustomerAddressRequestDTO to the address service. On success they sync
 * the customer cache for the current branch office and refresh the account. After a delete of the
 * address currently in use, the main (or first) remaining address is picked, and if it belongs to
 * another branch office the user must confirm the switch first.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using AlertType = Evmeria.Mobile.Core.Enums.AlertType;
using IBranchOfficeService = TalvoDex.Core.FrontOffice.Interfaces.IBranchOfficeService;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    /// <summary>
    /// Address, State, City, Neighborhood and NeighborhoodNewName come from
    /// SignUpAddressViewModelBase, which also supplies the list loaders, the validators and the
    /// navigation and alert services used here.
    /// </summary>
    internal class AddressFormViewModel : SignUpAddressViewModelBase
    {
        /// <summary>
        /// Holds the active customer, whose identification and id go into every request, and is
        /// re-synced after each successful save or delete.
        /// </summary>
        private readonly ICustomerCacheService _customerCacheService;
        private readonly ISecurityService _securityService;
        private readonly ICustomerAddressService _customerAddressService;
        private readonly IApplicationMonitoringService _applicationMonitoringService;
        private readonly IBranchOfficeService _branchOfficeService;

        private decimal _latitude;
        private decimal _longitude;
        /// <summary>
        /// Carried over from the edited address and sent back unchanged; it stays 0 for a new
        /// address, or when the stored value is null.
        /// </summary>
        private long _locationIdentifier;
        /// <summary>
        /// Set only in NavigateParameters; it drives the title, the request Id on save and the list
        /// reloads in OnViewAppearingAsync.
        /// </summary>
        private bool _isEdit;
        private bool _isMain;        
        string _neighborhoodName = string.Empty;
        string _postalCode = string.Empty;
        string _stateName = string.Empty;
        string _cityName = string.Empty;
        string _mobileNumber = string.Empty;
        string _addressName = string.Empty;
        /// <summary>
        /// Like LocationIdentifier, this value is never edited here; it is copied from the edited
        /// address into both the save and the delete request.
        /// </summary>
        string _paymTerm = string.Empty;
        /// <summary>
        /// The address passed in by navigation; null means the form is creating a new address.
        /// </summary>
        private CustomerAddressDTO _customerAddress;
        private string _phoneNumber;
        private string _email;

        public ICommand SaveAddressCommand { get; }
        public ICommand CancelAddressCommand { get; }
        public ICommand DeleteAddressCommand { get; }

        public AddressFormViewModel(ICustomerCacheService customerCacheService, ISecurityService securityService, ICustomerAddressService customerAddressService, IGeographicLocationService geographicLocationService, IApplicationMonitoringService applicationMonitoringService
            , IBranchOfficeService branchOfficeService, ICustomerService customerService, ICustomerSignUpService customerSignUpService, ISettingsPublicService settingsPublicService) : base(customerService, geographicLocationService, customerSignUpService, settingsPublicService)
        {
            _customerCacheService = customerCacheService;
            _customerAddressService = customerAddressService;
            _securityService = securityService;
            _applicationMonitoringService = applicationMonitoringService;
            _branchOfficeService = branchOfficeService;
            // Cancel only closes the modal; nothing entered in the form is kept.
            CancelAddressCommand = new Microsoft.Maui.Controls.Command(() => _navigationService.PopModalAsync());
            SaveAddressCommand = new Microsoft.Maui.Controls.Command(async () => await SaveAddress());
            DeleteAddressCommand = new Microsoft.Maui.Controls.Command(async () => await DeleteAddress());
        }

        /// <summary>
        /// Edit mode is inferred purely from whether an address was passed under Variables.Address.
        /// </summary>
        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            // For a new address nothing else is set, so the fields keep their defaults: empty
            // strings, 0 coordinates and IsMain false.
            CustomerAddress = navigationParameters.GetValue<CustomerAddressDTO>(Variables.Address);
            IsEdit = CustomerAddress != null;

            Title = IsEdit ? "Editar Dirección" : "Nueva Dirección";
            if (IsEdit)
            {
                Address = CustomerAddress.Address;
                Latitude = CustomerAddress.Latitude;
                Longitude = CustomerAddress.Longitude;
                PostalCode = CustomerAddress.PostalCode;
                MobileNumber = CustomerAddress.MobileNumber;
                PhoneNumber = CustomerAddress.PhoneNumber;
                Email = CustomerAddress.Email;
                // The neighborhood is copied into a new combo element instead of being assigned
                // directly, so the form's selection can be matched against the list loaded later.
                Neighborhood = new NeighborhoodComboElementDTO
                {
                    CityId = CustomerAddress.Neighborhood.CityId,
                    Code = CustomerAddress.Neighborhood.Code,
                    Id = CustomerAddress.Neighborhood.Id,
                    Name = CustomerAddress.Neighborhood.Name
                };
                // The display names are upper-cased copies, so the labels differ in case from the
                // stored State, City and Neighborhood objects.
                NeighborhoodName = CustomerAddress.Neighborhood.Name.ToUpper();
                State = CustomerAddress.State;
                StateName = CustomerAddress.State.Name.ToUpper();
                City = CustomerAddress.City;
                CityName = CustomerAddress.City.Name.ToUpper();
                // A null IsMain becomes false and a null LocationIdentifier becomes 0, so a later
                // save sends explicit values back.
                IsMain = CustomerAddress.IsMain.GetValueOrDefault();
                AddressName = CustomerAddress.Name;
                LocationIdentifier = CustomerAddress.LocationIdentifier.GetValueOrDefault();
                PaymTerm = CustomerAddress.PaymTerm;
            }
        }

        /// <summary>
        /// Only reachable in edit mode, since the request uses CustomerAddress.Id; all work runs
        /// inside the confirmation callback, so cancelling the alert sends nothing.
        /// </summary>
        private async Task DeleteAddress()
        {
            await _deviceCommunicatorService.PopupAlertAsync("Direcciones", "Vamos a eliminar tu dirección, ¿deseas continuar?", "Aceptar", "Cancelar", AlertType.OkAndCancelButtons, new Func<Task>(async () =>
            {
                // Unlike SaveAddress, no exception handler is passed to ExcecuteFuncAsync here.
                await base.ExcecuteFuncAsync(async () =>
                {
                    CustomerActiveInformationDTO customer = _customerCacheService.Get();
                    // The whole current form state is sent alongside IsDeleted = true, so edits
                    // made before pressing delete travel with the request.
                    CustomerAddressRequestDTO customerAddres = new CustomerAddressRequestDTO()
                    {
                        Id = CustomerAddress.Id,
                        Address = Address,
                        City = City.Code,
                        CityId = City.Id,
                        State = State.Code,
                        StateId = State.Id,
                        NeighborhoodId = Neighborhood.Id,
                        CustomerAccount = CustomerAddress?.ReferenceCode,
                        IdentificationNumber = customer.BasicInformation.Identification,
                        Neighborhood = NeighborhoodNewName.IsNullOrWhiteSpace() ? Neighborhood.Code : string.Empty,
                        CustomerId = customer.BasicInformation.Id,
                        NeighborhoodName = NeighborhoodNewName?.Trim().ToUpper(),
                        MobileNumber = MobileNumber,
                        PhoneNumber = PhoneNumber,
                        Longitude = Longitude,
                        Latitude = Latitude,
                        Email = Email?.Trim().ToLower(),
                        PostalCode = PostalCode,
                        IsDeleted = true,
                        AddressName = AddressName,
                        LocationIdentifier = LocationIdentifier,
                        PaymTerm = PaymTerm
                    };

                    Response<DeleteCustomerAddressResponseDTO> response = await _customerAddressService.DeleteAddressAsync(customerAddres);    

                    // Both a transport-level error and an unsuccessful payload end in the same
                    // generic retry message, and in both cases the modal stays open.
                    if (!response.Data.HasErrors)
                    {
                        if (response.Data.Payload.Successful)
                        {
                            // The server's user message is used through
                            // GetUserMessageWithWildcard, with the fixed Spanish success text and
                            // a newline passed as arguments.
                            string message = response.Data.Payload.UserMessage.GetUserMessageWithWildcard("La dirección fue eliminada con éxito!.", Environment.NewLine);
                            await _deviceCommunicatorService.PopupAlertAsync("Direcciones", message);
                            _applicationMonitoringService.TrackAddress(City.Name, State.Name, customerAddres);

                            // The current address and branch office are read before the cache sync
                            // and ClearAddress, so the comparison below still sees the selection
                            // that was active before the delete.
                            CustomerAddressInformationDTO currentAddress = await CustomerHelper.GetAddressAsync();
                            Evmeria.Core.Api.BranchOffice currentBranchOffice = await CustomerHelper.GetBranchOfficeAsync();
                            var syncResult = await _customerCacheService.Sync(currentBranchOffice.Id);
                            // A failed sync only shows its message; the refresh, clearing and
                            // navigation still run.
                            if (!syncResult.Success)
                            {
                                await _deviceCommunicatorService.PopupAlertAsync("Direcciones", syncResult.Message);
                            }

                            await _securityService.RefreshAccountAsync();
                            CustomerHelper.ClearAddress(true);

                            // A replacement address is chosen only when the deleted address was
                            // the selected one; otherwise the selection is left alone.
                            if (currentAddress.Id.Equals(CustomerAddress.Id))
                            {
                                Response<CustomerAddressColletionDTO> responseAddressesCollection = await _customerAddressService.GetAddressesByCustomerIdAsync(customer.BasicInformation.Id);
                                if (!responseAddressesCollection.Data.HasErrors && responseAddressesCollection.Data.Payload.Count > 0)
                                {
                                    // Picks the address flagged as main, else the first returned,
                                    // e.g. three addresses with none marked main select the first
                                    // one.
                                    CustomerAddressDTO mainAddress = responseAddressesCollection.Data.Payload.Where(a => a.IsMain.Equals(true)).FirstOrDefault();
                                    if (mainAddress == null)
                                        mainAddress = responseAddressesCollection.Data.Payload.FirstOrDefault();
                                    // This call may raise its own confirmation, and the modal is
                                    // closed only after it returns.
                                    await SetBranchOfficeAndAddressAsync(mainAddress);
                                }
                            }

                            await _navigationService.PopModalAsync();
                        }
                        else
                        {
                            await _deviceCommunicatorService.PopupAlertAsync("Direcciones", "Algo pasó al Eliminar la dirección. inténtalo nuevamente.");
                        }
                    }
                    else
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Direcciones", "Algo pasó al Eliminar la dirección. inténtalo nuevamente.");
                    }
                });
            }), null, null, Microsoft.Maui.TextAlignment.Center);
        }

        /// <summary>
        /// Validation runs in a fixed order and stops at the first failure with one alert, so only
        /// one problem is reported per attempt.
        /// </summary>
        public async Task SaveAddress()
        {
            await base.ExcecuteFuncAsync(async () =>
            {
                // Checks both a missing selection and an unset id, since either one leaves
                // City.Code or State.Id unusable in the request.
                if (City == null || State == null || City.Id == Guid.Empty || State.Id == Guid.Empty)
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Direcciones", "Debes seleccionar el Departamento y la Ciudad.");
                    return;
                }

                if (!ValidNeighborhoodFields())
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Direcciones", "Debes seleccionar o escribir tu barrio.");
                    return;
                }

                // MobileNumber must be non-blank here before its Length is read in the next check.
                if (!ValidAddressFields() || MobileNumber.IsNullOrWhiteSpace())
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Direcciones", "Escribe tu dirección y el número de teléfono.");
                    return;
                }

                // Only the length is checked, e.g. "300123456" (9 characters) is rejected while
                // any 10 or more characters pass.
                if (MobileNumber.Length < 10)
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Direcciones", "El número móvil no es válido, por favor verifícalo.");
                    return;
                }

                if (Email.IsNullOrWhiteSpace())
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Direcciones", AppResources.UserInformationValidation_EmailValidation_Message);
                    return;
                }

                if (!Email.IsAnEmail())
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Direcciones", "El correo electrónico no es válido, por favor verifica tu correo.");
                    return;
                }

                // A name for the address is required only when commercial information is disabled,
                // and it is trimmed first, so spaces alone count as empty.
                if (IsComercialInformation.Equals(false) && AddressName.Trim().IsNullOrEmpty())
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Direcciones", $"Escribe como quieres guardar la dirección:{Environment.NewLine}Ejemplo: Casa, Oficina, etc.");
                    return;
                }

                await _deviceCommunicatorService.PopupAlertAsync("Direcciones", "Vamos a guardar tu dirección, deseas continuar?", "Aceptar", "Cancelar", AlertType.OkAndCancelButtons, new Func<Task>(async () =>
                {
                    // This runs only if the user accepts; cancelling leaves the form untouched and
                    // open.
                    CustomerActiveInformationDTO customer = _customerCacheService.Get();
                    // The base class formats the address before Address is read into the request.
                    SetAddressFormatted();
                    CustomerAddressRequestDTO customerAddres = new CustomerAddressRequestDTO()
                    {
                        Address = Address,
                        City = City.Code,
                        CityId = City.Id,
                        State = State.Code,
                        StateId = State.Id,
                        NeighborhoodId = Neighborhood.RequiresUserDefinition ? Guid.Empty : Neighborhood.Id,
                        Neighborhood = Neighborhood.RequiresUserDefinition ? string.Empty : Neighborhood.Code,
                        CustomerAccount = CustomerAddress?.ReferenceCode,
                        IdentificationNumber = customer.BasicInformation.Identification,
                        CustomerId = customer.BasicInformation.Id,
                        NeighborhoodName = Neighborhood.RequiresUserDefinition ? NeighborhoodNewName.Trim().ToUpper() : string.Empty,
                        MobileNumber = MobileNumber,
                        PhoneNumber = PhoneNumber,
                        Longitude = Longitude,
                        Latitude = Latitude,
                        Email = Email.Trim().ToLower(),
                        PostalCode = PostalCode,
                        IsMain = IsMain,
                        LocationIdentifier = LocationIdentifier,
                        AddressName = AddressName,                        
                        Id = IsEdit ? CustomerAddress.Id : Guid.Empty,
                        PaymTerm = PaymTerm
                    };

                    Response<CustomerAddressResponseDTO> response = await _customerAddressService.ManageAddressAsync(customerAddres);
                    // A transport error shows a generic message, while a rejected payload shows
                    // the server's own UserMessage; both keep the modal open for another try.
                    if (!response.Data.HasErrors)
                    {
                        if (response.Data.Payload.Successful)
                        {
                            // The order mirrors delete: track, sync the cache for the current
                            // branch office, refresh the account, confirm, then close.
                            _applicationMonitoringService.TrackAddress(City.Name, State.Name, customerAddres);
                            Evmeria.Core.Api.BranchOffice currentBranchOffice = await CustomerHelper.GetBranchOfficeAsync();
                            var syncResult = await _customerCacheService.Sync(currentBranchOffice.Id);
                            if (!syncResult.Success)
                            {
                                await _deviceCommunicatorService.PopupAlertAsync("Direcciones", syncResult.Message);
                            }

                            await _securityService.RefreshAccountAsync();
                            await _deviceCommunicatorService.PopupAlertAsync("Direcciones", "Tu información ha sido guardada correctamente!.");
                            await _navigationService.PopModalAsync();
                        }
                        else
                        {
                            await _deviceCommunicatorService.PopupAlertAsync("Direcciones", response.Data.Payload.UserMessage);
                        }
                    }
                    else
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Direcciones", "Algo pasó al registrar tu información. inténtalo nuevamente.");
                    }
                }), null, null, Microsoft.Maui.TextAlignment.Center);
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// In edit mode this relies on NavigateParameters having already set State and City, since
        /// their ids choose which cities and neighborhoods are loaded.
        /// </summary>
        public override async Task OnViewAppearingAsync()
        {
            await PopulateListAddressAsync();
            if (IsEdit)
            {
                // Cities load before neighborhoods so the pickers hold lists that match the preset
                // state, city and neighborhood.
                await GetCitiesByStatesIdAsync(State.Id);
                await GetNeighborhoodsAsync(City.Id);
            }
        }

        /// <summary>
        /// Switches the branch office only when the address's BranchOfficeId matches a known office
        /// that differs from the current one; otherwise it goes straight to selecting the address.
        /// </summary>
        private async Task SetBranchOfficeAndAddressAsync(CustomerAddressDTO customerAddress)
        {
            Evmeria.Core.Api.BranchOffice currentBranchOffice = await CustomerHelper.GetBranchOfficeAsync();
            // Fetches the full branch office list and matches it against the address; no match
            // means no branch change is attempted.
            BranchOfficeDTO newBranchOffice = (await _branchOfficeService.GetBranchOffices()).Where(b => b.Id.Equals(customerAddress.BranchOfficeId)).FirstOrDefault();

            if (newBranchOffice != null && currentBranchOffice.Id != newBranchOffice.Id)
            {
                // The DTO is mapped into the Api BranchOffice type that
                // CustomerHelper.SetBranchOffice takes.
                Evmeria.Core.Api.BranchOffice branchOffice = new Evmeria.Core.Api.BranchOffice
                {
                    Id = newBranchOffice.Id,
                    AlternativeName = newBranchOffice.AlternativeName,
                    Description = newBranchOffice.Description,
                    Name = newBranchOffice.Name
                };

                StartupViewEnum config = AppSettingsHelper.StartupViewSetting;
                // The warning mentions emptying the cart only when the startup setting is not
                // ShowDefaultSite.
                string message = config.Equals(StartupViewEnum.ShowDefaultSite)
                    ? "Vas a cambiar de sitio ó dirección y esto recarga la tienda. Deseas continuar?"
                    : "Vas a cambiar de sitio ó dirección, esto recarga la tienda y limpia tu carrito. Deseas continuar?";

                // Declining this alert changes neither the branch office nor the selected address.
                await _deviceCommunicatorService.PopupAlertAsync("Direcciones", message, "Aceptar", "Cancelar", AlertType.OkAndCancelButtons, new Func<Task>(async () =>
                {
                    // The branch office is set before the address, tagged with
                    // Variables.ManageAddress.
                    CustomerHelper.SetBranchOffice(branchOffice, Variables.ManageAddress);
                    await SetAddressAsync(customerAddress);
                }), null, null, Microsoft.Maui.TextAlignment.Center);
            }
            else
            {
                await SetAddressAsync(customerAddress);
            }
        }

        /// <summary>
        /// Does nothing for a null address or one already selected, e.g. a replacement whose id
        /// equals the current address id.
        /// </summary>
        private async Task SetAddressAsync(CustomerAddressDTO customerAddressDTO)
        {
            CustomerAddressDTO? effectiveAddress = customerAddressDTO;
            CustomerAddressInformationDTO currentAddress = await CustomerHelper.GetAddressAsync();
            if (effectiveAddress != null && currentAddress.Id != effectiveAddress.Id)
            {
                // Only part of the address is mapped; the location data and neighborhood are not
                // carried into CustomerAddressInformationDTO.
                var customerAddress = new CustomerAddressInformationDTO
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
                await CustomerHelper.SetAddressAsync(customerAddress, string.Empty);
            }
        }

        /// <summary>
        /// The properties below store their values through the base class's SetProperty; the save
        /// and delete requests read them.
        /// </summary>
        public CustomerAddressDTO CustomerAddress
        {
            get => _customerAddress;
            set => SetProperty(ref _customerAddress, value);
        }

        public long LocationIdentifier
        {
            get => _locationIdentifier;
            set => SetProperty(ref _locationIdentifier, value);
        }

        public bool IsEdit
        {
            get => _isEdit;
            set => SetProperty(ref _isEdit, value);
        }

        public bool IsMain
        {
            get => _isMain;
            set => SetProperty(ref _isMain, value);
        }

        public string AddressName
        {
            get => _addressName;
            set => SetProperty(ref _addressName, value);
        }

        public string StateName
        {
            get => _stateName;
            set => SetProperty(ref _stateName, value);
        }

        public string CityName
        {
            get => _cityName;
            set => SetProperty(ref _cityName, value);
        }

        public string NeighborhoodName
        {
            get => _neighborhoodName;
            set => SetProperty(ref _neighborhoodName, value);
        }

        public string MobileNumber
        {
            get => _mobileNumber;
            set => SetProperty(ref _mobileNumber, value);
        }

        public string PhoneNumber
        {
            get => _phoneNumber;
            set => SetProperty(ref _phoneNumber, value);
        }

        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        public decimal Latitude
        {
            get => _latitude;
            set => SetProperty(ref _latitude, value);
        }

        public decimal Longitude
        {
            get => _longitude;
            set => SetProperty(ref _longitude, value);
        }

        public string PostalCode
        {
            get => _postalCode;
            set => SetProperty(ref _postalCode, value);
        }

        public string PaymTerm
        {
            get => _paymTerm;
            set => SetProperty(ref _paymTerm, value);
        }

        /// <summary>
        /// Read from AppSettingsHelper on every access rather than stored, so SaveAddress sees the
        /// current setting.
        /// </summary>
        public bool IsComercialInformation => AppSettingsHelper.IsEnableComercialInformation;
    }
}
