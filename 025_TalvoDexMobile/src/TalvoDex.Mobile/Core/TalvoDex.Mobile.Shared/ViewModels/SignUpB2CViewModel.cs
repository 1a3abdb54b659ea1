/*
 * Runs a consumer sign-up form: it holds the bound field values, validates them on the device,
 * checks the identification with the sign-up service, and then submits the registration.
 * ValidateCustomerAsync sets IsValidIdentification and may prefill the four name fields from the
 * CIFIN data in the response. FinishOperationAsync goes ahead only when ValidateRequiredFields
 * passes and IsValidIdentification is already true. It then runs SaveCustomerAsync, which resolves
 * the branch office for the chosen city, optionally validates an agreement code, posts the request
 * and, on success, makes the activation view the new root. State, City, IdentificationType and the
 * navigation, dialog and location services come from the base class.
 */
using System.Runtime.InteropServices;
using System.Windows.Input;
using Microsoft.Maui.Graphics;
using Controls.UserDialogs.Maui;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using Microsoft.AppCenter.Crashes;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using TalvoDex.Mobile.Resources.Helpers;
using Evmeria.Core.Extensions;
using Evmeria.Core.Api;
using Evmeria.Core.Network.Entity;
using System.Text.RegularExpressions;
using Evmeria.Core.Mvvm;
using Constants = TalvoDex.Mobile.Services.Constants;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    /// <summary>
    /// View model for sign up b2c view.
    /// </summary>
    internal class SignUpB2CViewModel : SignUpAddressViewModelBase
    {
        // services
        private readonly IApplicationMonitoringService _applicationMonitoringService;
        private readonly IAgreementCodeService _agreementCodeService;

        // class variables 
        private bool _showPassword;
        /// <summary>
        /// Backing fields for bindable properties; each setter goes through SetProperty so the view
        /// is notified of changes.
        /// </summary>
        private bool _acceptTerms;
        private bool _receivePromotionalCommunications;
        private decimal _strongPasswordLevel;
        private string _agreementCode;
        /// <summary>
        /// This class never assigns the email flag; it only reads it in ValidateRequiredFields,
        /// which rejects the form while it is false.
        /// </summary>
        private bool _isEmailValid;
        /// <summary>
        /// Gate for FinishOperationAsync; only ValidateCustomerAsync sets it.
        /// </summary>
        private bool _isValidIdentification;

        #region Commands exposed to the binder
        /// <summary>
        /// Gets the habeas data command.
        /// </summary>
        /// <value>The habeas data command.</value>
        public ICommand HabeasDataCommand { get; }

        /// <summary>
        /// Gets the terms conditions command.
        /// </summary>
        /// <value>The terms conditions command.</value>
        public ICommand TermsConditionsCommand { get; }

        /// <summary>
        /// Gets the view password image command.
        /// </summary>
        /// <value>The view password image command.</value>
        public ICommand ViewPasswordImageCommand { get; }

        /// <summary>
        /// Gets the finish operation command.
        /// </summary>
        /// <value>The finish operation command.</value>
        public ICommand FinishOperationCommand { get; }

        /// <summary>
        /// Validate customer command.
        /// </summary>
        public ICommand ValidateCustomerCommand { get; }

        /// <summary>
        /// Gets the privacy policy command.
        /// </summary>
        /// <value>The privacy policy command.</value>
        public ICommand PrivacyPolicyCommand { get; }
        #endregion
        /// <summary>
        /// These start as empty strings rather than null, so the Length and Trim calls used later
        /// do not fail before the user has typed anything.
        /// </summary>
        private string _identification = string.Empty;
        private string _mobileNumber = string.Empty;
        private string _email = string.Empty;
        private string _password = string.Empty;
        private string _strongBarPasswordLabel = string.Empty;

        /// <summary>
        /// The name fields are filled or cleared by ValidateCustomerAsync from the validation
        /// response, and are sent trimmed in the sign-up request.
        /// </summary>
        private string _firstName = string.Empty;
        private string _secondName = string.Empty;
        private string _surname = string.Empty;
        private string _secondSurname = string.Empty;

        /// <summary>
        /// Allows one or more ASCII letters or digits and nothing else; for example "AB123"
        /// matches, while "12 34" and "12-34" do not.
        /// </summary>
        public string IdentificationRegex = "^[0-9a-zA-Z]+$";

        /// <summary>
        /// Transparent until something assigns a strength colour, so no bar colour shows at first.
        /// </summary>
        private Microsoft.Maui.Graphics.Color _strongBarPasswordColor = Colors.Transparent;

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SignUpB2CViewModel"/> class.
        /// </summary>
        public SignUpB2CViewModel(ICustomerSignUpService customerSignUpService, IGeographicLocationService geographicLocationService, IApplicationMonitoringService applicationMonitoringService, IAgreementCodeService agreementCodeService, ICustomerService customerService, ISettingsPublicService settingsPublicService) : base(customerService, geographicLocationService, customerSignUpService, settingsPublicService)
        {
            Title = "Crear tu cuenta";
            ShowPassword = false;
            // Starting false means the finish command does nothing until the identification has
            // been checked.
            IsValidIdentification = false;
            _applicationMonitoringService = applicationMonitoringService;
            _agreementCodeService = agreementCodeService;

            // The legal-document commands open a fixed URL in the system browser; the returned
            // task is not awaited.
            HabeasDataCommand = new Command(() => Browser.OpenAsync(AppSettingsHelper.HabeasDataUrl));

            TermsConditionsCommand = new Command(() => Browser.OpenAsync(AppSettingsHelper.TermsConditionsUrl));

            ViewPasswordImageCommand = new Command(ViewPasswordImageDev);

            // The async work is wrapped in lambdas because Command takes a synchronous delegate,
            // so the returned bool of ValidateCustomerAsync is discarded here.
            FinishOperationCommand = new Command(async () => await FinishOperationAsync());

            ValidateCustomerCommand = new Command(async () => await ValidateCustomerAsync());

            PrivacyPolicyCommand = new Command(() => Browser.OpenAsync(AppSettingsHelper.PrivacyPolicyUrl));
        }
        #endregion

        #region  Methods

        /// <summary>
        /// Raises the view appearing event asynchronous.
        /// </summary>
        /// <returns>The on view appearing asynchronous.</returns>
        public override async Task OnViewAppearingAsync()
        {
            // Runs each time the view appears, so the base class lists are reloaded on every
            // visit.
            await PopulateListSignUpB2CAsync();
        }

        /// <summary>
        /// Metodo para validar campos requeridos
        /// </summary>
        public async Task<bool> ValidateRequiredFields()
        {
            // A Guid.Empty id means no state, city or identification type is selected; any missing
            // item produces one alert that lists every required field.
            if (City.Id == Guid.Empty || State.Id == Guid.Empty || MobileNumber.IsNullOrEmpty() ||IdentificationType?.Id == Guid.Empty || Identification.IsNullOrEmpty() || Email.IsNullOrEmpty() || Password.IsNullOrEmpty())
            {
                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", $"La siguiente información es requerida :{Environment.NewLine}- Tipo de identificación{Environment.NewLine}- Número de identificación{Environment.NewLine}- Departamento{Environment.NewLine}- Ciudad{Environment.NewLine}- Numero de Celular{Environment.NewLine}- Correo Electrónico y{Environment.NewLine}- Contraseña.");
                return false;
            }

            // The length must equal the configured AppSettingsHelper.MobileNumberLength exactly,
            // so both shorter and longer numbers are rejected.
            if (!MobileNumber.Length.Equals(AppSettingsHelper.MobileNumberLength))
            {
                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "El número móvil debe ser de 10 dígitos.");
                return false;
            }

            if (!IsEmailValid)
            {
                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "El correo ingresado no es valido, verificalo e intenta nuevamente.");
                return false;
            }

            // Terms acceptance is mandatory; promotional consent is not checked here.
            if (!AcceptTerms)
            {
                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", $"No olvides aceptar la política de:{Environment.NewLine}- Protección de Datos Personales");
                return false;
            }

            // The regex runs only after the required-field check, so Identification is known to be
            // non-empty at this point.
            if (!ValidateIdentificationRegex())
            {
                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro",
                "El número de identificación no puede contener espacios o caracteres especiales.");
                return false;
            }

            // The strength check uses the trimmed password, which is the same value
            // SaveCustomerAsync later sends and FinishOperationAsync passes to activation.
            if (!PasswordSecurityCheckHelper.IsValidPassword(Password.Trim(), 8, 4, false, true, true, true))
            {
                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro",
                "En la contraseña debes tener en cuenta: Caracteres alfanuméricos, Mayúsculas, minúsculas y debe tener como mínimo 8 caracteres.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// A new Regex is built from the public IdentificationRegex field on each call, so changing
        /// that field changes later validations.
        /// </summary>
        private bool ValidateIdentificationRegex()
        {
            Regex rg = new Regex(IdentificationRegex);
            if (!rg.IsMatch(Identification))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Metodo para finalizar el proceso de registro del cliente
        /// </summary>
        private async Task FinishOperationAsync()
        {
            // The && short-circuits only after ValidateRequiredFields has run, so its alerts still
            // appear; if the identification was never validated, the method then returns without
            // any message.
            if (await ValidateRequiredFields() && IsValidIdentification)
            {
                // The save and navigation run through the base ExcecuteFuncAsync, with the
                // connection-exception handler passed in as the error callback.
                await ExcecuteFuncAsync(
                async () =>
                {
                    if (await SaveCustomerAsync())
                    {
                        // The chosen state and city are stored before leaving the page, so they
                        // remain available after the root page is replaced.
                        CustomerHelper.SetUnregisteredUserLocation(new UnregisteredUserLocation() { State = State, City = City });

                        // The credentials are normalised the same way as in the sign-up request
                        // (email trimmed and lower-cased, password trimmed), so activation uses
                        // exactly the values that were registered.
                        var acivateRequest = new AccountActivation()
                        {
                            UserName = Email.Trim().ToLower(),
                            Password = Password.Trim(),
                            IsCheckout = false
                        };

                        // SetRootPage replaces the navigation root, which means the user cannot go
                        // back to this form; the activation data travels under the
                        // Constants.Variables.AccountActivation key.
                        _navigationService.SetRootPage(ViewNames.ActivateAccountNewJourneyView, true, navigationParameters: new NavigationParameters
                        {
                            {Constants.Variables.AccountActivation, acivateRequest}
                        });
                    }
                },
                ExceptionHandlerHelper.HandleConnectionException);
            }
        }

        /// <summary>
        /// Metodo para validar si el cliente esta registrado
        /// </summary>
        public async Task<bool> ValidateCustomerAsync()
        {
            // The loading overlay opened here is hidden on every exit path below, including the
            // catch block.
            UserDialogs.Instance.ShowLoading("Un momento, estamos validando tu identificación.", MaskType.Black);
            try
            {
                // Identification is sent as typed, not trimmed as it is in SaveCustomerAsync.
                var requestModel = new CustomerSignUpValidationRequestDTO
                {
                    Identification = Identification,
                    IdentificationType = IdentificationType,
                    StateId = State.Id,
                    CityId = City.Id
                };

                Response<CustomerSignUpValidationResponseDTO> response =
                    await _customerSignUpService.ValidateCustomerAsync(requestModel);

                // Validando si envian mensajes para mostrar al cliente de validación de datos
                if (response.Data.Payload != null && !response.Data.Payload.Successful && !response.Data.Payload.Message.IsNullOrEmpty())
                {
                    UserDialogs.Instance.HideHud();
                    IsValidIdentification = true;
                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", response.Data.Payload.Message);
                    return true;
                }

                if (!response.Data.HasErrors && response.Data.Payload != null)
                {
                    // For an existing customer the user is sent to the login page as the new root;
                    // IsValidIdentification is left unchanged.
                    if (response.Data.Payload.Exists)
                    {
                        UserDialogs.Instance.HideHud();
                        await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Ya te encuentras registrado en nuestra plataforma, por favor ingresa con tu usuario y contraseña.");
                        _navigationService.SetRootPage(ViewNames.LoginView, true);
                        return true;
                    }

                    // Missing name parts become empty strings, so the later Trim calls in
                    // SaveCustomerAsync receive non-null values.
                    if (response.Data.Payload.CIFINResponse != null)
                    {
                        var cifinResponse = response.Data.Payload.CIFINResponse;
                        (FirstName, SecondName, Surname, SecondSurname) = (
                            cifinResponse.Firstname ?? string.Empty,
                            cifinResponse.Secondname ?? string.Empty,
                            cifinResponse.Surname ?? string.Empty,
                            cifinResponse.SecondSurname ?? string.Empty
                        );
                    }
                    else
                    {
                        (FirstName, SecondName, Surname, SecondSurname) = (string.Empty, string.Empty, string.Empty, string.Empty);
                    }

                    IsValidIdentification = true;
                    UserDialogs.Instance.HideHud();
                    // Exists is always false here because the existing case returned earlier. The
                    // results are: message case true, existing true, normal false, error response
                    // true, exception false.
                    return response.Data.Payload.Exists;
                }

                // Every other response, such as one with errors or a null payload, marks the
                // identification invalid and shows a generic retry alert.
                UserDialogs.Instance.HideHud();
                IsValidIdentification = false;
                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Se presentó un error al validar tus datos, por favor inténtalo nuevamente.");

                return true;
            }
            catch (Exception ex)
            {
                // The exception is reported with the class and method names as properties.
                // IsValidIdentification keeps its previous value.
                Crashes.TrackError(ex, new Dictionary<string, string>() {
                    { nameof(SignUpB2CViewModel), nameof(ValidateCustomerAsync) },
                });

                UserDialogs.Instance.HideHud();
                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Se presentó un error al validar tus datos, por favor inténtalo nuevamente.");

                return false;
            }
        }

        /// <summary>
        /// Metodo para realizar el registro de cliente
        /// </summary>
        private async Task<bool> SaveCustomerAsync()
        {
            // IsBusy is cleared in the finally block, so every return path and every exception
            // resets it.
            IsBusy = true;
            UserDialogs.Instance.ShowLoading("Un momento, estamos registrando tu información.", MaskType.Black);

            try
            {
                // Branch offices are fetched for the whole state, and the entry for the chosen
                // city is picked afterwards.
                var cityWithBranchOfficeResponse = await _geographicLocationService.GetAllCitiesWithBranchOfficeAsync(new CityWithBranchOfficeRequestDTO { StateId = State.Id });

                // An error flag, an unsuccessful payload or an empty collection stops the save,
                // and the payload message is shown.
                if (cityWithBranchOfficeResponse.Data.HasErrors || !cityWithBranchOfficeResponse.Data.Payload.Successful || cityWithBranchOfficeResponse.Data.Payload.EntityCollection.Count == 0)
                {
                    UserDialogs.Instance.HideHud();
                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", cityWithBranchOfficeResponse.Data.Payload.Message);
                    return false;
                }

                var cityWithBranchOfficeResults = cityWithBranchOfficeResponse.Data.Payload.EntityCollection;

                // BranchOfficeId and BranchOfficeReferenceCode in the request come from the entry
                // whose CityId equals the selected city's id.
                var cityWithBranchOffice = cityWithBranchOfficeResults
                    .Where(c => c.CityId.Equals(City.Id))
                    .FirstOrDefault();

                // The device IP addresses are sent as a JSON string in ClientIpaddress.
                DeviceIPAddressCollection deviceIPAddresses = await _deviceCommunicatorService.GetIPAddressesAsync();

                var signUpRequest = new SignUpB2CRequestDTO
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
                    ClientIpaddress = deviceIPAddresses.ToJSON(),
                    ClientImei = string.Empty,
                    ReceivePromotionalCommunications = ReceivePromotionalCommunications,
                    AcceptTerms = AcceptTerms,
                };

                // A non-empty agreement code is validated before submission; an empty one skips
                // this step and leaves the agreement and business-unit ids unset.
                if (!signUpRequest.AgreementCode.IsNullOrEmpty())
                {
                    var requestModel = new AgreementCodeDTO
                    {
                        UserCode = signUpRequest.AgreementCode
                    };

                    Response<AgreementCodeResponseDTO> agreementCodeResponse =
                    await _agreementCodeService.ValidateAgreementCodeAsync(requestModel);

                    // If this response has errors or a null payload, the sign-up continues without
                    // the agreement ids; only an explicit unsuccessful payload stops it.
                    if (!agreementCodeResponse.Data.HasErrors && agreementCodeResponse.Data.Payload != null)
                    {
                        if (!agreementCodeResponse.Data.Payload.Successful)
                        {
                            UserDialogs.Instance.HideHud();
                            await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", agreementCodeResponse.Data.Payload.Message);
                            return false;
                        }
                        // When several agreement codes are returned, the first one supplies both
                        // the business unit and the agreement code id.
                        signUpRequest.BusinessUnitId = agreementCodeResponse.Data.Payload.AgreementCodes.First().BusinessUnitId;
                        signUpRequest.AgreementCodeId = agreementCodeResponse.Data.Payload.AgreementCodes.First().Id;
                    }
                }

                Response<SignUpB2CResponseDTO> response = await _customerSignUpService.SignUpB2CAsync(signUpRequest);

                // The overlay is hidden before the result is inspected, so any alert below is not
                // covered by the loading mask.
                UserDialogs.Instance.HideHud();
                if (!response.Data.HasErrors && response.Data.Payload != null)
                {
                    if (response.Data.Payload.Successful)
                    {
                        // The sign-up is recorded with the normalised email only when the server
                        // reports success.
                        _applicationMonitoringService.TrackSignUp(signUpRequest.Email, Constants.Variables.NewJourneyWithoutSignIn);
                        return true;
                    }
                    else
                    {
                        await DisplayErroMessageAsync(response.ToJSON(), response.Data.Payload.Message);
                        return false;
                    }
                }

                // The null-conditional chain covers a missing Data or Payload; a null message then
                // falls back to the generic text in DisplayErroMessageAsync.
                await DisplayErroMessageAsync(response.ToJSON(), response.Data?.Payload?.Message);
                return false;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>() {
                    { nameof(SignUpB2CViewModel), nameof(SaveCustomerAsync) },
                });

                UserDialogs.Instance.HideHud();
                // The full exception text is logged, while the empty message makes the user see
                // only the generic alert.
                await DisplayErroMessageAsync(ex.GetFullExceptionMessage(), string.Empty);
                return false;
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Metodo para mostrar alerta de error
        /// </summary>
        /// <param name="payload">Detalle del error</param>
        /// <param name="message">Mensaje a mostrar</param>
        private async Task DisplayErroMessageAsync(string payload, string message)
        {
            // The detail is wrapped in an Exception only so it can be reported; it is tagged with
            // SaveCustomerAsync, the only caller of this method here.
            Crashes.TrackError(new Exception(payload), new Dictionary<string, string>() {
                { nameof(SignUpB2CViewModel), nameof(SaveCustomerAsync) },
            });

            // A null or empty server message is replaced with a generic retry text.
            string displayMessage = message.IsNullOrEmpty() ? "Algo pasó al registrar tu información, por favor inténtalo nuevamente." : message;

            await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", displayMessage);
        }
        /// <summary>
        /// Each call flips ShowPassword, so two taps bring the password back to hidden.
        /// </summary>
        private void ViewPasswordImageDev(object obj)
        {
            if (ShowPassword)
            {
                ShowPassword = false;
            }
            else
            {
                ShowPassword = true;
            }
        }
        #endregion

        #region View Binding Properties

        /// <summary>
        /// Gets or sets the strength level.
        /// </summary>
        /// <value>The strength level.</value>
        public decimal StrongPasswordLevel
        {
            get => _strongPasswordLevel;
            set => SetProperty(ref _strongPasswordLevel, value);
        }

        /// <summary>
        /// Label for password strength
        /// </summary>
        public string StrongPasswordLabel
        {
            get => _strongBarPasswordLabel;
            set => SetProperty(ref _strongBarPasswordLabel, value);
        }

        /// <summary>
        /// Color for password strength bar.
        /// </summary>
        public Color StrongBarPasswordColor
        {
            get => _strongBarPasswordColor;
            set => SetProperty(ref _strongBarPasswordColor, value);
        }

        /// <summary>
        /// Propiedad que contiene el estado para mostrar u ocultar la contraseña
        /// </summary>
        public bool ShowPassword
        {
            get => _showPassword;
            set => SetProperty(ref _showPassword, value);
        }

        /// <summary>
        /// Propiedad que contiene el estado para Identification
        /// </summary>
        public string Identification
        {
            get => _identification;
            set => SetProperty(ref _identification, value);
        }

        /// <summary>
        /// Propiedad que contiene el número de celular
        /// </summary>
        public string MobileNumber
        {
            get => _mobileNumber;
            set => SetProperty(ref _mobileNumber, value);
        }

        /// <summary>
        /// Propiedad que contiene el correo electrónico
        /// </summary>
        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        /// <summary>
        /// Propiedad que contiene la contraseña
        /// </summary>
        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        /// <summary>
        /// Gets or sets the AgreementCode.
        /// </summary>
        /// <value>The AgreementCode.</value>
        public string AgreementCode
        {
            get => _agreementCode;
            set => SetProperty(ref _agreementCode, value);
        }

        /// <summary>
        /// Gets or sets the agreement to receive promotional communications.
        /// </summary>
        /// <value>The agreement to receive promotional communications.</value>
        public bool ReceivePromotionalCommunications
        {
            get => _receivePromotionalCommunications;
            set => SetProperty(ref _receivePromotionalCommunications, value);
        }

        /// <summary>
        /// Gets or sets accept terms.
        /// </summary>
        /// <value>The accept terms.</value>
        public bool AcceptTerms
        {
            get => _acceptTerms;
            set => SetProperty(ref _acceptTerms, value);
        }

        /// <summary>
        /// Property that contains the first name
        /// </summary>
        public string FirstName
        {
            get => _firstName;
            set => SetProperty(ref _firstName, value);
        }

        /// <summary>
        /// Property that contains the second name
        /// </summary>
        public string SecondName
        {
            get => _secondName;
            set => SetProperty(ref _secondName, value);
        }

        /// <summary>
        /// Property that contains the surname
        /// </summary>
        public string Surname
        {
            get => _surname;
            set => SetProperty(ref _surname, value);
        }

        /// <summary>
        /// Property that contains the second surname
        /// </summary>
        public string SecondSurname
        {
            get => _secondSurname;
            set => SetProperty(ref _secondSurname, value);
        }

        /// <summary>
        /// Gets or sets the email is valid.
        /// </summary>
        /// <value>The allow Email is valid for the customer.</value>
        public bool IsEmailValid
        {
            get => _isEmailValid;
            set => SetProperty(ref _isEmailValid, value);
        }

        /// <summary>
        /// Set to true by ValidateCustomerAsync when the identification check completes or returns
        /// a message, and to false when the response is an error; FinishOperationAsync requires it.
        /// </summary>
        public bool IsValidIdentification
        {
            get => _isValidIdentification;
            set => SetProperty(ref _isValidIdentification, value);
        }
        #endregion
    }
}
