/*
 * Lets a customer edit the email, mobile and landline of one address and send the change to the
 * server. NavigateParameters copies the address DTO into editable properties and keeps the DTO as
 * the baseline that CustomerInformationWasUpdated compares against. UpdateInformationAsync
 * validates the input and skips the request when nothing changed. On success it resyncs the cached
 * addresses for the branch office, refreshes the account and records analytics user properties
 * before closing the modal. The UpdateCustomerDataModule feature flag selects the validation rules
 * and decides whether closing is blocked while valid edits are unsaved; _allowCloseView lifts that
 * block once the server has answered.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Mapper;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Resources;
using System.Windows.Input;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class UpdateCustomerInformationViewModel : MobileViewModelBase
    {
        #region [ campos ]
        private readonly ICustomerCacheService _customerCacheService;
        private readonly ICustomerAddressService _customerAddressService;
        private readonly ISecurityService _securityService;
        private readonly IApplicationMonitoringService _applicationMonitoringService;

        private string _account;
        private string _email;
        private string _mobileNumber;
        private string _phoneNumber;
        private bool _updateInformationProcessing;
        private long _locationIdentifier;
        /// <summary>
        /// Becomes true once the server has answered an update, whether or not it succeeded; while
        /// it is false and the flag is on, CloseViewAsync gates closing.
        /// </summary>
        private bool _allowCloseView;
        #endregion

        #region [ comandos ]

        public ICommand UpdateInformationCommand { get; }

        public ICommand CloseModalViewCommand { get; }

        #endregion

        #region [ constructor ]

        public UpdateCustomerInformationViewModel(ICustomerCacheService customerCacheService, ICustomerAddressService customerAddressService, ISecurityService securityService, IApplicationMonitoringService applicationMonitoringService)
        {
            Title = "Actualizar Información";

            _customerCacheService = customerCacheService;
            _customerAddressService = customerAddressService;
            _securityService = securityService;
            _applicationMonitoringService = applicationMonitoringService;

            UpdateInformationCommand = new Command(async () => await UpdateInformationAsync());
            CloseModalViewCommand = new Command(async () => await CloseViewAsync());
        }

        #endregion

        #region [ manejo navegacion ]

        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            // CustomerAddress keeps its original values, nulls included, and serves as the
            // baseline. The editable copies turn null into empty strings, and HasChanged accounts
            // for that difference.
            CustomerAddress = navigationParameters.GetValue<CustomerAddressInformationDTO>(Variables.Address);

            Account = CustomerAddress.ReferenceCode;
            Email = CustomerAddress.Email ?? string.Empty;
            MobileNumber = CustomerAddress.MobileNumber ?? string.Empty;
            PhoneNumber = CustomerAddress.PhoneNumber ?? string.Empty;
        }

        private async Task UpdateInformationAsync()
        {
            // Validation popups stop the flow first. Input identical to the baseline closes the
            // modal without a server call.
            if (!await ValidateInformation()) return;
            if (!CustomerInformationWasUpdated())
            {
                await _navigationService.PopModalAsync();
                return;
            }
            // The busy callbacks tie UpdateInformationProcessing to the running state, and
            // connection exceptions go to the shared handler.
            await ExcecuteFuncAsync(async () =>
            {
                // Only the request gets the email trimmed and lowercased; the bound Email property
                // keeps what the user typed.
                var updateCustomerInformation = new UpdateCustInformationRequestDTO
                {
                    CustomerAccount = Account,
                    CustomerId = CustomerAddress.CustomerId,
                    MobilePhone = MobileNumber,
                    FixedPhone = PhoneNumber,
                    Email = Email.Trim().ToLower(),
                    LocationIdentifier = CustomerAddress.LocationIdentifier,
                    CustomerAddressId = CustomerAddress.Id
                };

                var response = await _customerAddressService.UpdateInformation(updateCustomerInformation);

                if (response.IsValidResponse())
                {
                    // Set before the follow-up steps, so an exception in sync or refresh still
                    // leaves the view closable.
                    _allowCloseView = true;
                    // Clears CustomerHelper's stored update request by setting it to null once the
                    // server has accepted the change.
                    CustomerHelper.SetUpdateCustomerInformationRequest(null);

                    var branchOffice = await CustomerHelper.GetBranchOfficeAsync();
                    var syncCustomerAddressResponse = await _customerCacheService.Sync(branchOffice.Id); //Actualiza offline el nuevo correo, celular y/o teléfono
                    // A failed sync only shows a warning. The update still counts as successful
                    // and the flow continues.
                    if (!syncCustomerAddressResponse.Success)
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Direcciones", syncCustomerAddressResponse.Message); //Sincronización aviso
                    }

                    await _securityService.RefreshAccountAsync();
                    // TrackUser returns at once when the feature flag is off.
                    TrackUser();

                    await _deviceCommunicatorService.PopupAlertAsync("Actualizar Información", "Actualizado exitoso.");
                    await _navigationService.PopModalAsync();
                }
                else
                {
                    // The modal stays open after a failed update, but _allowCloseView lets the
                    // user close it without the unsaved-changes gate.
                    await _deviceCommunicatorService.PopupAlertAsync("Actualizar Información", "Algo pasó actualizando tu información. inténtalo nuevamente.");
                    _allowCloseView = true;
                }
            }, (isBusy) => UpdateInformationProcessing = isBusy
            , () => UpdateInformationProcessing, ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// Applies one of two rule sets and stops at the first failure with a popup. With the flag
        /// off, phone and mobile are optional but must have at least 7 and 10 characters when
        /// given, and the email must pass IsAnEmail. A phone of "12345" has 5 characters, so it is
        /// rejected.
        /// </summary>
        private async Task<bool> ValidateInformation()
        {
            if (FeaturesFlagService.UpdateCustomerDataModule.Equals(false))
            {
                if (!PhoneNumber.IsNullOrEmpty() && PhoneNumber.Length < 7)
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Actualizar Información", "El número de teléfono no es válido, por favor verifícalo.");
                    return false;
                }

                if (!Email.IsAnEmail())
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Actualizar Información", "El correo electrónico no es válido, por favor verifica tu correo.");
                    return false;
                }

                if (!MobileNumber.IsNullOrEmpty() && MobileNumber.Length < 10)
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Actualizar Información", "El número móvil no es válido, por favor verifícalo.");
                    return false;
                }

                return true;
            }
            // With the flag on, mobile and email are mandatory, and the mobile is checked with
            // IsAMobileNumber instead of a length test. The phone and email rules follow.
            if (MobileNumber.IsNullOrWhiteSpace() || Email.IsNullOrWhiteSpace())
            {
                await _deviceCommunicatorService.PopupAlertAsync("Actualizar Información", AppResources.UpdateCustomerInformation_RequiredData_Message);
                return false;
            }

            if (!MobileNumber.IsAMobileNumber())
            {
                await _deviceCommunicatorService.PopupAlertAsync("Actualizar Información", "El número móvil no es válido, por favor verifícalo.");
                return false;
            }

            if (!PhoneNumber.IsNullOrEmpty() && PhoneNumber.Length < 7)
            {
                await _deviceCommunicatorService.PopupAlertAsync("Actualizar Información", "El número de teléfono no es válido, por favor verifícalo.");
                return false;
            }

            if (!Email.IsAnEmail())
            {
                await _deviceCommunicatorService.PopupAlertAsync("Actualizar Información", "El correo electrónico no es válido, por favor verifica tu correo.");
                return false;
            }
            return true;
        }

        private void TrackUser()
        {
            if(FeaturesFlagService.UpdateCustomerDataModule.Equals(false)) return;

            // The mobile number gets a fixed +57 prefix, so 3001234567 is sent as +573001234567.
            var propiedadesUsuario = new AnalyticsParameters
            {
                { "customer_email", Email },
                { "customer_phone", $"+57{MobileNumber}" }
            };

            _applicationMonitoringService.TrackUserProperties(propiedadesUsuario);
        }

        /// <summary>
        /// With the flag on and no server answer yet, invalid input shows the validation popup and
        /// stays open. Valid but changed input shows a warning and stays open, and valid unchanged
        /// input closes. In all other cases the modal closes.
        /// </summary>
        private async Task CloseViewAsync()
        {
            await ExcecuteFuncAsync(async () =>
            {
                if (_allowCloseView.Equals(false) && FeaturesFlagService.UpdateCustomerDataModule)
                {
                    if (await ValidateInformation())
                    {
                        if (CustomerInformationWasUpdated())
                        {
                            await _deviceCommunicatorService.PopupAlertAsync("Actualizar Información", AppResources.UpdateCustomerInformation_CloseView_Message);
                            return;
                        }
                        await _navigationService.PopModalAsync();
                    }
                    return;
                }
                await _navigationService.PopModalAsync();
            });
        }

        private bool CustomerInformationWasUpdated()
        {
            bool HasChanged(string original, string updated) =>
                !string.Equals(original, updated, StringComparison.Ordinal) &&
                (updated.IsNotNullOrWhiteSpace() || original != null);

            var mobileChanged = HasChanged(CustomerAddress.MobileNumber, MobileNumber);
            var phoneChanged = HasChanged(CustomerAddress.PhoneNumber, PhoneNumber);
            var emailChanged = HasChanged(CustomerAddress.Email, Email);

            return mobileChanged || phoneChanged || emailChanged;
        }
        #endregion

        #region [ propiedades ]

        /// <summary>
        /// Starts as an empty DTO until NavigateParameters replaces it with the one from
        /// navigation.
        /// </summary>
        private CustomerAddressInformationDTO _customerAddress = new();
        public CustomerAddressInformationDTO CustomerAddress
        {
            get => _customerAddress;
            set => SetProperty(ref _customerAddress, value);
        }

        public string Account
        {
            get => _account;
            set => SetProperty(ref _account, value);
        }

        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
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

        public bool UpdateInformationProcessing
        {
            get => _updateInformationProcessing;
            set => SetProperty(ref _updateInformationProcessing, value);
        }

        public long LocationIdentifier
        {
            get => _locationIdentifier;
            set => SetProperty(ref _locationIdentifier, value);
        }
        #endregion
    }
}
