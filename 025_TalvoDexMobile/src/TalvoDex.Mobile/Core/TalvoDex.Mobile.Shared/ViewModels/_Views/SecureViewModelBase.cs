/*
 * Base view model for screens whose behaviour depends on sign-in state. Each time the view appears
 * it refreshes IsUserAuthenticated from the security service. The signup and login commands open
 * modal pages, and the StartupView setting chooses between the B2C and B2B pages. Log off first
 * asks the security service to end the session, and only if that succeeds clears local helpers,
 * the customer cache and monitoring, broadcasts close-session messages and replaces the root page.
 * HandleReceivedOTP pulls a numeric token from an incoming message into the bindable
 * ValidationCode.
 */
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core.Enums;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Constants = TalvoDex.Mobile.Services.Constants;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    /// <summary>
    /// Secure View Model Base
    /// </summary>
    internal abstract class SecureViewModelBase :
        PlatformViewModelBase
    {
        /// <summary>
        /// Security Service
        /// </summary>
        protected readonly ISecurityService _securityService;
        /// <summary>
        /// Application Monitoring Service
        /// </summary>
        protected readonly IApplicationMonitoringService _applicationMonitoringService;
        /// <summary>
        /// Customer Cache Service
        /// </summary>
        protected readonly ICustomerCacheService _customerCacheService;
        #region private memebers
        /// <summary>
        /// Validation Code
        /// </summary>
        private string _validationCode;
        /// <summary>
        /// Is User Authenticated
        /// </summary>
        private bool _isUserAuthenticated;
        /// <summary>
        /// Backs ShowNotAuthenticatedUserControl, which this class exposes for binding but never
        /// sets itself.
        /// </summary>
        private bool _showNotAuthenticatedUserControl;
        #endregion
        #region Commands
        /// <summary>
        /// Signup Command
        /// </summary>
        public ICommand SignupCommand { get; }
        /// <summary>
        /// Login Command
        /// </summary>
        public ICommand LoginCommand { get; }
        #endregion
        #region Settings
        /// <summary>
        /// Startup View Setting
        /// </summary>
        private readonly StartupViewEnum StartupView = AppSettingsHelper.StartupViewSetting;
        #endregion
        #region Ctor
        /// <summary>
        /// Secure View Model Base
        /// </summary>
        /// <param name="securityService">Security Service</param>
        /// <param name="applicationMonitoringService">Application Monitoring Service</param>
        /// <param name="customerCacheService">Customer Cache Service</param>
        public SecureViewModelBase(ISecurityService securityService,
            IApplicationMonitoringService applicationMonitoringService,
            ICustomerCacheService customerCacheService)
        {
            _securityService = securityService;
            _applicationMonitoringService = applicationMonitoringService;
            _customerCacheService = customerCacheService;
            // Command takes a plain action, so these async lambdas run as fire-and-forget and the
            // command's caller does not await their completion.
            SignupCommand = new Command(async () => await SignupProcessAsync());
            LoginCommand = new Command(async () => await LoginProcessAsync());
        }
        #endregion
        /// <summary>
        /// On View Appearing
        /// </summary>
        /// <returns>View Appearing Task</returns>
        public override async Task OnViewAppearingAsync()
        {
            await base.OnViewAppearingAsync();
            // Refreshing after the base work keeps the flag current on every appearance, for
            // example after returning from the login modal; LoginProcessAsync reads only this
            // stored flag.
            await IsUserAuthenticatedAsync();
        }
        /// <summary>
        /// Signup Process
        /// </summary>
        /// <returns>Signup Process Task</returns>
        protected virtual async Task SignupProcessAsync()
        {
            // GetType returns the runtime type, so the name passed to the signup page is that of
            // the concrete derived view model rather than SecureViewModelBase.
            Type derivedViewModel = this.GetType();
            await this.ExcecuteFuncAsync(async () =>
            {
                string signUpPage = string.Empty;
                // ClientAndSellerView maps to the B2C signup page; CadesView and any other value
                // fall through to the B2B page.
                switch (StartupView)
                {
                    case StartupViewEnum.ClientAndSellerView:
                        signUpPage = ViewNames.SignUpB2CView;
                        break;
                    case StartupViewEnum.CadesView:
                        signUpPage = ViewNames.SignUpB2BView;
                        break;
                    default:
                        signUpPage = ViewNames.SignUpB2BView;
                        break;
                }
                await _navigationService.NavigateToModalAsync(signUpPage, false, derivedViewModel.Name);
            });
        }
        /// <summary>
        /// Login Process
        /// </summary>
        /// <returns>Login Process Task</returns>
        protected virtual async Task LoginProcessAsync()
        {
            // Uses the flag last stored by IsUserAuthenticatedAsync rather than asking the
            // security service again.
            if (IsUserAuthenticated)
            {
                return;
            }
            // The login page opens modally and receives a FullScreen parameter set to
            // TransparentLoginView.
            await _navigationService.NavigateToModalAsync(ViewNames.LoginView, new NavigationParameters
            {
                { Constants.Variables.FullScreen, FullScreenType.TransparentLoginView }
            }, false);
        }
        /// <summary>
        /// Log off process
        /// </summary>
        /// <param name="navigateToLoginView">Navigate to login view</param>
        /// <returns>Logoff process task asynchronously</returns>
        protected virtual async Task LogOffAsync(bool navigateToLoginView = false)
        {
            // When the service returns false, no local cleanup runs and the app keeps its current
            // page and cached state.
            if (await _securityService.LogOffAsync())
            {
                await LogOffProcess(navigateToLoginView);
            }
        }
        /// <summary>
        /// Log off process
        /// </summary>
        /// <param name="navigateToLoginView">Navigate to login view</param>
        /// <returns>Log off process asynchronously</returns>
        protected virtual async Task LogOffProcess(bool navigateToLoginView = false)
        {
            await Task.Delay(500);
            PushNotificationHelper.Unregister();
            CustomerHelper.ClearAddress(false);
            _applicationMonitoringService.Reset();
            string viewName = string.Empty;
            // The root page uses the same mapping as signup: ClientAndSellerView leads to
            // StartupWithoutSignInView, and every other value leads to the B2B variant. LoginView
            // is used only when the caller asks for it.
            if (!navigateToLoginView)
            {
                switch (StartupView)
                {
                    case StartupViewEnum.ClientAndSellerView:
                        viewName = ViewNames.StartupWithoutSignInView;
                        break;
                    case StartupViewEnum.CadesView:
                        viewName = ViewNames.StartupWithoutSignInB2BView;
                        break;
                    default:
                        viewName = ViewNames.StartupWithoutSignInB2BView;
                        break;
                }
            }
            else
            {
                viewName = ViewNames.LoginView;
            }
            CustomerHelper.SetUnregisteredUserLocation(null);
            CustomerHelper.SetConsultingUserValidate(null);
            // Overwrites the cached customer data with an empty DTO instead of leaving the
            // previous customer's information.
            _customerCacheService.Save(new CustomerActiveInformationDTO());
            // Both messages go through the weak-reference messenger, so only recipients still
            // alive and registered for these message types react to the closed session.
            WeakReferenceMessenger.Default.Send(new LoadCartCloseSessionMessage(Constants.Variables.LoadCartCloseSession));
            WeakReferenceMessenger.Default.Send(new DeepLinkCloseSessionMessage(Constants.Variables.DeepLinkCloseSession));
            // Replacing the root page comes last, after all session state is cleared, so the new
            // page starts from the signed-out state.
            this._navigationService.SetRootPage(viewName, true, false);
        }
        /// <summary>
        /// Handle Received OTP
        /// </summary>
        /// <param name="message">Message</param>
        public void HandleReceivedOTP(string message)
        {
            // Splits on single spaces and overwrites ValidationCode for every token that parses as
            // an int, so the last numeric token wins. For example, "Code 4821 valid 5 min" leaves
            // "5". Tokens with attached punctuation such as "4821." do not parse. Digit strings
            // above 2147483647 also fail to parse.
            var messageSplit = message.Split(' ').ToList();      
            foreach (var item in messageSplit)
            {
                bool isParsable = int.TryParse(item, out int Code);
                if (isParsable) 
                {
                    // The original token text is stored, so leading zeros such as "0042" are kept
                    // rather than replaced by the parsed number.
                    ValidationCode = item.ToString();
                }
            }
        }
        /// <summary>
        /// Is User Authenticated
        /// </summary>
        public bool IsUserAuthenticated
        {
            get => _isUserAuthenticated;
            set => SetProperty(ref _isUserAuthenticated, value);
        }
        /// <summary>
        /// Gets or sets the validation code.
        /// </summary>
        public string ValidationCode
        {
            get => _validationCode;
            set => SetProperty(ref _validationCode, value);
        }
        /// <summary>
        /// Is User Authenticated Async
        /// </summary>
        /// <returns>Is User Authenticated Task</returns>
        protected async Task<bool> IsUserAuthenticatedAsync()
        {
            // Stores the result in the bindable property before returning it, so bindings and
            // later LoginProcessAsync calls see the same value the caller gets.
            IsUserAuthenticated = await _securityService.IsAuthenticatedAsync();
            return IsUserAuthenticated;
        }
        /// <summary>
        /// Show not authenticated user control
        /// </summary>
        public bool ShowNotAuthenticatedUserControl
        {
            get => _showNotAuthenticatedUserControl;
            set => SetProperty(ref _showNotAuthenticatedUserControl, value);
        }
    }
}
