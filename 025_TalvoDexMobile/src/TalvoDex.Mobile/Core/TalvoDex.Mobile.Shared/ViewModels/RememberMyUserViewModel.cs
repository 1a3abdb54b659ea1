/*
 * Recovers a forgotten username by SMS. The user enters a mobile number and accepts the terms.
 * SendUser validates both, records the attempt, collects the device IP addresses and sends the
 * request through the customer sign-up service. UserSent becomes true only when the service
 * reports success, so the view can switch to its confirmation state. Other commands open the legal
 * pages in the browser or return to the login view as the new root.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Mobile.Core;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Shared.Resources;
using System.Threading.Tasks;
using System.Windows.Input;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class RememberMyUserViewModel : MobileViewModelBase
    {
        private string _mobileNumber;

        public string MobileNumber
        {
            get { return _mobileNumber; }
            set { SetProperty(ref _mobileNumber, value); }
        }

        private bool _userSent;

        public bool UserSent
        {
            get { return _userSent; }
            set { SetProperty(ref _userSent, value); }
        }

        private bool _acceptTerms;

        public bool AcceptTerms
        {
            get { return _acceptTerms; }
            set { SetProperty(ref _acceptTerms, value); }
        }

        #region Public properties

        /// <summary>
        /// Public and settable, but nothing in this class assigns or reads it.
        /// </summary>
        public CustomerDTO Customer { get; set; }

        #endregion

        #region Private members

        private readonly ICustomerSignUpService _customerSignUpService;
        private readonly IApplicationMonitoringService _applicationMonitoringService;
        #endregion

        #region Ctor

        public ICommand SendUserCommand { get; }

        public ICommand SignInCommand { get; }

        public ICommand HabeasDataCommand { get; }

        public ICommand TermsConditionsCommand { get; }

        public ICommand PrivacyPolicyCommand { get; }

        public RememberMyUserViewModel(ICustomerSignUpService customerSignUpService, IApplicationMonitoringService applicationMonitoringService)
        {
            Title = "Recordar Usuario";

            _customerSignUpService = customerSignUpService;
            _applicationMonitoringService = applicationMonitoringService;

            SendUserCommand = new Command(async () => await SendUser());
            SignInCommand = new Command(() =>
            {
                ExcecuteFunc(() =>
                {
                    _navigationService.SetRootPage(ViewNames.LoginView);
                });
            });

            // Browser.OpenAsync is started without being awaited, so the command returns at once.
            // The URLs come from AppSettingsHelper.
            HabeasDataCommand = new Command(() => { Browser.OpenAsync(AppSettingsHelper.HabeasDataUrl); });
            TermsConditionsCommand = new Command(() => { Browser.OpenAsync(AppSettingsHelper.TermsConditionsUrl); });
            PrivacyPolicyCommand = new Command(() => { Browser.OpenAsync(AppSettingsHelper.PrivacyPolicyUrl); });
        }

        #endregion

        #region Methods

        /// <summary>
        /// The mobile number is checked before the terms, and only the first failing check shows an
        /// alert. Neither check starts the request.
        /// </summary>
        private async Task SendUser()
        {
            // IsNullOrEmpty lets a number made of spaces through to the service.
            if (MobileNumber.IsNullOrEmpty())
            {
                await _deviceCommunicatorService.PopupAlertAsync(Title, "Por favor escribe el número de celular.");
                return;
            }
            if (!AcceptTerms)
            {
                await _deviceCommunicatorService.PopupAlertAsync(Title, "No olvides aceptar los Términos y Condiciones.");
                return;
            }

            // Reset before the request, so after an earlier success the confirmation stays hidden
            // until this attempt also succeeds.
            UserSent = false;

            await ExcecuteFuncAsync(async () =>
            {
                // The attempt is tracked before the service is called, so failed sends are
                // recorded too.
                _applicationMonitoringService.TrackAccountManagement("recover_user"
                    , "customer_phone", MobileNumber);

                // The collected addresses are serialised with ToJSON into ClientIpaddress.
                // ClientImei is always sent as an empty string.
                var ipAddress = await _deviceCommunicatorService.GetIPAddressesAsync();

                RememberUserAccountRequestDTO request = new RememberUserAccountRequestDTO
                {
                    MobilePhone = MobileNumber,
                    Method = Core.DTO.Enums.SendMethod.SMS,
                    ClientIpaddress = ipAddress.ToJSON(),
                    ClientImei = ""
                };

                var response = await _customerSignUpService.SendUserAsync(request);

                // HasErrors gets a fixed alert. An unsuccessful payload shows the server's
                // Message. Either way UserSent stays false.
                if (response.Data.HasErrors)
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, "Ocurrió un error al enviar el usuario.");
                    return;
                }

                if (!response.Data.Payload.Successful)
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, response.Data.Payload.Message);
                    return;
                }

                // Reached only when both checks above pass, which is the sole place UserSent
                // becomes true.
                UserSent = true;
            });
        }

        #endregion
    }
}
