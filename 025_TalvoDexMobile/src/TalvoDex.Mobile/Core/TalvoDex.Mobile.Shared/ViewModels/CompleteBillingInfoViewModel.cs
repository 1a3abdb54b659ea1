/*
 * Drives a sign-up and billing-address screen that works in two modes, picked by whether the user
 * is already signed in. For a guest, it checks the identification with the sign-up service, fills
 * the name fields from the CIFIN data it returns, then registers the customer and their first
 * address. For a signed-in user, it takes identity data from the customer cache and only registers
 * a new address. Both modes share the state, city, neighborhood and street fields from
 * SignUpAddressViewModelBase and run the same ValidateDataAsync checks before saving. After
 * saving, they set the branch office through CustomerHelper.
 */
using AlertType = Evmeria.Mobile.Core.Enums.AlertType;
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using Evmeria.Core.Network.Entity;
using Evmeria.Mobile.Core.Enums;
using Evmeria.Mobile.Core.Interfaces;
using Controls.UserDialogs.Maui;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Windows.Input;
using ViewNames = TalvoDex.Mobile.Shared.Resources.ViewNames;
using IBranchOfficeService = TalvoDex.Core.FrontOffice.Interfaces.IBranchOfficeService;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    /// <summary>
    /// Adds to the base address form the personal, credential, consent and password-strength
    /// fields, plus the save flows that post them to the sign-up service.
    /// </summary>
    internal class CompleteBillingInfoViewModel : SignUpAddressViewModelBase
    {
		//SERVICES
		private readonly IAgreementCodeService _agreementCodeService;
		private readonly IBranchOfficeService _branchOfficeService;
        private readonly ISecurityService _securityService;
        private readonly IApplicationMonitoringService _applicationMonitoringService;
        private readonly ICustomerCacheService _customerCacheService;

        //COMMANDS
        public ICommand SaveCommand { get; }
        public ICommand HabeasDataCommand { get; }
        public ICommand TermsConditionsCommand { get; }
        public ICommand ValidateCustomerCommand { get; }
        public ICommand PrivacyPolicyCommand { get; }

        //OWN
        private bool _enableCommercialField;

        /// <summary>
        /// Text fields start as empty strings so the Trim, Length and emptiness checks in
        /// validation and request building have a value before the user types anything.
        /// </summary>
        private string _identification = string.Empty;
        private string _firstName = string.Empty;
        private string _secondName = string.Empty;
        private string _surname = string.Empty;
        private string _secondSurname = string.Empty;
        private string _mobileNumber = string.Empty;
        /// <summary>
        /// Starts true, so the name controls begin in the disabled state until something sets it
        /// otherwise.
        /// </summary>
        private bool _disableControlName = true;
        private string _email = string.Empty;
        private string _password = string.Empty;
        private bool _acceptTerms;
        private bool _receivePromotionalCommunications;
        /// <summary>
        /// Holds a fraction from 0 to 1 for the strength bar, set by SetStrongPasswordLevel as
        /// strength × 20 / 100.
        /// </summary>
        private decimal _strongPasswordLevel;
        private string _strongBarPasswordLabel = string.Empty;
        private Color _strongBarPasswordColor = Colors.Transparent;
        private decimal _latitude;
        private decimal _longitude;
        private string _postalCode = string.Empty;

        private bool _showPassword;
        private bool _emailNotValid;
        private string _agreementCode;
        private string _stateName = string.Empty;
        private string _cityName = string.Empty;
        private string _addressType;
        private bool _isDefaultStateAndCity;
        /// <summary>
        /// Starts true and is recomputed by ValidateCustomerAsync from the CIFIN names the service
        /// returns.
        /// </summary>
        private bool _disableFieldCifin = true;
        private string _identificationTypeLabel;
        /// <summary>
        /// Set by SetIsUserAuthenticated when the view appears, and read by validation and saving
        /// to choose between the guest flow and the signed-in flow.
        /// </summary>
        private bool _isUserAuthenticated;
        /// <summary>
        /// Identification must be one or more ASCII letters or digits with nothing else, checked in
        /// ValidateDataAsync for guests only.
        /// </summary>
        public string IdentificationRegex = @"^[0-9a-zA-Z]+$";

        /// <summary>
        /// The geographic, sign-up, customer and settings services go to the base class, which
        /// exposes the ones used here as _geographicLocationService and _customerSignUpService; the
        /// rest are kept in this class's own fields.
        /// </summary>
        public CompleteBillingInfoViewModel(ICustomerCacheService customerCacheService,
			ISecurityService securityService,
			IGeographicLocationService geographicLocationService,
            IApplicationMonitoringService applicationMonitoringService,
            ICustomerSignUpService customerSignUpService,
			IAgreementCodeService agreementCodeService,
			IBranchOfficeService branchOfficeService,
			ICustomerService customerService,
			ISettingsPublicService settingsPublicService)
			: base(customerService, geographicLocationService, customerSignUpService, settingsPublicService)
		{
			this._agreementCodeService = agreementCodeService;
            this._branchOfficeService = branchOfficeService;
            this._securityService = securityService;
            this._applicationMonitoringService = applicationMonitoringService;
            this._customerCacheService = customerCacheService;

            //INIT COMMANDS                        
            SaveCommand = new Command(async () => await SaveAsync());
            // ValidateCustomerCommand discards the bool result of ValidateCustomerAsync; only the
            // alerts, navigation and field updates it makes are seen through the command.
            ValidateCustomerCommand = new Command(async () => await ValidateCustomerAsync());            
            // The three legal-text commands open their configured URL in the system browser and do
            // not await it.
            HabeasDataCommand = new Command(() => Browser.OpenAsync(AppSettingsHelper.HabeasDataUrl));
            TermsConditionsCommand = new Command(() => Browser.OpenAsync(AppSettingsHelper.TermsConditionsUrl));
            PrivacyPolicyCommand = new Command(() => Browser.OpenAsync(AppSettingsHelper.PrivacyPolicyUrl));
        }

        /// <summary>
        /// Runs in this order: authentication first, because the last step depends on
        /// IsUserAuthenticated.
        /// </summary>
        public override async Task OnViewAppearingAsync()
        {
            await SetIsUserAuthenticated();
            // Runs before LoadStateAndCityByDefault, which looks up the stored state and city in
            // the States and Cities collections.
            await PopulateListBillingInfoB2CAsync();
            await LoadStateAndCityByDefault();

            // Only a signed-in user has cached customer data, so guests keep the fields they typed
            // or got from CIFIN.
            if (IsUserAuthenticated)
            {
                LoadCustomerInformation();
            }            
        }

        /// <summary>
        /// Title is reused as the heading of the save confirmation popup in SaveAsync.
        /// </summary>
        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            Title = navigationParameters.GetValue<string>(Variables.Title);
        }

        /// <summary>
        /// Returns false only when the identification is free to register, either with CIFIN names
        /// filled in or with blank names. Every stop case returns true: an unsuccessful payload
        /// with a message, an already registered customer, a failed response, or an exception.
        /// </summary>
        public async Task<bool> ValidateCustomerAsync()
        {
            // Each exit path hides this loading overlay before showing its alert or returning, so
            // the overlay does not stay over the popup.
            UserDialogs.Instance.ShowLoading("Un momento, estamos validando tu identificación.", MaskType.Black);

            try
            {
                // The request reads State.Id and City.Id, so a state and city must be selected
                // before this runs.
                CustomerSignUpValidationRequestDTO customerSignUpValidation = new() { Identification = Identification, IdentificationType = IdentificationType, StateId = State.Id, CityId = City.Id };
                Response<CustomerSignUpValidationResponseDTO> customerSignUpValidationResponse = await _customerSignUpService.ValidateCustomerAsync(customerSignUpValidation);

                // A service-side rejection with its own message is shown as is and ends the check
                // before the Exists and CIFIN branches are considered.
                if (customerSignUpValidationResponse.Data.Payload != null
                   && !customerSignUpValidationResponse.Data.Payload.Successful
                   && !customerSignUpValidationResponse.Data.Payload.Message.IsNullOrEmpty())
                {
                    UserDialogs.Instance.HideHud();
                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", customerSignUpValidationResponse.Data.Payload.Message);
                    return true;
                }

                // Only a response with no errors and a payload reaches the three outcomes below;
                // anything else falls through to the generic error alert.
                if (!customerSignUpValidationResponse.Data.HasErrors && customerSignUpValidationResponse.Data.Payload != null)
                {
                    if (customerSignUpValidationResponse.Data.Payload.Exists)
                    {
                        UserDialogs.Instance.HideHud();
                        await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Ya te encuentras registrado en nuestra plataforma, por favor ingresa con tu usuario y contraseña.");
                        // An existing customer is sent to the login screen as the new root page
                        // instead of going on with sign-up.
                        _navigationService.SetRootPage(ViewNames.LoginView);
                        return true;
                    }
                    else if (customerSignUpValidationResponse.Data.Payload.CIFINResponse != null)
                    {
                        // Null names from CIFIN become empty strings, so the later Trim and
                        // IsNullOrWhiteSpace checks do not meet nulls.
                        CIFINResponseDTO? cIFINResponse = customerSignUpValidationResponse.Data.Payload.CIFINResponse;
                        FirstName = cIFINResponse.Firstname ?? string.Empty;
                        SecondName = cIFINResponse.Secondname ?? string.Empty;
                        Surname = cIFINResponse.Surname ?? string.Empty;
                        SecondSurname = cIFINResponse.SecondSurname ?? string.Empty;
                        // True only when CIFIN gives a first name but a blank surname. Example:
                        // Firstname "ANA" and Surname null give true; both names present give
                        // false.
                        DisableFieldCifin = cIFINResponse.Firstname.IsNotNullOrWhiteSpace() && cIFINResponse.Surname.IsNullOrWhiteSpace();
                        UserDialogs.Instance.HideHud();
                        return false;
                    }
                    else
                    {
                        // Without CIFIN data, names typed earlier are cleared and the CIFIN flag
                        // goes back to its starting value of true.
                        FirstName = string.Empty;
                        SecondName = string.Empty;
                        Surname = string.Empty;
                        SecondSurname = string.Empty;
                        DisableFieldCifin = true;
                        UserDialogs.Instance.HideHud();
                        // Exists was already false when control reached this branch, so this
                        // returns false.
                        return customerSignUpValidationResponse.Data.Payload.Exists;
                    }
                }

                UserDialogs.Instance.HideHud();
                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Se presentó un error al validar tus datos, por favor inténtalo nuevamente.");
                return true;
            }
            catch (Exception ex)
            {
                // The error is reported to App Center with the class and method name as a
                // property, then the same generic alert as the failed-response path is shown.
                Crashes.TrackError(ex, new Dictionary<string, string> { { "CompleteBillingInfoViewModel", "ValidateCustomerAsync" } });
                UserDialogs.Instance.HideHud();
                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Se presentó un error al validar tus datos, por favor inténtalo nuevamente.");
                return true;
            }
        }

        /// <summary>
        /// Saving runs inside ExcecuteFuncAsync, with HandleConnectionException passed as the
        /// exception handler.
        /// </summary>
        public async Task SaveAsync()
        {
            await ExcecuteFuncAsync(async () =>
            {
                // A failed check has already shown its own alert, so this just stops.
                if (!await ValidateDataAsync())
                {
                    return;
                }

                // Nothing is saved unless the user taps Aceptar; the actual save runs inside
                // acceptCallback.
                await _deviceCommunicatorService.PopupAlertAsync(Title, "Vamos a registrar tu información, deseas continuar?",
                    acceptButtonText: "Aceptar", 
                    cancelButtonText: "Cancelar", 
                    alertType: AlertType.Success,
                    acceptCallback: async () =>
                {
                    // Signed-in users add an address to their existing account; guests create the
                    // account and its address together.
                    if (IsUserAuthenticated)
                    {
                        await SaveAddressAsync();
                    }
                    else
                    {
                        await SaveCustomerAndAddressAsync();
                    }
                }, textAlignment: Microsoft.Maui.TextAlignment.Center);                
                
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// Checks fields in a fixed order and stops at the first failure, after showing one alert
        /// that names the missing or invalid data. Returns true only after every check for the
        /// current mode passes.
        /// </summary>
        private async Task<bool> ValidateDataAsync()
        {
            bool success = false;

            // Signed-in users are not asked for identification, mobile, email or password, because
            // SaveAddressAsync takes those from the customer cache.
            if (this.IsUserAuthenticated)
            {
                if (FirstName.IsNullOrWhiteSpace() || Surname.IsNullOrWhiteSpace())
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Direcciones", "Escribe tus nombre(s) y apellido(s).");
                    return success;
                }

                // Both selections must hold a non-empty Guid; the guest branch makes the same
                // check further down.
                if (City.Id == Guid.Empty || State.Id == Guid.Empty)
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Direcciones", "Debes seleccionar el Departamento y la Ciudad.");
                    return success;
                }

                if (!ValidAddressFields())
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Direcciones", "Escribe tu dirección.");
                    return success;
                }

                if (!ValidNeighborhoodFields())
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Direcciones", "Debes seleccionar o escribir tu barrio.");
                    return success;
                }

                if (AddressType.IsNullOrWhiteSpace())
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Direcciones", $"Escribe como quieres guardar la dirección:{Environment.NewLine}Ejemplo: Casa, Oficina, etc.");
                    return success;
                }

                if (!AcceptTerms)
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "No olvides aceptar los Términos y Condiciones.");
                    return success;
                }
            }
            else
            {
                // Runs only when EnableCommercialField is on, and checks mobile, identification
                // type and identification before the general required-field check below.
                if (EnableCommercialField && (MobileNumber.IsNullOrEmpty() || IdentificationType?.Id == Guid.Empty || Identification.IsNullOrEmpty()))
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "La siguiente información es necesaria (Tipo de identificación, Número de identificación, Teléfono móvil y Razón social).");
                    return success;
                }

                // Length 10 means exactly ten characters. For example, "3001234567" passes, while
                // "300123456" or "+573001234567" fail.
                if (EnableCommercialField && !MobileNumber.Length.Equals(10))
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "El número móvil debe ser de 10 dígitos.");
                    return success;
                }

                // IdentificationType?.Id == Guid.Empty is false when no type is selected at all,
                // so this test catches only a selected type whose Id is Guid.Empty.
                if (FirstName.IsNullOrWhiteSpace() || Surname.IsNullOrWhiteSpace() || MobileNumber.IsNullOrEmpty() || IdentificationType?.Id == Guid.Empty || Identification.IsNullOrEmpty())
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "La siguiente información es necesaria (Tipo de identificación, Número de identificación, Nombre, Apellido, Teléfono móvil).");
                    return success;
                }

                // Built from the public IdentificationRegex field each time. For example,
                // "1020304050" matches, while "1.020.304" or "AB 12" fail because of the dot or
                // space.
                Regex? r = new Regex(IdentificationRegex);

                if (!r.IsMatch(Identification))
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "El número de identificación no puede contener espacios o caracteres especiales.");
                    return success;
                }

                if (!MobileNumber.Length.Equals(10))
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "El número móvil debe ser de 10 dígitos.");
                    return success;
                }

                // Both fields are only tested for being non-empty here; the email format and
                // password rules are checked further down.
                if (Email.IsNullOrEmpty() || Password.IsNullOrEmpty())
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "La siguiente información es necesaria (Correo electrónico, Contraseña y no olvides confirmarla).");
                    return success;
                }

                if (!Email.IsAnEmail())
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "El correo ingresado no es valido, verificalo e intenta nuevamente.");
                    return success;
                }

                if (City.Id == Guid.Empty || State.Id == Guid.Empty)
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Debes seleccionar el Departamento y Ciudad de tu dirección.");
                    return success;
                }

                if (!ValidAddressFields())
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Escribe tu dirección.");
                    return success;
                }

                if (!ValidNeighborhoodFields())
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Debes seleccionar o escribir tu barrio.");
                    return success;
                }

                if (AddressType.IsNullOrWhiteSpace())
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Direcciones", $"Escribe como quieres guardar la dirección:{Environment.NewLine}Ejemplo: Casa, Oficina, etc.");
                    return success;
                }

                if (!AcceptTerms)
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "No olvides aceptar los Términos y Condiciones.");
                    return success;
                }

                // The password is trimmed before the helper checks it with the given settings; the
                // alert below tells the user what the rules are.
                if (!PasswordSecurityCheckHelper.IsValidPassword(Password.Trim(), 8, 4, false, true, true, true))
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "En la contraseña debes tener en cuenta: Caracteres alfanuméricos, Mayúsculas, minúsculas y debe tener como mínimo 8 caracteres.");
                    return success;
                }
            }

            // SetAddressFormatted is called only once all checks pass, just before the method
            // reports success.
            SetAddressFormatted();
            success = true;
            return success;
        }

        /// <summary>
        /// Adds an address for the signed-in customer: it finds the branch office for the selected
        /// city, builds the request from the form and the customer cache, and after success
        /// refreshes the cache, account and stored address before closing the modal.
        /// </summary>
        private async Task SaveAddressAsync()
        {
            // Cities with branch offices are fetched for the selected state, so the branch office
            // always comes from the city the user picked.
            Response<CityWithBranchOfficeCollectionResponseDTO> cityWithBranchOfficeResponse = await _geographicLocationService.GetAllCitiesWithBranchOfficeAsync(new() { StateId = State.Id });

            // An error, an unsuccessful payload, or an empty city list all stop the save, with the
            // service message if there is one or a default text.
            if (cityWithBranchOfficeResponse.Data.HasErrors
                 || !cityWithBranchOfficeResponse.Data.Payload.Successful
               || cityWithBranchOfficeResponse.Data.Payload.EntityCollection.Count == 0)
            {
                string message = cityWithBranchOfficeResponse.Data.Payload.Message.IsNullOrEmpty() ? "Inténtalo nuevamente, no fue posible obtener las ciudades con puntos de venta." : cityWithBranchOfficeResponse.Data.Payload.Message;
                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", message);
                return;
            }

            ICollection<CityWithBranchOfficeDTO> citiesWithBranch = cityWithBranchOfficeResponse.Data.Payload.EntityCollection;
            // Takes the first entry whose CityId equals the selected City.Id; BranchOfficeId and
            // BranchOfficeReferenceCode below are read from it.
            CityWithBranchOfficeDTO? cityWithBranchOffice = citiesWithBranch.Where(c => c.CityId.Equals(City.Id)).FirstOrDefault();
            // The cached customer supplies the id, email, phone, business unit, identification and
            // client IP sent with the address.
            CustomerActiveInformationDTO customer = _customerCacheService.Get();

            // A neighborhood that RequiresUserDefinition is sent only as its typed name in upper
            // case with an empty id and code; otherwise the id and code are sent. A street type
            // that RequiresNomenclature blanks all four street parts, leaving Address and
            // Complement to carry the location.
            SignUpAddressB2CRequestDTO signUpAddressB2CRequest = new()
            {
                BranchOfficeId = cityWithBranchOffice.BranchOfficeId,
                BranchOfficeReferenceCode = cityWithBranchOffice.BranchOfficeReferenceCode,
                CustomerId = customer.BasicInformation.Id,

                SaveAddressAs = AddressType.Trim(),

                NeighborhoodId = Neighborhood.RequiresUserDefinition ? Guid.Empty : Neighborhood.Id,
                Neighborhood = Neighborhood.RequiresUserDefinition ? string.Empty : Neighborhood.Code,
                NeighborhoodName = Neighborhood.RequiresUserDefinition ? NeighborhoodNewName.Trim().ToUpper() : string.Empty,

                Complement = Complement.Trim(),
                StreetType = StreetType.RequiresNomenclature ? string.Empty : StreetType.Extra1.Trim(),
                Street = StreetType.RequiresNomenclature ? string.Empty : StreetNumber.Trim(),
                StreetIntersection = StreetType.RequiresNomenclature ? string.Empty : SideLineNumber.Trim(),
                StreetNumber = StreetType.RequiresNomenclature ? string.Empty : SideLine.Trim(),

                Address = Address.Trim(),
                PostalCode = PostalCode,
                Longitude = (double)Longitude,
                Latitude = (double)Latitude,
                FirstName = FirstName.Trim(),
                Surname = Surname.Trim(),
                SecondName = SecondName.Trim(),
                SecondSurname = SecondSurname.Trim(),
                ReceivePromotionalCommunications = ReceivePromotionalCommunications,
                AcceptTerms = AcceptTerms,

                ClientIpaddress = customer.BasicInformation.ClientIpaddress,

                //CAMPOS NO HIDRATADOS PARA EVITAR LAS VALIDACIONES DE CAMPOS HABILITADOS PENDIENTES EN EL SERVICIO
                Email = customer.BasicInformation.Email,
                MobileNumber = customer.BasicInformation.PhoneNumber,
                BusinessUnitId = customer.BasicInformation.BusinessUnitId,
                Identification = customer.BasicInformation.Identification,
                IdentificationType = customer.BasicInformation.IdentificationType.Name,
                IdentificationTypeId = customer.BasicInformation.IdentificationType.Id,
                StateId = State.Id,
                CityId = City.Id
            };

            // Only a response with no errors and a successful payload counts as saved; anything
            // else shows the service message or a default text.
            Response<SignUpAddressB2CResponseDTO> addressResponse = await _customerSignUpService.SignUpAddressB2CAsync(signUpAddressB2CRequest);

            #region RESPONSE
            if (!addressResponse.Data.HasErrors && addressResponse.Data.Payload.Successful)
            {
                _applicationMonitoringService.TrackAddress(City.Name, State.Name, signUpAddressB2CRequest);

                // The branch office list is searched for the id picked above, and CustomerHelper
                // stores it under NewJourneyWithoutSignIn only if it is found.
                var branches = await _branchOfficeService.GetBranchOffices();
                BranchOfficeDTO? policy = branches.Where(b => b.Id.Equals(cityWithBranchOffice.BranchOfficeId)).FirstOrDefault();
                if (policy != null)
                {
                    CustomerHelper.SetBranchOffice(new BranchOffice { Id = policy.Id, AlternativeName = policy.AlternativeName, Description = policy.Description, Name = policy.Name }, Variables.NewJourneyWithoutSignIn);
                }

                // The cache is synced for the new branch office; a failed sync shows its message
                // but does not stop the steps below.
                SyncCustomerResponse syncCustomerResponse = await _customerCacheService.Sync(cityWithBranchOffice.BranchOfficeId);

                if (!syncCustomerResponse.Success)
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Direcciones", syncCustomerResponse.Message);
                }

                // The account refresh runs before the success popup, then the first address from
                // the synced data is stored.
                await _securityService.RefreshAccountAsync();
                await _deviceCommunicatorService.PopupAlertAsync("Direcciones", "Tu información ha sido guardada correctamente!.");

                // Reads Addresses from the sync result whether or not the sync succeeded; only a
                // non-null first address is stored.
                CustomerAddressInformationDTO? customerAddress = syncCustomerResponse.CustomerActiveInformation.Addresses.FirstOrDefault();

                if (customerAddress != null)
                {
                    await CustomerHelper.SetAddressAsync(customerAddress);
                }

                // The screen was shown as a modal, so success closes it and returns to the screen
                // that opened it.
                await _navigationService.PopModalAsync();
            }
            else
            {
                string message = addressResponse.Data.Payload.Message.IsNullOrEmpty() ? "Algo pasó al registrar tu información. inténtalo nuevamente." : addressResponse.Data.Payload.Message;
                await _deviceCommunicatorService.PopupAlertAsync("Direcciones", message);
            }
            #endregion
        }

        /// <summary>
        /// For guests: after SaveCustomerAsync succeeds, reminds the user which login name to use,
        /// then opens account activation with the typed credentials.
        /// </summary>
        private async Task SaveCustomerAndAddressAsync()
        {
            if (await SaveCustomerAsync())
            {
                // With IsComercialInformation on, the login name is the identification number;
                // otherwise it is the email.
                string message = IsComercialInformation ? $"Recuerda que tu nombre de usuario es el número de identificación registrado." : $"Recuerda que tu nombre de usuario es el correo electrónico registrado.";
                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", message);
                // UserName and Password are normalized the same way as in the sign-up request
                // (email trimmed and lower-cased, password trimmed), so activation gets the
                // credentials that were registered.
                var accountActivation = new AccountActivation
                {
                    UserName = Email.Trim().ToLower(),
                    Password = Password.Trim(),
                    IsCheckout = true
                };

                await _navigationService.NavigateToModalAsync(ViewNames.ActivateAccountNewJourneyView, new NavigationParameters { { Variables.AccountActivation, accountActivation } });
            }
        }

        /// <summary>
        /// Registers a new customer and then, if the service returns a customer id, their address.
        /// Returns true once the sign-up itself succeeds, even if the address step then shows an
        /// error.
        /// </summary>
        private async Task<bool> SaveCustomerAsync()
        {
            // IsBusy stays on for the whole method and is cleared in finally, on both the success
            // and error paths.
            IsBusy = true;

            try
            {
                // Uses the same city-with-branch-office lookup as SaveAddressAsync, but returns
                // false so no activation screen follows.
                Response<CityWithBranchOfficeCollectionResponseDTO> cityWithBranchOfficeResponse = await _geographicLocationService.GetAllCitiesWithBranchOfficeAsync(new() { StateId = State.Id });

                if (cityWithBranchOfficeResponse.Data.HasErrors
                  || !cityWithBranchOfficeResponse.Data.Payload.Successful
                  || cityWithBranchOfficeResponse.Data.Payload.EntityCollection.Count == 0)
                {
                    var message = cityWithBranchOfficeResponse.Data.Payload.Message.IsNullOrEmpty() ? "Inténtalo nuevamente, no fue posible obtener las ciudades con puntos de venta." : cityWithBranchOfficeResponse.Data.Payload.Message;
                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", message);
                    return false;
                }

                ICollection<CityWithBranchOfficeDTO> citiesWithBranch = cityWithBranchOfficeResponse.Data.Payload.EntityCollection;
                CityWithBranchOfficeDTO? cityWithBranchOffice = citiesWithBranch.Where(c => c.CityId.Equals(City.Id)).FirstOrDefault();

                // The device IP addresses are sent as JSON in ClientIpaddress and copied into the
                // address request later.
                DeviceIPAddressCollection ipAddressCollection = await _deviceCommunicatorService.GetIPAddressesAsync();

                // The state and city are sent both as Id and Code, and identification as type Id
                // and ReferenceCode; the email is lower-cased and every text field is trimmed.
                SignUpB2CRequestDTO signUpRequest = new()
                {
                    IdentificationTypeId = IdentificationType.Id,
                    IdentificationType = IdentificationType.ReferenceCode,
                    Identification = Identification.Trim(),
                    FirstName = FirstName.Trim(),
                    SecondName = SecondName.Trim(),
                    Surname = Surname.Trim(),
                    SecondSurname = SecondSurname.Trim(),
                    MobileNumber = MobileNumber.Trim(),

                    State = State.Code,
                    StateId = State.Id,
                    CityId = City.Id,
                    City = City.Code,

                    BranchOfficeId = cityWithBranchOffice.BranchOfficeId,
                    BranchOfficeReferenceCode = cityWithBranchOffice.BranchOfficeReferenceCode,

                    Email = Email.Trim().ToLower(),
                    Password = Password.Trim(),
                    AgreementCode = AgreementCode,
                    ClientIpaddress = ipAddressCollection.ToJSON(),
                    ClientImei = "",
                    ReceivePromotionalCommunications = ReceivePromotionalCommunications,
                    AcceptTerms = AcceptTerms
                };

                // An agreement code is checked only when the user entered one; an empty code skips
                // the check and leaves BusinessUnitId and AgreementCodeId unset.
                if (!signUpRequest.AgreementCode.IsNullOrEmpty())
                {
                    AgreementCodeDTO agreementCode = new()
                    {
                        UserCode = signUpRequest.AgreementCode
                    };

                    Response<AgreementCodeResponseDTO> agreementCodeResponse = await _agreementCodeService.ValidateAgreementCodeAsync(agreementCode);
                    // If the check fails at the transport level or has no payload, sign-up goes on
                    // without business unit or agreement code ids; only an explicit unsuccessful
                    // payload stops it.
                    if (!agreementCodeResponse.Data.HasErrors && agreementCodeResponse.Data.Payload != null)
                    {
                        if (!agreementCodeResponse.Data.Payload.Successful)
                        {
                            await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", agreementCodeResponse.Data.Payload.Message);
                            return false;
                        }

                        // The first returned agreement code supplies both the business unit and
                        // the agreement code id.
                        signUpRequest.BusinessUnitId = agreementCodeResponse.Data.Payload.AgreementCodes.First().BusinessUnitId;
                        signUpRequest.AgreementCodeId = agreementCodeResponse.Data.Payload.AgreementCodes.First().Id;
                    }
                }

                // Errors, a null payload and an unsuccessful payload are all reported through
                // DisplayErroMessageAsync and return false.
                Response<SignUpB2CResponseDTO> signUpResponse = await _customerSignUpService.SignUpB2CAsync(signUpRequest);

                if (!signUpResponse.Data.HasErrors && signUpResponse.Data.Payload != null)
                {
                    if (signUpResponse.Data.Payload.Successful)
                    {
                        // An empty CustomerId skips the address step but still counts as a
                        // successful sign-up below.
                        if (!signUpResponse.Data.Payload.CustomerId.Equals(Guid.Empty))
                        {
                            // Most values are copied from the sign-up request so the address is
                            // stored under the same identity, branch office and consents; the
                            // neighborhood and street rules are the same as in SaveAddressAsync.
                            SignUpAddressB2CRequestDTO signUpAddressB2CRequest = new()
                            {
                                CustomerId = signUpResponse.Data.Payload.CustomerId,
                                AgreementCodeId = signUpRequest.AgreementCodeId,
                                AgreementCode = signUpRequest.AgreementCode,
                                BusinessUnitId = signUpRequest.BusinessUnitId,
                                Password = signUpRequest.Password,

                                Email = signUpRequest.Email,

                                BranchOfficeId = signUpRequest.BranchOfficeId,
                                BranchOfficeReferenceCode = signUpRequest.BranchOfficeReferenceCode,

                                StateId = signUpRequest.StateId,
                                State = signUpRequest.State,
                                CityId = signUpRequest.CityId,
                                City = signUpRequest.City,

                                MobileNumber = signUpRequest.MobileNumber,
                                FirstName = signUpRequest.FirstName,
                                SecondName = signUpRequest.SecondName,
                                Surname = signUpRequest.Surname,
                                SecondSurname = signUpRequest.SecondSurname,

                                IdentificationTypeId = signUpRequest.IdentificationTypeId,
                                IdentificationType = signUpRequest.IdentificationType,
                                Identification = signUpRequest.Identification,

                                ReceivePromotionalCommunications = signUpRequest.ReceivePromotionalCommunications,
                                AcceptTerms = signUpRequest.AcceptTerms,

                                ClientIpaddress = signUpRequest.ClientIpaddress,
                                ClientImei = signUpRequest.ClientImei,

                                CustomerReferenceCode = signUpRequest.CustomerReferenceCode,
                                SystemDefId = signUpRequest.SystemDefId,

                                SaveAddressAs = AddressType.Trim(),

                                NeighborhoodId = Neighborhood.RequiresUserDefinition ? Guid.Empty : Neighborhood.Id,
                                Neighborhood = Neighborhood.RequiresUserDefinition ? string.Empty : Neighborhood.Code,
                                NeighborhoodName = Neighborhood.RequiresUserDefinition ? NeighborhoodNewName.Trim().ToUpper() : string.Empty,

                                Complement = Complement.Trim(),
                                StreetType = StreetType.RequiresNomenclature ? string.Empty : StreetType.Extra1.Trim(),
                                Street = StreetType.RequiresNomenclature ? string.Empty : StreetNumber.Trim(),
                                StreetIntersection = StreetType.RequiresNomenclature ? string.Empty : SideLineNumber.Trim(),
                                StreetNumber = StreetType.RequiresNomenclature ? string.Empty : SideLine.Trim(),

                                Address = Address.Trim(),
                                PostalCode = PostalCode,
                                Longitude = (double)Longitude,
                                Latitude = (double)Latitude
                            };

                            var addressResponse = await _customerSignUpService.SignUpAddressB2CAsync(signUpAddressB2CRequest);

                            // If the address fails, the error is shown and reported, but the
                            // branch office is not set and the method still returns true.
                            if (!addressResponse.Data.HasErrors && addressResponse.Data.Payload.Successful)
                            {
                                _applicationMonitoringService.TrackAddress(City.Name, State.Name, signUpAddressB2CRequest);

                                var branches = await _branchOfficeService.GetBranchOffices();
                                BranchOfficeDTO? policy = branches.Where(b => b.Id.Equals(cityWithBranchOffice.BranchOfficeId)).FirstOrDefault();
                                if (policy != null)
                                {
                                    CustomerHelper.SetBranchOffice(new BranchOffice { Id = policy.Id, AlternativeName = policy.AlternativeName, Description = policy.Description, Name = policy.Name }, Variables.NewJourneyWithoutSignIn);
                                }
                            }
                            else
                            {
                                await DisplayErroMessageAsync(addressResponse.ToJSON(), addressResponse.Data?.Payload?.Message);
                            }
                        }

                        // The sign-up is tracked with the registered email for every successful
                        // sign-up, whether or not an address was saved.
                        _applicationMonitoringService.TrackSignUp(signUpRequest.Email, Variables.NewJourneyWithoutSignIn);

                        return true;
                    }
                    else
                    {
                        await DisplayErroMessageAsync(signUpResponse.ToJSON(), signUpResponse.Data?.Payload?.Message);
                        return false;
                    }
                }
                else
                {
                    await DisplayErroMessageAsync(signUpResponse.ToJSON(), signUpResponse.Data?.Payload?.Message);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Unexpected errors are sent to App Center, then the full exception text is
                // reported through DisplayErroMessageAsync; an empty message there means the user
                // sees the default text.
                Crashes.TrackError(ex, new Dictionary<string, string> { { "CompleteBillingInfoViewModel", "SaveCustomerAsync" } });
                await DisplayErroMessageAsync(ex.GetFullExceptionMessage(), string.Empty);
                return false;
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Wraps the raw response JSON or exception text in an Exception only to report it to App
        /// Center, then shows the service message or a default text to the user.
        /// </summary>
        private async Task DisplayErroMessageAsync(string payload, string message)
        {
            Exception ex = new(payload);
            // The property value names SaveCustomerAsync, the only caller of this method in this
            // class.
            Crashes.TrackError(ex, new Dictionary<string, string> { { "CompleteBillingInfoViewModel", "SaveCustomerAsync" } });
            string error = message.IsNullOrEmpty() ? "Algo pasó al registrar tu información, por favor inténtalo nuevamente." : message;
            await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", error);
        }

        /// <summary>
        /// Fills in the state, city and neighborhoods from the stored location of an unregistered
        /// user, unless a state and city with non-empty ids are already selected.
        /// </summary>
        private async Task LoadStateAndCityByDefault()
        {
            if (State != null && !State.Id.Equals(Guid.Empty) && City != null && !City.Id.Equals(Guid.Empty))
            {
                return;
            }

            // Defaults apply only when the stored location has both a state and a city; otherwise
            // IsDefaultStateAndCity is cleared.
            var location = CustomerHelper.GetUnregisteredUserLocation();
            if (location != null && location.State != null && location.City != null)
            {
                if (location.State.Id != Guid.Empty)
                {
                    // The cities for the stored state are loaded first so the Cities lookup below
                    // can find the stored city.
                    await GetCitiesByStatesIdAsync(location.State.Id);
                }

                // If the stored ids are not in States or Cities, State or City becomes null; the
                // names below then become null too and the neighborhood load is skipped.
                State = States.Where(s => s.Id.Equals(location.State.Id)).FirstOrDefault();
                City = Cities.Where(c => c.Id.Equals(location.City.Id)).FirstOrDefault();
                IsDefaultStateAndCity = true;
                StateName = State?.Name;
                CityName = City?.Name;

                if (City != null && !City.Id.Equals(Guid.Empty))
                {
                    await GetNeighborhoodsAsync(City.Id);
                }                
            }
            else
            {
                IsDefaultStateAndCity = false;
            }
        }

        /// <summary>
        /// Copies the identity type label and number from the customer cache, then fills each empty
        /// name field from CompoundName, leaving any name already filled, such as by CIFIN,
        /// unchanged.
        /// </summary>
        private void LoadCustomerInformation()
        {
            CustomerActiveInformationDTO customerActiveInformationDTO = _customerCacheService.Get();
            
            if (customerActiveInformationDTO != null && customerActiveInformationDTO.BasicInformation != null)
            {
                IdentificationTypeLabel = customerActiveInformationDTO.BasicInformation.IdentificationType?.Name;
                Identification = customerActiveInformationDTO.BasicInformation.Identification;
                // CompoundName is expected as four parts split by semicolons. For example,
                // "ANA;MARIA;PEREZ;GOMEZ" gives first name ANA, second name MARIA, surname PEREZ
                // and second surname GOMEZ.
                var arraySplit = customerActiveInformationDTO.BasicInformation.CompoundName.Split(';');
                
                // With fewer than four parts, no name is filled in, but the identification values
                // set above stay set.
                if(arraySplit.Length < 4)
                {
                    return;
                }
                
                FirstName = FirstName.IsNullOrEmpty() ? arraySplit[0] : FirstName;
                SecondName = SecondName.IsNullOrEmpty() ? arraySplit[1] : SecondName;
                Surname = Surname.IsNullOrEmpty() ? arraySplit[2] : Surname;
                SecondSurname = SecondSurname.IsNullOrEmpty() ? arraySplit[3] : SecondSurname;
            }
        }

        /// <summary>
        /// Maps the helper's strength score to a bar color, a fill fraction and a label. Example:
        /// strength 5 gives green, 1.0 and "Fuerte"; 3 gives orange, 0.6 and "Medio"; 1 gives red,
        /// 0.2 and "Debil"; 0 gives red, 0 and "Muy debil".
        /// </summary>
        public void SetStrongPasswordLevel(string password)
        {
            var strength =  PasswordSecurityCheckHelper.GetPasswordStrength(password);

            StrongBarPasswordColor = strength == 5 ? Colors.Green : strength == 4 ? Colors.Blue : strength > 1 ? Colors.Orange : Colors.Red;            
            StrongPasswordLevel = (decimal)strength * 20 / 100;            
            StrongPasswordLabel = strength == 5 ? "Fuerte" : strength == 4 ? "Buena" : strength > 1 ? "Medio" : strength > 0 ? "Debil" : "Muy debil";
        }

        /// <summary>
        /// Asks before changing the default state or city and returns the flag set by the accept
        /// callback, read once the awaited popup call has returned.
        /// </summary>
        public async Task<bool> ValidateChangeStateAndCityDefault()
        {
            bool changeAccepted = false;

            await ExcecuteFuncAsync(async () =>
            {
                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Vas a cambiar de Departamento o Ciudad y esto recarga la tienda. Deseas continuar? ",
                    acceptButtonText: "Aceptar",
                    cancelButtonText: "Cancelar",
                    alertType: AlertType.Success,
                    acceptCallback: () => {
                        changeAccepted = true;
                    }, textAlignment: Microsoft.Maui.TextAlignment.Center);
            }, TalvoDex.Mobile.Shared.Helpers.ExceptionHandlerHelper.HandleConnectionException);

            return changeAccepted;
        }

        /// <summary>
        /// Shows an alert and returns false when the state or city is null or has an empty id.
        /// </summary>
        public async Task<bool> ValidateStateAndCitySelected()
        {
            if (State == null || State.Id.Equals(Guid.Empty)
                || City == null || City.Id.Equals(Guid.Empty))
            {
                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Debes seleccionar el Departamento y la Ciudad.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Must run before LoadCustomerInformation or any save, since they branch on
        /// IsUserAuthenticated.
        /// </summary>
        public async Task SetIsUserAuthenticated()
        {
            IsUserAuthenticated = await _securityService.IsAuthenticatedAsync();
        }

        #region PROPERTIES

        public string Identification
        {
            get => _identification;
            set => SetProperty(ref _identification, value);
        }

        public string FirstName
        {
            get => _firstName;
            set => SetProperty(ref _firstName, value);
        }

        public string SecondName
        {
            get => _secondName;
            set => SetProperty(ref _secondName, value);
        }

        public string Surname
        {
            get => _surname;
            set => SetProperty(ref _surname, value);
        }

        public string SecondSurname
        {
            get => _secondSurname;
            set => SetProperty(ref _secondSurname, value);
        }

        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        public bool AcceptTerms
        {
            get => _acceptTerms;
            set => SetProperty(ref _acceptTerms, value);
        }

        public bool ReceivePromotionalCommunications
        {
            get => _receivePromotionalCommunications;
            set => SetProperty(ref _receivePromotionalCommunications, value);
        }

        public decimal StrongPasswordLevel
        {
            get => _strongPasswordLevel;
            set => SetProperty(ref _strongPasswordLevel, value);
        }

        public Color StrongBarPasswordColor 
        { 
            get => _strongBarPasswordColor;
            set => SetProperty(ref _strongBarPasswordColor, value);
        }

        /// <summary>
        /// Backed by the _strongBarPasswordLabel field, and set only by SetStrongPasswordLevel.
        /// </summary>
        public string StrongPasswordLabel
        {
            get => _strongBarPasswordLabel;
            set => SetProperty(ref _strongBarPasswordLabel, value);
        }

        public bool EmailNotValid
        {
            get => _emailNotValid;
            set => SetProperty(ref _emailNotValid, value);
        }

        public string AgreementCode
        {
            get => _agreementCode;
            set => SetProperty(ref _agreementCode, value);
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

        public string MobileNumber
        {
            get => _mobileNumber;
            set => SetProperty(ref _mobileNumber, value);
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

        public bool ShowPassword
        {
            get => _showPassword;
            set => SetProperty(ref _showPassword, value);
        }
        
        public string DefaultReferenceCodeNIT { get; set; } //Identificacion predeterminada Empresa
        /// <summary>
        /// A plain auto-property with no change notification; it chooses the login-name reminder
        /// and both watermark texts.
        /// </summary>
        public bool IsComercialInformation { get; set; }

        public bool EnableCommercialField
        {
            get => _enableCommercialField;
            set => SetProperty(ref _enableCommercialField, value);
        }
        public bool DisableControlName
        {
            get => _disableControlName;
            set => SetProperty(ref _disableControlName, value);
        }

        public bool DisableFieldCifin
        {
            get => _disableFieldCifin;
            set => SetProperty(ref _disableFieldCifin, value);
        }

        /// <summary>
        /// Without IsComercialInformation the email field says it is the user name; with it, the
        /// identification field says so instead.
        /// </summary>
        public string WatermarkTextUsername
        {
            get =>  !IsComercialInformation ? $" * Email (este será el nombre usuario)" : $"* Email";
        }

        public string WatermarkTextIdentification
        {
            get => !IsComercialInformation ? $"* No. de Identificación sin dígito de verificacíon" : $"* Identificación (este será el nombre usuario)";
        }

        public string AddressType
        {
            get => _addressType;
            set => SetProperty(ref _addressType, value);
        }

        public bool IsDefaultStateAndCity
        {
            get => _isDefaultStateAndCity;
            set => SetProperty(ref _isDefaultStateAndCity, value);
        }

        public string IdentificationTypeLabel
        {
            get => _identificationTypeLabel;
            set => SetProperty(ref _identificationTypeLabel, value);
        }

        /// <summary>
        /// Raises a change notification when set, so bound views can react to the mode chosen in
        /// SetIsUserAuthenticated.
        /// </summary>
        public bool IsUserAuthenticated 
        { 
            get => _isUserAuthenticated; 
            set => SetProperty(ref _isUserAuthenticated, value); 
        }
        #endregion PROPERTIES
    }
}
