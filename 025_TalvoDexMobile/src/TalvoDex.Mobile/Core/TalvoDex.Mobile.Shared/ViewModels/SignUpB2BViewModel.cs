/*
 * Drives a multi-step business sign-up form: SlidingToIndexAsync checks each step (address,
 * identity and contact data, business type and document images, credentials) before the slider may
 * leave it, and only the last step submits. ValidateCustomerAsync checks the entered
 * identification first with the registration-request service and then with the sign-up validation
 * service. It sends already registered users to login and pre-fills names, CIIU code and
 * expedition date from a CIFIN response. Document images come from the camera through a Take*Photo
 * command followed by ProcessTakePhoto, or from a file picker, and each is kept as a base64
 * PhotoInformation plus a success flag. SaveCustomerAsync turns the fields and those images into
 * one pending registration request.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using Evmeria.Core.Network.Entity;
using FFImageLoading;
using Microsoft.AppCenter.Crashes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Entity;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using System.Windows.Input;
using Microsoft.Maui;
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    /// <summary>
    /// Members used here but not declared, such as State, City, Neighborhood, IdentificationType,
    /// CiiuCodes, Address and the device, navigation and sign-up services, are inherited through
    /// SignUpAddressViewModelBase.
    /// </summary>
    internal class SignUpB2BViewModel : SignUpAddressViewModelBase
    {
        /// <summary>
        /// The monitoring service records a completed sign-up. The business-unit service fills
        /// BusinessUnitByBusinessTypes. The customer-request service both checks for a pending
        /// request and saves the new one. The association service loads associations for a business
        /// type.
        /// </summary>
        private readonly IApplicationMonitoringService _applicationMonitoringService;
        private readonly IRegistrationBusinessUnitByBusinessTypeService _registrationBusinessUnitByBusinessTypeService;
        private readonly IRegistrationCustomerRequestService _registrationCustomerRequestService;
        private readonly IAssociationManagerService _associationManagerService;

        private DateTime? _birthdate;

        private DateTime? _expeditionDate;

        private CiiuCodeDTO _ciiuCode;

        private FiscalResponsabilityDTO _fiscalResponsability;

        private TributeDTO _tribute;

        private bool _enableCommercialField;

        private bool _acceptTerms;

        private bool _receivePromotionalCommunications;

        private decimal _strongPasswordLevel;

        private bool _signUpProcessing;

        private bool _backButton;

        private bool _emailNotValid;

        private bool _confirmEmailNotValid;

        private string _agreementCode;

        private bool _establishmentSuccess;

        private bool _invoiceSuccess;

        private bool _rutSuccess;

        private bool _rutFileSuccess;

        private bool _identificationSuccess;

        /// <summary>
        /// Set by ValidateCustomerAsync when the identification already has a request under review;
        /// step 1 of SlidingToIndexAsync then refuses to advance even with every field filled.
        /// </summary>
        private bool _isIdentificationStatusPending;

        private bool _isPhotoPopupOpen;

        private bool _isViewPhotoPopupOpen;

        private RegistrationBusinessUnitByBusinessTypeDTO _businessUnitByBusinessType;

        /// <summary>
        /// Image file names are built as prefix + trimmed Identification + Photo_Extension, so an
        /// identification of " 900123 " captured as an invoice photo becomes "Invoice_900123.jpg".
        /// </summary>
        private const string Establisment_PhotoName = "Establisment_";
        private const string Invoice_PhotoName = "Invoice_";
        private const string Rut_PhotoName = "Rut_";
        private const string Photo_Extension = ".jpg";
        private const string Identification_PhotoName = "Identification_";
        private const string Association_PhotoName = "Association_";

        /// <summary>
        /// The association state is the selection, whether its certificate is required
        /// (EnableAssociationField), and whether a certificate was captured by photo or file
        /// (AssociationSuccess) or by picked file (AssociationFileSuccess). AssociationVisible
        /// controls whether the picker is shown at all.
        /// </summary>
        private AssociationMinifiedDTO _associationSelected;

        private bool _enableAssociationField;

        private bool _associationSuccess;

        private PhotoInformation _associationPhotoInformation;

        private bool _associationFileSuccess;

        private bool _associationVisible;

        private string _associationSelectedLabel;

        /// <summary>
        /// All commands are created in the constructor. Each of the five document types
        /// (establishment, invoice, RUT, identification, association) has a take-photo and a
        /// view-photo command, and RUT and association also have an upload command.
        /// </summary>
        public ICommand HabeasDataCommand { get; }
        public ICommand TermsConditionsCommand { get; }
        public ICommand ValidateCustomerCommand { get; }

        public ICommand EstablishmentTakePhotoCommand { get; }
        public ICommand InvoiceTakePhotoCommand { get; }
        public ICommand RutTakePhotoCommand { get; }
        public ICommand UploadRutFileCommand { get; }
        public ICommand IdentificationTakePhotoCommand { get; }
        public ICommand PrivacyPolicyCommand { get; }

        public ICommand EstablishmentViewPhotoCommand { get; }
        public ICommand InvoiceViewPhotoCommand { get; }
        public ICommand RutViewPhotoCommand { get; }
        public ICommand IdentificationViewPhotoCommand { get; }
        public ICommand CloseViewPhotoPopupCommand { get; }
        public ICommand AcceptBusinessTypeCommand { get; }
        public ICommand AssociationTakePhotoCommand { get; }
        public ICommand AssociationViewPhotoCommand { get; }
        public ICommand UploadAssociationFileCommand { get; }
        public ICommand AssociationAcceptCommand { get; }

        private string _identification = string.Empty;
        public string Identification
        {
            get => _identification;
            set => SetProperty(ref _identification, value);
        }

        private string _firstName = string.Empty;
        public string FirstName
        {
            get => _firstName;
            set => SetProperty(ref _firstName, value);
        }

        private string _secondName = string.Empty;
        public string SecondName
        {
            get => _secondName;
            set => SetProperty(ref _secondName, value);
        }

        private string _surname = string.Empty;
        public string Surname
        {
            get => _surname;
            set => SetProperty(ref _surname, value);
        }

        private string _secondSurname = string.Empty;
        public string SecondSurname
        {
            get => _secondSurname;
            set => SetProperty(ref _secondSurname, value);
        }

        /// <summary>
        /// Sent as the birth date; a null value is replaced in SaveCustomerAsync by the same
        /// placeholder date used for missing expedition dates.
        /// </summary>
        public DateTime? Birthdate
        {
            get => _birthdate;
            set => SetProperty(ref _birthdate, value);
        }

        /// <summary>
        /// The date picker bounds are strings in "year,1,1" form, recomputed on every read. For a
        /// current year Y, StartDate reads "(Y-80),1,1" with the subtraction already done, and
        /// EndDate reads "Y,1,1".
        /// </summary>
        public string StartDate
        {
            get => $"{DateTime.Now.Year - 80},1,1";
        }
        public string EndDate
        {
            get => $"{DateTime.Now.Year},1,1";
        }
        /// <summary>
        /// Filled from the CIFIN response by ValidateCustomerAsync, or reset to the placeholder
        /// date by SetDefaultValuesCifin; SaveCustomerAsync sends the placeholder when it is null.
        /// </summary>
        public DateTime? ExpeditionDate
        {
            get => _expeditionDate;
            set => SetProperty(ref _expeditionDate, value);
        }

        private string _mobileNumber = string.Empty;
        public string MobileNumber
        {
            get => _mobileNumber;
            set => SetProperty(ref _mobileNumber, value);
        }

        private string _phoneNumber = string.Empty;
        public string PhoneNumber
        {
            get => _phoneNumber;
            set => SetProperty(ref _phoneNumber, value);
        }

        private string _businessName = string.Empty;
        public string BusinessName
        {
            get => _businessName;
            set => SetProperty(ref _businessName, value);
        }

        private string _establishmentName = string.Empty;
        public string EstablishmentName
        {
            get => _establishmentName;
            set => SetProperty(ref _establishmentName, value);
        }

        /// <summary>
        /// CIIUCode holds the raw code text returned by CIFIN, while CiiuCode is the entry picked
        /// from CiiuCodes. SaveCustomerAsync sends the picked entry's code and falls back to the
        /// raw text when no entry is picked or its code is empty.
        /// </summary>
        public string CIIUCode { get; set; }
        public CiiuCodeDTO CiiuCode
        {
            get => _ciiuCode;
            set => SetProperty(ref _ciiuCode, value);
        }

        public FiscalResponsabilityDTO FiscalResponsability
        {
            get => _fiscalResponsability;
            set => SetProperty(ref _fiscalResponsability, value);
        }

        public TributeDTO Tribute
        {
            get => _tribute;
            set => SetProperty(ref _tribute, value);
        }

        private string _email = string.Empty;
        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        private string _confirmEmail = string.Empty;
        public string ConfirmEmail
        {
            get => _confirmEmail;
            set => SetProperty(ref _confirmEmail, value);
        }

        private string _password = string.Empty;
        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        private string _confirmPassword = string.Empty;
        public string ConfirmPassword
        {
            get => _confirmPassword;
            set => SetProperty(ref _confirmPassword, value);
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

        /// <summary>
        /// Fraction from 0 to 1 for the strength bar, set by SetStrongPasswordLevel as strength ×
        /// 0.2.
        /// </summary>
        public decimal StrongPasswordLevel
        {
            get => _strongPasswordLevel;
            set => SetProperty(ref _strongPasswordLevel, value);
        }

        private Color _strongBarPasswordColor = Colors.Transparent;
        public Color StrongBarPasswordColor
        {
            get => _strongBarPasswordColor;
            set => SetProperty(ref _strongBarPasswordColor, value);
        }

        private string _strongBarPasswordLabel = string.Empty;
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

        public bool ConfirmEmailNotValid
        {
            get => _confirmEmailNotValid;
            set => SetProperty(ref _confirmEmailNotValid, value);
        }

        public string AgreementCode
        {
            get => _agreementCode;
            set => SetProperty(ref _agreementCode, value);
        }

        public bool BackButton
        {
            get => _backButton;
            set => SetProperty(ref _backButton, value);
        }

        /// <summary>
        /// Starts as "Continuar". SlidingToIndexAsync switches it to "Finalizar" once step 2
        /// validates, or already at step 1 when IsComercialInformation is false.
        /// </summary>
        private string _nameNextButton = "Continuar";
        public string NameNextButton
        {
            get => _nameNextButton;
            set => SetProperty(ref _nameNextButton, value);
        }

        /// <summary>
        /// True while the final save runs; step 3 hands ExcecuteFuncAsync a setter and a getter for
        /// this property as its busy callbacks.
        /// </summary>
        public bool SignUpProcessing
        {
            get => _signUpProcessing;
            set => SetProperty(ref _signUpProcessing, value);
        }

        public string DefaultReferenceCodeNIT { get; set; }

        /// <summary>
        /// IsComercialInformation and DefaultReferenceCodeNIT are copied from AppSettingsHelper in
        /// the constructor. IsComercialInformation selects the watermark texts and decides whether
        /// step 1 already turns the button into "Finalizar".
        /// </summary>
        public bool IsComercialInformation { get; set; }

        /// <summary>
        /// When true, step 1 requires a business name instead of first name and surname. The
        /// identification photo is then neither demanded by ValidatePhotoFields nor sent by
        /// GetRequestImagesList.
        /// </summary>
        public bool EnableCommercialField
        {
            get => _enableCommercialField;
            set => SetProperty(ref _enableCommercialField, value);
        }

        /// <summary>
        /// True only after AssociationAcceptCommand runs with a selection whose Id is not empty,
        /// and LoadAssociationsAsync turns it off again. While true, ValidatePhotoFields requires
        /// an association certificate.
        /// </summary>
        public bool EnableAssociationField
        {
            get => _enableAssociationField;
            set => SetProperty(ref _enableAssociationField, value);
        }

        private bool _disableControlName = true;
        public bool DisableControlName
        {
            get => _disableControlName;
            set => SetProperty(ref _disableControlName, value);
        }

        /// <summary>
        /// Starts true. ValidateCustomerAsync sets it false when CIFIN returns a first name or a
        /// surname, and SetDefaultValuesCifin sets it back to true.
        /// </summary>
        private bool _disableFieldCifin = true;
        public bool DisableFieldCifin
        {
            get => _disableFieldCifin;
            set => SetProperty(ref _disableFieldCifin, value);
        }

        /// <summary>
        /// Both watermark texts are recomputed from IsComercialInformation on every read.
        /// </summary>
        public string WatermarkTextUsername
        {
            get
            {
                return !IsComercialInformation ? " * Email (este será el nombre usuario)" : "* Email";
            }
        }

        public string WatermarkTextIdentification
        {
            get
            {
                return (!IsComercialInformation) ? "* No. Identificación" : "* No. de Identificación sin dígito de verificacíon";
            }
        }

        /// <summary>
        /// Matches one or more ASCII letters or digits and nothing else, so empty text, spaces,
        /// hyphens and accented letters all fail.
        /// </summary>
        public string IdentificationRegex = "^[0-9a-zA-Z]+$";

        /// <summary>
        /// Each document keeps a PhotoInformation with base64 content, file name and
        /// RegistrationImageTypeCode, next to a success flag. A take-photo command replaces the
        /// object with an empty one, and ProcessTakePhoto or a file upload later assigns a new
        /// filled one.
        /// </summary>
        private PhotoInformation _establismentPhotoInformation = new PhotoInformation();
        public PhotoInformation EstablishmentPhotoInformation
        {
            get => _establismentPhotoInformation;
            set => SetProperty(ref _establismentPhotoInformation, value);
        }
        public bool EstablishmentSuccess
        {
            get => _establishmentSuccess;
            set => SetProperty(ref _establishmentSuccess, value);
        }

        private PhotoInformation _invoicePhotoInformation = new PhotoInformation();
        public PhotoInformation InvoicePhotoInformation
        {
            get => _invoicePhotoInformation;
            set => SetProperty(ref _invoicePhotoInformation, value);
        }

        public PhotoInformation AssociationPhotoInformation
        {
            get => _associationPhotoInformation;
            set => SetProperty(ref _associationPhotoInformation, value);
        }

        public bool InvoiceSuccess
        {
            get => _invoiceSuccess;
            set => SetProperty(ref _invoiceSuccess, value);
        }

        public bool AssociationSuccess
        {
            get => _associationSuccess;
            set => SetProperty(ref _associationSuccess, value);
        }

        private PhotoInformation _rutPhotoInformation = new PhotoInformation();
        public PhotoInformation RutPhotoInformation
        {
            get => _rutPhotoInformation;
            set => SetProperty(ref _rutPhotoInformation, value);
        }
        public bool RutSuccess
        {
            get => _rutSuccess;
            set => SetProperty(ref _rutSuccess, value);
        }
        public bool RutFileSuccess
        {
            get => _rutFileSuccess;
            set => SetProperty(ref _rutFileSuccess, value);
        }

        public bool AssociationFileSuccess
        {
            get => _associationFileSuccess;
            set => SetProperty(ref _associationFileSuccess, value);
        }

        private PhotoInformation _identificationPhotoInformation = new PhotoInformation();
        public PhotoInformation IdentificationPhotoInformation
        {
            get => _identificationPhotoInformation;
            set => SetProperty(ref _identificationPhotoInformation, value);
        }

        public bool IdentificationSuccess
        {
            get => _identificationSuccess;
            set => SetProperty(ref _identificationSuccess, value);
        }

        public RegistrationBusinessUnitByBusinessTypeDTO BusinessUnitByBusinessType
        {
            get => _businessUnitByBusinessType;
            set => SetProperty(ref _businessUnitByBusinessType, value);
        }
        /// <summary>
        /// Filled by GetBusinessTypes. The chosen item supplies BusinessTypeId for loading
        /// associations and its own Id for the saved request.
        /// </summary>
        public ObservableList<RegistrationBusinessUnitByBusinessTypeDTO> BusinessUnitByBusinessTypes { get; set; } = new();

        public bool IsIdentificationStatusPending
        {
            get => _isIdentificationStatusPending;
            set => SetProperty(ref _isIdentificationStatusPending, value);
        }

        public bool IsPhotoPopupOpen
        {
            get => _isPhotoPopupOpen;
            set => SetProperty(ref _isPhotoPopupOpen, value);
        }

        /// <summary>
        /// Image shown by the view popup. The view commands point it at a document's own
        /// PhotoInformation object. Closing assigns a new empty object rather than clearing fields,
        /// so the document's stored image is left intact.
        /// </summary>
        private PhotoInformation _photoInformation = new PhotoInformation();
        public PhotoInformation PhotoInformation
        {
            get => _photoInformation;
            set => SetProperty(ref _photoInformation, value);
        }

        /// <summary>
        /// SetTakingPhotoDefaultValues clears all five flags, and the matching take-photo command
        /// then sets exactly one. ProcessTakePhoto reads them to decide which document receives the
        /// captured stream.
        /// </summary>
        public bool TakingEstablishmentPhoto { get; set; }
        public bool TakingInvoicePhoto { get; set; }
        public bool TakingRutPhoto { get; set; }
        public bool TakingIdentificationPhoto { get; set; }
        public bool TakingAssociationPhoto { get; set; }

        public bool IsViewPhotoPopupOpen
        {
            get => _isViewPhotoPopupOpen;
            set => SetProperty(ref _isViewPhotoPopupOpen, value);
        }

        public AssociationMinifiedDTO AssociationSelected
        {
            get => _associationSelected;
            set => SetProperty(ref _associationSelected, value);
        }

        public string AssociationSelectedLabel
        {
            get => _associationSelectedLabel;
            set => SetProperty(ref _associationSelectedLabel, value);
        }

        /// <summary>
        /// Replaced by LoadAssociationsAsync each time associations are loaded for a business type.
        /// </summary>
        public ObservableList<AssociationMinifiedDTO> Associations { get; set; } = new();

        public bool AssociationVisible
        {
            get => _associationVisible;
            set => SetProperty(ref _associationVisible, value);
        }

        /// <summary>
        /// Stores the services, builds every command and copies the commercial settings. The
        /// command lambdas read the current property values when they run, not when they are built.
        /// </summary>
        public SignUpB2BViewModel(ICustomerSignUpService customerSignUpService, IApplicationMonitoringService applicationMonitoringService,
                                IRegistrationBusinessUnitByBusinessTypeService registrationBusinessUnitByBusinessTypeService,
                                IRegistrationCustomerRequestService registrationCustomerRequestService, ICustomerService customerService,
                                IGeographicLocationService geographicLocationService, ISettingsPublicService settingsPublicService,
                                IAssociationManagerService associationManagerService)
            : base(customerService, geographicLocationService, customerSignUpService, settingsPublicService)
        {
            Title = "Mi Registro";

            _applicationMonitoringService = applicationMonitoringService;
            _registrationBusinessUnitByBusinessTypeService = registrationBusinessUnitByBusinessTypeService;
            _registrationCustomerRequestService = registrationCustomerRequestService;
            _associationManagerService = associationManagerService;

            ValidateCustomerCommand = new Command(async () =>
            {
                await ValidateCustomerAsync();
            });
            HabeasDataCommand = new Command(() =>
            {
                Browser.OpenAsync(AppSettingsHelper.HabeasDataUrl);
            });
            TermsConditionsCommand = new Command(() =>
            {
                Browser.OpenAsync(AppSettingsHelper.TermsConditionsUrl);
            });
            EstablishmentTakePhotoCommand = new Command(EstablishmentTakePhoto);
            InvoiceTakePhotoCommand = new Command(InvoiceTakePhoto);
            RutTakePhotoCommand = new Command(RutTakePhoto);
            UploadRutFileCommand = new Command(async () =>
            {
                await UploadRutFileAsync();
            });

            UploadAssociationFileCommand = new Command(async () =>
            {
                await UploadAssociationFileAsync();
            });

            IdentificationTakePhotoCommand = new Command(IdentificationTakePhoto);

            IsComercialInformation = AppSettingsHelper.IsEnableComercialInformation;
            DefaultReferenceCodeNIT = AppSettingsHelper.DefaultReferenceCodeNIT;

            PrivacyPolicyCommand = new Command(() =>
            {
                Browser.OpenAsync(AppSettingsHelper.PrivacyPolicyUrl);
            });
            EstablishmentViewPhotoCommand = new Command(EstablishmentViewPhoto);
            InvoiceViewPhotoCommand = new Command(InvoiceViewPhoto);
            RutViewPhotoCommand = new Command(RutViewPhoto);
            IdentificationViewPhotoCommand = new Command(IdentificationViewPhoto);
            CloseViewPhotoPopupCommand = new Command(() =>
            {
                IsViewPhotoPopupOpen = false;
                PhotoInformation = new();
            });
            // Loads associations only when a business type with a non-empty BusinessTypeId is
            // chosen. With none chosen the command does nothing, and the previous association list
            // stays.
            AcceptBusinessTypeCommand = new Command(async () =>
            {
                Guid businessTypeId = BusinessUnitByBusinessType?.BusinessTypeId ?? Guid.Empty;

                if (businessTypeId != Guid.Empty)
                    await LoadAssociationsAsync(businessTypeId);
            });
            AssociationTakePhotoCommand = new Command(AssociationTakePhoto);
            AssociationViewPhotoCommand = new Command(AssociationViewPhoto);
            // Turns the association requirement on exactly when the selection has a non-empty Id.
            // A null selection, or one whose Id is empty, turns it off.
            AssociationAcceptCommand = new Command(() =>
            {
                if ((AssociationSelected?.Id ?? Guid.Empty) != Guid.Empty)
                {
                    EnableAssociationField = true;
                }
                else
                {
                    EnableAssociationField = false;
                }

                // The label is the description followed by a period, for example "Retail." for a
                // description "Retail", and empty when nothing is selected.
                AssociationSelectedLabel = AssociationSelected.IsNotNull() ? $"{AssociationSelected?.Description}." : string.Empty;
            });
        }

        /// <summary>
        /// PopulateListSignUpB2BAsync finishes before the business types are requested, because
        /// each await completes before the next call starts.
        /// </summary>
        public override async Task OnViewAppearingAsync()
        {
            await PopulateListSignUpB2BAsync();
            await GetBusinessTypes();
        }

        /// <summary>
        /// Validates the fields of the step at index and returns true to keep the slider where it
        /// is. Index 0 checks the address, 1 identity and contact data, 2 business type and
        /// documents, and 3 credentials, after which it saves. Any other index returns false
        /// without checks.
        /// </summary>
        public async Task<bool> SlidingToIndexAsync(int index)
        {
            bool cancelMovement = false;

            switch (index)
            {
                case 0:
                    // The checks run in order: state and city, address text, neighborhood. Only
                    // when all of them pass is the formatted address built, so SetAddressFormatted
                    // never works on incomplete parts.
                    if (City.Id == Guid.Empty || State.Id == Guid.Empty)
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Debes seleccionar el Departamento y Ciudad de tu dirección.");
                        cancelMovement = true;
                    }
                    else if (!ValidAddressFields())
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Escribe tu dirección.");
                        cancelMovement = true;
                    }
                    else if (!ValidNeighborhoodFields())
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Debes seleccionar o escribir tu barrio.");
                        cancelMovement = true;
                    }
                    else
                    {
                        SetAddressFormatted();
                    }

                    break;
                case 1:
                    // The commercial path requires mobile number, identification type and number,
                    // and business name. The personal path below asks for first name and surname
                    // instead of business name.
                    if (EnableCommercialField)
                    {
                        if (!MobileNumber.IsNullOrEmpty() && IdentificationType?.Id != Guid.Empty &&
                           !Identification.IsNullOrEmpty() && !BusinessName.IsNullOrEmpty())
                        {
                            // A request already under review, as found by ValidateCustomerAsync,
                            // blocks the step even though every required field is filled.
                            if (IsIdentificationStatusPending)
                            {
                                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Su cuenta está en revisión por la compañía y una vez aprobada le enviaremos un correo electrónico y mensaje de texto");

                                cancelMovement = true;
                            }
                            else if (MobileNumber.Length.Equals(10))
                            {
                                // Without commercial information step 1 is treated as the last
                                // data step before credentials, so the button becomes "Finalizar"
                                // here.
                                if (!IsComercialInformation)
                                {
                                    NameNextButton = "Finalizar";
                                }
                            }
                            else
                            {
                                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "El número móvil debe ser de 10 dígitos.");
                                cancelMovement = true;
                            }
                        }
                        else
                        {
                            await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "La siguiente información es necesaria (Tipo de identificación, Número de identificación, Teléfono móvil y Razón social).");
                            cancelMovement = true;
                        }
                    }
                    else
                    {
                        // Same order as the commercial path: required fields, then pending status,
                        // then the 10-character mobile rule.
                        if (!FirstName.IsNullOrEmpty() && !Surname.IsNullOrEmpty() && !MobileNumber.IsNullOrEmpty() &&
                            IdentificationType?.Id != Guid.Empty && !Identification.IsNullOrEmpty())
                        {
                            if (IsIdentificationStatusPending)
                            {
                                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Su cuenta está en revisión por la compañía y una vez aprobada le enviaremos un correo electrónico y mensaje de texto");

                                cancelMovement = true;
                            }
                            else if (MobileNumber.Length.Equals(10))
                            {
                                if (!IsComercialInformation)
                                {
                                    NameNextButton = "Finalizar";
                                }
                            }
                            else
                            {
                                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "El número móvil debe ser de 10 dígitos.");
                                cancelMovement = true;
                            }
                        }
                        else
                        {
                            await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "La siguiente información es necesaria (Tipo de identificación, Número de identificación, Nombre, Apellido, Teléfono móvil).");
                            cancelMovement = true;
                        }
                    }
                    break;
                case 2:
                    // Both values of EnableCommercialField run the same checks: a business type
                    // must be chosen, then ValidatePhotoFields must pass. ValidatePhotoFields
                    // itself varies with EnableCommercialField.
                    if (!EnableCommercialField)
                    {
                        if (BusinessUnitByBusinessType?.BusinessType is null)
                        {
                            await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "La siguiente información es necesaria (Tipo de Negocio).");
                            cancelMovement = true;
                        }
                        else if (!await ValidatePhotoFields())
                        {
                            cancelMovement = true;
                        }
                        else
                        {
                            NameNextButton = "Finalizar";
                        }
                    }
                    else
                    {
                        if (BusinessUnitByBusinessType?.BusinessType is null)
                        {
                            await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "La siguiente información es necesaria (Tipo de Negocio).");
                            cancelMovement = true;
                        }
                        else if (!await ValidatePhotoFields())
                        {
                            cancelMovement = true;
                        }
                        else
                        {
                            NameNextButton = "Finalizar";
                        }
                    }
                    break;
                case 3:
                    // The credential checks stop at the first failure. The order is: email and
                    // password present, email format, case-insensitive match with ConfirmEmail,
                    // terms accepted, password rules, then trimmed password match.
                    if (Email.IsNullOrEmpty() || Password.IsNullOrEmpty())
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "La siguiente información es necesaria (Correo electrónico, Contraseña y no olvides confirmarla).");
                        cancelMovement = true;
                    }
                    else if (!Email.IsAnEmail())
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "El correo ingresado no es valido, verificalo e intenta nuevamente.");
                        cancelMovement = true;
                    }
                    else if (!(Email.ToLower()).Equals(ConfirmEmail.ToLower()))
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "El correo de confirmación no coincide con el correo electrónico.");
                        cancelMovement = true;
                    }
                    else if (!AcceptTerms)
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "No olvides aceptar los Términos y Condiciones.");
                        cancelMovement = true;
                    }
                    else if (!PasswordSecurityCheckHelper.IsValidPassword(Password.Trim(), 8, 4, false, true, true, true))
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "En la contraseña debes tener en cuenta: Caracteres alfanuméricos, Mayúsculas, minúsculas y debe tener como mínimo 8 caracteres.");
                        cancelMovement = true;
                    }
                    else if (!Password.Trim().Equals(ConfirmPassword.Trim()))
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "La contraseña de confirmación no coincide con la contraseña.");
                        cancelMovement = true;
                    }
                    else
                    {
                        // The save runs through ExcecuteFuncAsync with SignUpProcessing as its
                        // busy state. Its error callback reports the exception to Crashes and then
                        // shows the generic alert through DisplayErroMessageAsync.
                        await ExcecuteFuncAsync(async () =>
                        {
                            // Whether the save succeeds or returns false, cancelMovement ends up
                            // true. On success the slider therefore stays put while the root page
                            // is replaced by the completion view.
                            cancelMovement = await SaveCustomerAsync();

                            if (cancelMovement)
                            {
                                string message = "Recuerda que tu nombre de usuario es el número de identificación registrado.";

                                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", message);

                                // The completion page receives the trimmed first name inside a
                                // ParameterNavigator stored under Variables.ParameterNavigator.
                                ParameterNavigator parameterNavigator = new()
                                {
                                    User = FirstName.Trim()
                                };

                                _navigationService.SetRootPage(ViewNames.SignUpCompletedB2BView, true, false, new NavigationParameters
                                {
                                    { Variables.ParameterNavigator, parameterNavigator }
                                });
                            }
                            else
                            {
                                cancelMovement = true;
                            }

                        }, isBusy => SignUpProcessing = isBusy, () => SignUpProcessing, async ex =>
                        {
                            Crashes.TrackError(ex, new Dictionary<string, string> { { "SignUpB2BViewModel", "SaveCustomerAsync" } });
                            await DisplayErroMessageAsync(ex.GetFullExceptionMessage());
                        });
                    }
                    break;
            }
            return cancelMovement;
        }

        /// <summary>
        /// Maps the helper's strength to a color, a bar fraction and a label. A strength of 5 gives
        /// green, 1.0 and "Fuerte"; 4 gives blue, 0.8 and "Buena"; 2 or 3 give orange and "Medio";
        /// 1 gives red and "Debil"; 0 gives red and "Muy debil".
        /// </summary>
        public void SetStrongPasswordLevel(string password)
        {
            int passwordStrength = PasswordSecurityCheckHelper.GetPasswordStrength(password);

            StrongBarPasswordColor = passwordStrength == 5 ? Colors.Green :
                passwordStrength == 4 ? Colors.Blue :
                passwordStrength > 1 ? Colors.Orange : Colors.Red;

            // The cast to decimal comes before the arithmetic, so a strength of 3 gives 60 / 100 =
            // 0.6. Integer division would give 0.
            StrongPasswordLevel = (decimal)passwordStrength * 20 / 100;

            StrongPasswordLabel = passwordStrength == 5 ? "Fuerte" :
                passwordStrength == 4 ? "Buena" :
                passwordStrength > 1 ? "Medio" :
                passwordStrength > 0 ? "Debil" : "Muy debil";
        }

        /// <summary>
        /// Returns true after it has shown an alert or redirected to login (already registered,
        /// server message, error). It returns false when a pending request was found or when the
        /// name fields were filled from CIFIN or cleared. Every exit, including the catch, hides
        /// the loading overlay before alerting or returning.
        /// </summary>
        public async Task<bool> ValidateCustomerAsync()
        {
            global::Controls.UserDialogs.Maui.UserDialogs.Instance.ShowLoading("Un momento, estamos validando tu identificación.", global::Controls.UserDialogs.Maui.MaskType.Black);

            try
            {
                // Cleared first so that a pending result from an earlier identification does not
                // keep blocking step 1 after the user changes the number.
                IsIdentificationStatusPending = false;

                // This first query sends the trimmed identification. The method ends here only
                // when the response has no errors, reports success and says pending or approved.
                // Any other outcome continues to the sign-up validation.
                Response<RegistrationCustomerRequestResponseDTO> registrationCustomerpendingResponse = await _registrationCustomerRequestService.ValidateRegistrationCustomerPendingAsync(new RegistrationCustomerRequestDTO
                {
                    IdentificationTypeId = IdentificationType.Id,
                    Identification = Identification.Trim()
                });

                if (!registrationCustomerpendingResponse.Data.HasErrors && registrationCustomerpendingResponse.Data.Payload.Successful)
                {
                    // A pending request sets IsIdentificationStatusPending, which
                    // SlidingToIndexAsync checks at step 1.
                    if (registrationCustomerpendingResponse.Data.Payload.StatusPending)
                    {
                        global::Controls.UserDialogs.Maui.UserDialogs.Instance.HideHud();

                        await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Su cuenta está en revisión por la compañía y una vez aprobada le enviaremos un correo electrónico y mensaje de texto");

                        IsIdentificationStatusPending = true;

                        return false;
                    }
                    else if (registrationCustomerpendingResponse.Data.Payload.StatusApproved)
                    {
                        global::Controls.UserDialogs.Maui.UserDialogs.Instance.HideHud();

                        await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Ya te encuentras registrado en nuestra plataforma, por favor ingresa con tu usuario y contraseña.");

                        _navigationService.SetRootPage(ViewNames.LoginView, true);

                        return true;
                    }
                }

                // The second request sends Identification as typed, together with the
                // identification type and the selected state and city.
                CustomerSignUpValidationRequestDTO customerSignUpValidationRequest = new()
                {
                    Identification = Identification,
                    IdentificationType = IdentificationType,
                    StateId = State.Id,
                    CityId = City.Id
                };

                Response<CustomerSignUpValidationResponseDTO> customerSignUpValidationResponse =
                    await _customerSignUpService.ValidateCustomerAsync(customerSignUpValidationRequest);

                // A non-successful payload that carries a message is shown as it is and ends the
                // check. This branch is evaluated before HasErrors is looked at.
                if (customerSignUpValidationResponse.Data.Payload != null && !customerSignUpValidationResponse.Data.Payload.Successful
                    && !customerSignUpValidationResponse.Data.Payload.Message.IsNullOrEmpty())
                {
                    global::Controls.UserDialogs.Maui.UserDialogs.Instance.HideHud();

                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro",
                        customerSignUpValidationResponse.Data.Payload.Message);

                    return true;
                }
                else if (!customerSignUpValidationResponse.Data.HasErrors && customerSignUpValidationResponse.Data.Payload != null)
                {
                    // An existing customer gets an alert and is sent to the login page as the new
                    // root.
                    if (customerSignUpValidationResponse.Data.Payload.Exists)
                    {
                        global::Controls.UserDialogs.Maui.UserDialogs.Instance.HideHud();

                        await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Ya te encuentras registrado en nuestra plataforma, por favor ingresa con tu usuario y contraseña.");

                        _navigationService.SetRootPage(ViewNames.LoginView, true);

                        return true;
                    }
                    else if (customerSignUpValidationResponse.Data.Payload.CIFINResponse is not null)
                    {
                        CIFINResponseDTO cifinResponseData = customerSignUpValidationResponse.Data.Payload.CIFINResponse;

                        // A missing or unparseable CIFIN expedition date falls back to the
                        // placeholder date. TryParse resets its out value on failure, so the
                        // placeholder is assigned again.
                        DateTime tmpExpeditionDate = new(1900, 01, 01);
                        if (!DateTime.TryParse(cifinResponseData.Expeditiondate, out tmpExpeditionDate))
                            tmpExpeditionDate = new(1900, 01, 01);

                        // Null CIFIN names become empty strings, so the Trim calls in
                        // SaveCustomerAsync never see null for these fields.
                        FirstName = cifinResponseData.Firstname ?? string.Empty;
                        SecondName = cifinResponseData.Secondname ?? string.Empty;
                        Surname = cifinResponseData.Surname ?? string.Empty;
                        SecondSurname = cifinResponseData.SecondSurname ?? string.Empty;
                        CIIUCode = cifinResponseData.CiiuCode ?? string.Empty;
                        ExpeditionDate = tmpExpeditionDate;

                        //Bloquea los campos si el Ws cifin me retorna un nombre
                        DisableFieldCifin = string.IsNullOrWhiteSpace(cifinResponseData.Firstname) && string.IsNullOrWhiteSpace(cifinResponseData.Surname);

                        global::Controls.UserDialogs.Maui.UserDialogs.Instance.HideHud();

                        // The CIIU text is compared exactly and case-sensitively against
                        // CiiuCodes. With no match CiiuCode becomes null, and SaveCustomerAsync
                        // then sends the raw CIIUCode text.
                        if (!CIIUCode.IsNullOrEmpty())
                        {
                            CiiuCode = CiiuCodes.Where(x => x.Code.Equals(CIIUCode)).FirstOrDefault();
                        }
                        return false;
                    }
                    else
                    {
                        // With no CIFIN data the personal fields are cleared. Exists is known to
                        // be false here, because that case returned earlier, so this returns
                        // false.
                        SetDefaultValuesCifin();
                        global::Controls.UserDialogs.Maui.UserDialogs.Instance.HideHud();
                        return customerSignUpValidationResponse.Data.Payload.Exists;
                    }
                }

                // Reached when the sign-up validation response has errors or no payload. A generic
                // error alert is shown and true is returned.
                global::Controls.UserDialogs.Maui.UserDialogs.Instance.HideHud();

                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Se presentó un error al validar tus datos, por favor inténtalo nuevamente.");

                return true;
            }
            catch (Exception ex)
            {
                // The crash report is tagged with the class name and method name.
                Crashes.TrackError(ex, new Dictionary<string, string> { { nameof(SignUpB2BViewModel), nameof(ValidateCustomerAsync) } });

                global::Controls.UserDialogs.Maui.UserDialogs.Instance.HideHud();

                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Se presentó un error al validar tus datos, por favor inténtalo nuevamente.");

                return true;
            }
        }

        /// <summary>
        /// Reports the payload to Crashes as a new exception tagged with SaveCustomerAsync. It
        /// shows a generic alert unless displayAlert is false, which SaveCustomerAsync passes when
        /// it has already shown the server's own message.
        /// </summary>
        private async Task DisplayErroMessageAsync(string payload, bool displayAlert = true)
        {
            Crashes.TrackError(new Exception(payload), new Dictionary<string, string> { { nameof(SignUpB2BViewModel), nameof(SaveCustomerAsync) } });

            if (displayAlert)
            {
                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Algo pasó al registrar tu información, por favor inténtalo nuevamente.");
            }
        }

        /// <summary>
        /// Clears all five capture flags. ProcessTakePhoto takes the first true flag in its order,
        /// so only the latest requested document receives the next image.
        /// </summary>
        private void SetTakingPhotoDefaultValues()
        {
            TakingEstablishmentPhoto = false;
            TakingInvoicePhoto = false;
            TakingRutPhoto = false;
            TakingIdentificationPhoto = false;
            TakingAssociationPhoto = false;
        }

        /// <summary>
        /// Each take-photo method clears the flags, marks its own document, drops the previous
        /// image and success flag, and opens the camera popup. The image is stored only when
        /// ProcessTakePhoto is later called with a stream, so a cancelled capture leaves the
        /// document empty and not successful.
        /// </summary>
        private void EstablishmentTakePhoto()
        {
            SetTakingPhotoDefaultValues();
            TakingEstablishmentPhoto = true;
            EstablishmentSuccess = false;
            EstablishmentPhotoInformation = new();
            IsPhotoPopupOpen = true;
        }

        private void InvoiceTakePhoto()
        {
            SetTakingPhotoDefaultValues();
            TakingInvoicePhoto = true;
            InvoiceSuccess = false;
            InvoicePhotoInformation = new();
            IsPhotoPopupOpen = true;
        }

        /// <summary>
        /// A RUT can come from a photo or from a picked file, so starting a new capture clears both
        /// RutSuccess and RutFileSuccess.
        /// </summary>
        private void RutTakePhoto()
        {
            SetTakingPhotoDefaultValues();
            TakingRutPhoto = true;
            RutSuccess = false;
            RutFileSuccess = false;
            RutPhotoInformation = new();
            IsPhotoPopupOpen = true;
        }

        /// <summary>
        /// If a RUT was already captured by photo or file, the method asks for confirmation and
        /// uploads only on acceptance; otherwise it opens the picker directly. Exceptions go to
        /// ExceptionHandlerHelper.HandleConnectionException.
        /// </summary>
        private async Task UploadRutFileAsync()
        {
            await ExcecuteFuncAsync(async () =>
            {
                if (RutFileSuccess || RutSuccess)
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Ya habías cargado un archivo. Deseas cargarlo otra vez?", "Aceptar", "Cancelar", Evmeria.Mobile.Core.Enums.AlertType.Confirmation, async () =>
                    {
                        await UploadRutAsync();
                    });
                }
                else
                {
                    await UploadRutAsync();
                }
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// A null or empty selection wipes any earlier RUT, so cancelling a confirmed re-upload
        /// also drops the previous file. A picked file sets both flags, and GetRequestImagesList
        /// then includes it.
        /// </summary>
        private async Task UploadRutAsync()
        {
            FileInformation fileInformation = await SelectFileAsync();

            if (fileInformation is null || fileInformation.FileBase64String.IsNullOrEmpty())
            {
                RutFileSuccess = false;
                RutSuccess = false;
                RutPhotoInformation = new();
            }
            else
            {
                RutPhotoInformation = new()
                {
                    FileBase64String = fileInformation.FileBase64String,
                    FileName = fileInformation.FileName,
                    FileType = RegistrationImageTypeCode.RUT
                };
                RutFileSuccess = true;
                RutSuccess = true;
            }
        }

        private void IdentificationTakePhoto()
        {
            SetTakingPhotoDefaultValues();
            TakingIdentificationPhoto = true;
            IdentificationSuccess = false;
            IdentificationPhotoInformation = new();
            IsPhotoPopupOpen = true;
        }

        /// <summary>
        /// Returns null after showing an alert when the picker yields nothing or reports failure.
        /// An invalid file type gets its own message, and every other failure gets the generic one.
        /// </summary>
        private async Task<FileInformation> SelectFileAsync()
        {
            FileInformation fileInformation = await MediaPickerHelper.SelectFileAsync(true);

            if (fileInformation is null)
            {
                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "No se cargó el archivo.");
                return null;
            }
            if (fileInformation.Success.Equals(false))
            {
                if (fileInformation.Error == FileInformationError.InvalidFile)
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "El tipo de archivo seleccionado es inválido, solo se permiten imágenes o archivos PDF.");
                }
                else
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "No se cargó el archivo.");
                }

                return null;
            }
            return fileInformation;
        }

        /// <summary>
        /// Shows the alert for the first missing document and returns false. The order is
        /// establishment, invoice, identification (only when commercial fields are off), then
        /// association certificate (only when required). The RUT is never required here.
        /// </summary>
        private async Task<bool> ValidatePhotoFields()
        {
            if (!EstablishmentSuccess)
            {
                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "No olvide tomar una foto de la fachada de su establecimiento.");
                return false;
            }
            if (!InvoiceSuccess)
            {
                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "No olvide tomar una foto de una factura de un proveedor donde se indique el nombre del establecimiento, el Nit/Cédula y dirección.");
                return false;
            }
            if (!EnableCommercialField && !IdentificationSuccess)
            {
                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "No olvide tomar una foto de su cédula de ciudadanía.");
                return false;
            }
            // A certificate from either the camera or the file picker sets AssociationSuccess, so
            // both satisfy this check.
            if (EnableAssociationField && AssociationSuccess.Equals(false))
            {
                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "No olvide tomar una foto o adjuntar un archivo de tu certificado.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// On a response without errors and with a successful payload, replaces the business type
        /// list. Otherwise the list stays as it was. Exceptions go to
        /// ExceptionHandlerHelper.HandleException.
        /// </summary>
        private async Task GetBusinessTypes()
        {
            await ExcecuteFuncAsync(async () =>
            {
                Response<RegistrationBusinessUnitByBusinessTypeCollectionResponseDTO> response = await _registrationBusinessUnitByBusinessTypeService.GetAllWithBusinessUnitAndBusinessTypeAsync(new RegistrationBusinessUnitByBusinessTypeRequestDTO());

                if (!response.Data.HasErrors && response.Data.Payload.Successful)
                {
                    ICollection<RegistrationBusinessUnitByBusinessTypeDTO> data = response.Data.Payload.EntityCollection;

                    // Clears and refills the existing ObservableList instance, so anything holding
                    // that instance sees the new items.
                    BusinessUnitByBusinessTypes.Clear();
                    BusinessUnitByBusinessTypes.AddRange(data);
                }
            }, ExceptionHandlerHelper.HandleException);
        }

        /// <summary>
        /// Hides and disables the association field up front, so a failed load leaves no
        /// certificate requirement. A valid response replaces the list and resets the selection,
        /// the label and the certificate state. The picker is shown only when at least one
        /// association came back.
        /// </summary>
        private async Task LoadAssociationsAsync(Guid businessTypeId)
        {
            await ExcecuteFuncAsync(async () =>
            {
                AssociationVisible = false;
                EnableAssociationField = false;

                AssociationByBusinessTypeRequestDTO associationByBusinessTypeRequest = new()
                {
                    BusinessTypeId = businessTypeId,
                };
                var associationByBusinessTypeResponse = await _associationManagerService.GetAllByBusinessTypeAsync(associationByBusinessTypeRequest);

                if (ResponseExtensions.IsValidResponse(associationByBusinessTypeResponse))
                {
                    List<AssociationMinifiedDTO> associations = associationByBusinessTypeResponse.Data.Payload.EntityCollection.ToList();

                    Associations.Clear();
                    Associations.AddRange(associations);

                    AssociationSelected = null;
                    AssociationSelectedLabel = string.Empty;
                    AssociationSuccess = false;
                    AssociationFileSuccess = false;
                    AssociationPhotoInformation = new();

                    if (Associations.Any() is true)
                    {
                        AssociationVisible = true;
                        AssociationSelected = null;
                    }
                }
            }, ExceptionHandlerHelper.HandleException);
        }

        /// <summary>
        /// Builds the registration request with its images and saves it as pending, returning true
        /// only when the service reports success. It expects IdentificationType,
        /// BusinessUnitByBusinessType, Neighborhood, State and City to be set, as earlier steps
        /// enforce.
        /// </summary>
        public async Task<bool> SaveCustomerAsync()
        {
            string ciiuCode = CiiuCode is null || CiiuCode.Code.IsNullOrEmpty() ? CIIUCode : CiiuCode.Code;

            RegistrationImagesByRequestCollectionRequestDTO registrationImagesByRequestCollectionRequest = new()
            {
                EntityCollection = GetRequestImagesList(Identification.Trim())
            };

            // The device's IP addresses are serialized to JSON and sent as ClientIpaddress.
            DeviceIPAddressCollection deviceIPAddresses = await _deviceCommunicatorService.GetIPAddressesAsync();

            // Names are joined as "first second" and "surname second-surname", then uppercased,
            // and missing dates get the placeholder date. A neighborhood that requires user
            // definition sends the typed name uppercased with no Id; otherwise it sends its Id
            // with an empty name. The email is trimmed and lowercased.
            RegistrationCustomerRequestDTO customerRegistrationRequest = new()
            {
                IdentificationTypeId = IdentificationType.Id,
                Identification = Identification.Trim(),
                FirstName = $"{FirstName.Trim()} {SecondName.Trim()}"?.ToUpperInvariant(),
                LastName = $"{Surname.Trim()} {SecondSurname.Trim()}"?.ToUpperInvariant(),
                BirthDate = Birthdate ?? new DateTime(1900, 01, 01),
                BusinessName = BusinessName?.ToUpperInvariant(),
                NeighborhoodId = !Neighborhood.RequiresUserDefinition ? Neighborhood.Id : null,
                NeighborhoodName = Neighborhood.RequiresUserDefinition ? NeighborhoodNewName.Trim().ToUpper() : string.Empty,
                StateCode = State.Code,
                CityCode = City.Code,
                Ciiucode = ciiuCode,
                Password = Password.Trim(),
                ExpeditionDate = ExpeditionDate ?? new DateTime(1900, 01, 01),
                TributeCode = Tribute?.Code,
                FiscalResponsabilityCode = FiscalResponsability?.Code,
                EstablishmentName = EstablishmentName?.ToUpperInvariant(),
                ReceivePromotionalCommunications = ReceivePromotionalCommunications,
                ClientIpaddress = deviceIPAddresses.ToJSON(),
                Address = Address.Trim(),
                RegistrationBusinessUnitByBusinessTypeId = BusinessUnitByBusinessType.Id,
                PhoneNumber = PhoneNumber.Trim(),
                MobileNumber = MobileNumber.Trim(),
                Email = Email.Trim().ToLower(),
                AssociationId = AssociationSelected?.Id
            };

            RegistrationCustomerRequestSaveChangesRequestDTO registrationCustomerRequestSaveChangesRequest = new()
            {
                Entity = customerRegistrationRequest,
                RegistrationImagesByRequestCollectionRequest = registrationImagesByRequestCollectionRequest
            };

            Response<RegistrationCustomerRequestSaveChangesResponseDTO> registrationCustomerResponse =
                await _registrationCustomerRequestService.SaveRegistrationCustomerPendingStatusAsync(registrationCustomerRequestSaveChangesRequest);

            // A response with errors or without a payload goes to the final else, which logs it
            // and shows the generic alert.
            if (!registrationCustomerResponse.Data.HasErrors && registrationCustomerResponse.Data.Payload != null)
            {
                // For an unsuccessful payload, a server message, when present, is shown and logged
                // without the generic alert. With no message, only the log and the generic alert
                // happen.
                if (registrationCustomerResponse.Data.Payload.Successful.Equals(false))
                {
                    if (!registrationCustomerResponse.Data.Payload.Message.IsNullOrEmpty())
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", registrationCustomerResponse.Data.Payload.Message);

                        await DisplayErroMessageAsync(registrationCustomerResponse.ToJSON(), false);
                    }
                    else
                    {
                        await DisplayErroMessageAsync(registrationCustomerResponse.ToJSON());
                    }

                    return false;
                }
                else if (registrationCustomerResponse.Data.Payload.Successful ||
                         !registrationCustomerResponse.Data.Payload.Entity.Id.Equals(Guid.Empty))
                {
                    //CHECKLIST APPS - GUARDA TRACKING DE CORREO POR REGISTRO HIJO B2B
                    _applicationMonitoringService.TrackSignUp(customerRegistrationRequest.Email, Variables.NewJourneyWithoutSignIn);

                    // Success records the sign-up under the lowercased email with
                    // Variables.NewJourneyWithoutSignIn before returning true.
                    return true;
                }
                else
                {
                    await DisplayErroMessageAsync(registrationCustomerResponse.ToJSON());

                    return false;
                }
            }
            else
            {
                await DisplayErroMessageAsync(registrationCustomerResponse.ToJSON());

                return false;
            }
        }

        /// <summary>
        /// Always includes the establishment and invoice images. It adds the RUT when RutSuccess is
        /// true, the identification when commercial fields are off, and the association certificate
        /// when AssociationSuccess is true. For example, commercial fields on, a RUT and no
        /// association give three entries.
        /// </summary>
        private List<RegistrationImagesByRequestSaveChangesRequestDTO> GetRequestImagesList(string identification)
        {
            List<RegistrationImagesByRequestSaveChangesRequestDTO> registrationImagesByRequestList = new();

            var establishmentImage = new RegistrationImagesByRequestSaveChangesRequestDTO
            {
                Entity = new RegistrationImagesByRequestDTO
                {
                    Name = EstablishmentPhotoInformation.FileName
                },
                ImageContent = EstablishmentPhotoInformation.FileBase64String,
                RegistrationImageTypeCode = EstablishmentPhotoInformation.FileType
            };

            registrationImagesByRequestList.Add(establishmentImage);

            var invoiceImage = new RegistrationImagesByRequestSaveChangesRequestDTO
            {
                Entity = new RegistrationImagesByRequestDTO
                {
                    Name = InvoicePhotoInformation.FileName
                },
                ImageContent = InvoicePhotoInformation.FileBase64String,
                RegistrationImageTypeCode = InvoicePhotoInformation.FileType
            };

            registrationImagesByRequestList.Add(invoiceImage);

            if (RutSuccess)
            {
                var rutImage = new RegistrationImagesByRequestSaveChangesRequestDTO
                {
                    Entity = new RegistrationImagesByRequestDTO
                    {
                        Name = RutPhotoInformation.FileName
                    },
                    ImageContent = RutPhotoInformation.FileBase64String,
                    RegistrationImageTypeCode = RutPhotoInformation.FileType
                };

                registrationImagesByRequestList.Add(rutImage);
            }

            if (!EnableCommercialField)
            {
                var identificationImage = new RegistrationImagesByRequestSaveChangesRequestDTO
                {
                    Entity = new RegistrationImagesByRequestDTO
                    {
                        Name = IdentificationPhotoInformation.FileName
                    },
                    ImageContent = IdentificationPhotoInformation.FileBase64String,
                    RegistrationImageTypeCode = IdentificationPhotoInformation.FileType
                };

                registrationImagesByRequestList.Add(identificationImage);
            }

            if (AssociationSuccess)
            {
                registrationImagesByRequestList.Add(new()
                {
                    Entity = new()
                    {
                        Name = AssociationPhotoInformation.FileName,
                    },
                    ImageContent = AssociationPhotoInformation.FileBase64String,
                    RegistrationImageTypeCode = AssociationPhotoInformation.FileType,
                });
            }

            return registrationImagesByRequestList;
        }

        /// <summary>
        /// Clears the CIFIN-derived fields, sets the placeholder expedition date and sets
        /// DisableFieldCifin back to true.
        /// </summary>
        public void SetDefaultValuesCifin()
        {
            FirstName = string.Empty;
            SecondName = string.Empty;
            Surname = string.Empty;
            SecondSurname = string.Empty;
            CIIUCode = string.Empty;
            ExpeditionDate = new DateTime(1900, 01, 01);
            DisableFieldCifin = true;
        }

        /// <summary>
        /// Stores a captured image for the document whose Taking flag is set, checking
        /// establishment, invoice, RUT, identification and association in that order. With no flag
        /// set the stream is ignored. Exceptions go to HandleConnectionException.
        /// </summary>
        public void ProcessTakePhoto(Stream photoStream)
        {
            ExcecuteFunc(() =>
            {
                if (TakingEstablishmentPhoto)
                {
                    string establishmentImageName = $"{Establisment_PhotoName}{Identification.Trim()}";
                    PhotoInformation establishmentImage = GetPhotoInformationFromStream(photoStream, $"{establishmentImageName}{Photo_Extension}");
                    EstablishmentPhotoInformation = new()
                    {
                        FileBase64String = establishmentImage.FileBase64String,
                        FileName = establishmentImage.FileName,
                        FileType = RegistrationImageTypeCode.EstablishmentPhoto
                    };
                    EstablishmentSuccess = true;
                }
                else if (TakingInvoicePhoto)
                {
                    string invoiceImageName = $"{Invoice_PhotoName}{Identification.Trim()}";
                    PhotoInformation invoiceImage = GetPhotoInformationFromStream(photoStream, $"{invoiceImageName}{Photo_Extension}");
                    InvoicePhotoInformation = new()
                    {
                        FileBase64String = invoiceImage.FileBase64String,
                        FileName = invoiceImage.FileName,
                        FileType = RegistrationImageTypeCode.Invoice
                    };
                    InvoiceSuccess = true;
                }
                else if (TakingRutPhoto)
                {
                    string rutImageName = $"{Rut_PhotoName}{Identification.Trim()}";
                    PhotoInformation rutImage = GetPhotoInformationFromStream(photoStream, $"{rutImageName}{Photo_Extension}");
                    RutPhotoInformation = new()
                    {
                        FileBase64String = rutImage.FileBase64String,
                        FileName = rutImage.FileName,
                        FileType = RegistrationImageTypeCode.RUT
                    };
                    // A photo replaces any picked RUT file, so RutFileSuccess goes false while
                    // RutSuccess is true.
                    RutSuccess = true;
                    RutFileSuccess = false;
                }
                else if (TakingIdentificationPhoto)
                {
                    string identificationImageName = $"{Identification_PhotoName}{Identification.Trim()}";
                    PhotoInformation identificationImage = GetPhotoInformationFromStream(photoStream, $"{identificationImageName}{Photo_Extension}");
                    IdentificationPhotoInformation = new()
                    {
                        FileBase64String = identificationImage.FileBase64String,
                        FileName = identificationImage.FileName,
                        FileType = RegistrationImageTypeCode.Identification
                    };
                    IdentificationSuccess = true;
                }
                else if (TakingAssociationPhoto)
                {
                    var associationImageName = $"{Association_PhotoName}{Identification.Trim()}";
                    var associationImage = GetPhotoInformationFromStream(photoStream, $"{associationImageName}{Photo_Extension}");

                    AssociationPhotoInformation = new()
                    {
                        FileBase64String = associationImage.FileBase64String,
                        FileName = associationImage.FileName,
                        FileType = RegistrationImageTypeCode.Association
                    };
                    // As with the RUT, a camera certificate clears AssociationFileSuccess while
                    // marking AssociationSuccess.
                    AssociationSuccess = true;
                    AssociationFileSuccess = false;
                }
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// Reads the whole stream into a byte array with ToByteArray and base64-encodes it. The
        /// file name is used as given, and the caller supplies the document type.
        /// </summary>
        private PhotoInformation GetPhotoInformationFromStream(Stream fileStream, string fileName)
        {
            string imageBase64 = string.Empty;
            byte[] bFile = fileStream.ToByteArray();
            using (MemoryStream ms = new())
            {
                imageBase64 = Convert.ToBase64String(bFile);
            }
            PhotoInformation photoData = new()
            {
                FileName = fileName,
                FileBase64String = imageBase64
            };
            return photoData;
        }

        /// <summary>
        /// The view methods point PhotoInformation at the document's own object rather than a copy;
        /// CloseViewPhotoPopupCommand later assigns a new object, so the document's image is not
        /// cleared.
        /// </summary>
        private void IdentificationViewPhoto()
        {
            PhotoInformation = IdentificationPhotoInformation;
            IsViewPhotoPopupOpen = true;
        }

        private void RutViewPhoto()
        {
            PhotoInformation = RutPhotoInformation;
            IsViewPhotoPopupOpen = true;
        }

        private void InvoiceViewPhoto()
        {
            PhotoInformation = InvoicePhotoInformation;
            IsViewPhotoPopupOpen = true;
        }

        private void EstablishmentViewPhoto()
        {
            PhotoInformation = EstablishmentPhotoInformation;
            IsViewPhotoPopupOpen = true;
        }

        /// <summary>
        /// Like the other take-photo methods; it also clears AssociationFileSuccess, because the
        /// certificate can come from either source.
        /// </summary>
        private void AssociationTakePhoto()
        {
            SetTakingPhotoDefaultValues();
            TakingAssociationPhoto = true;
            AssociationSuccess = false;
            AssociationFileSuccess = false;
            AssociationPhotoInformation = new();
            IsPhotoPopupOpen = true;
        }

        private void AssociationViewPhoto()
        {
            PhotoInformation = AssociationPhotoInformation;
            IsViewPhotoPopupOpen = true;
        }

        /// <summary>
        /// Mirrors UploadRutFileAsync: it confirms before replacing an existing certificate and
        /// otherwise opens the picker directly.
        /// </summary>
        private async Task UploadAssociationFileAsync()
        {
            await ExcecuteFuncAsync(async () =>
            {
                if (AssociationFileSuccess || AssociationSuccess)
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Ya habías cargado un archivo. Deseas cargarlo otra vez?", "Aceptar", "Cancelar", Evmeria.Mobile.Core.Enums.AlertType.Confirmation, async () =>
                    {
                        await UploadAssociationAsync();
                    });
                }
                else
                {
                    await UploadAssociationAsync();
                }
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// A null or empty selection clears any earlier certificate. A picked file is stored with
        /// the Association image type and sets both success flags.
        /// </summary>
        private async Task UploadAssociationAsync()
        {
            FileInformation fileInformation = await SelectFileAsync();

            if (fileInformation is null || fileInformation.FileBase64String.IsNullOrEmpty())
            {
                AssociationFileSuccess = false;
                AssociationSuccess = false;
                AssociationPhotoInformation = new();
            }
            else
            {
                AssociationPhotoInformation = new()
                {
                    FileBase64String = fileInformation.FileBase64String,
                    FileName = fileInformation.FileName,
                    FileType = RegistrationImageTypeCode.Association
                };
                AssociationFileSuccess = true;
                AssociationSuccess = true;
            }
        }
    }
}
