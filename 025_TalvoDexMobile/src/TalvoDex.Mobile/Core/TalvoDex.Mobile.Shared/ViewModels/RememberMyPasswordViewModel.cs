/*
 * First step of password recovery. The user types a username, and SendPassword asks the customer
 * sign-up service for the contact details tied to it. On success it opens
 * RememberMyPwdNewJourneyView modally, passing a ParameterNavigator with the returned email, phone
 * number and username. Service errors, unsuccessful payloads and an empty username each end in an
 * alert on this view. Exceptions are reported to Crashes and shown through
 * DisplayErrorMessageAsync. Each time the view appears, the username watermark is refreshed from
 * remote settings, with a local resource as fallback.
 */
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Mobile.Core;
using Evmeria.Mobile.Core.Interfaces;
using Evmeria.Mobile.Core.Helpers;
using Microsoft.Maui.ApplicationModel;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Shared.Resources;
using System.Threading.Tasks;
using System.Windows.Input;
using static Microsoft.Maui.ApplicationModel.Permissions;
using Microsoft.Maui.Controls;
using Evmeria.Core.Extensions;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using TalvoDex.Mobile.Services.Constants;
using Evmeria.Core.Mvvm;
using Variables = TalvoDex.Mobile.Services.Constants.Variables;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class RememberMyPasswordViewModel : MobileViewModelBase
    {
        private string _username;

        public string Username
        {
            get { return _username; }
            set { SetProperty(ref _username, value); }
        }

        private bool _passwordSent;

        public bool PasswordSent
        {
            get { return _passwordSent; }
            set { SetProperty(ref _passwordSent, value); }
        }

        private readonly ICustomerSignUpService _customerSignUpService;

        private readonly IApplicationMonitoringService _applicationMonitoringService;
        private readonly IRemoteSettingsCacheService _remoteSettingsCacheService;
        /// <summary>
        /// Built only after a successful lookup and handed to the next view as a navigation
        /// parameter.
        /// </summary>
        private ParameterNavigator _parameterNavigator;

        public ICommand SendPasswordCommand { get; }

        public ICommand SignInCommand { get; }

        private string _waterTextLabel;
        public string WaterTextLabel
        {
            get { return _waterTextLabel; }
            set { SetProperty(ref _waterTextLabel, value); }
        }

        /// <summary>
        /// Read from AppSettingsHelper on every get, so it is not cached here.
        /// </summary>
        public bool IsComercialInformation
        {
            get
            {
                return AppSettingsHelper.IsEnableComercialInformation;
            }
        }

        /// <summary>
        /// Decides which "user does not exist" message SendPassword shows.
        /// </summary>
        public StartupViewEnum Startup
        {
            get
            {
                return AppSettingsHelper.StartupViewSetting;
            }
        }

        private string _rememberPasswordWatermarkText;

        public string RememberPasswordWatermarkText
        {
            get { return _rememberPasswordWatermarkText; }
            set { SetProperty(ref _rememberPasswordWatermarkText, value); }
        }

        #region Builder
        public RememberMyPasswordViewModel(ICustomerSignUpService customerSignUpService, IApplicationMonitoringService applicationMonitoringService, IRemoteSettingsCacheService remoteSettingsCacheService)
        {
            Title = "Recordar Contraseña";

            _customerSignUpService = customerSignUpService;
            _applicationMonitoringService = applicationMonitoringService;
            _remoteSettingsCacheService = remoteSettingsCacheService;

            // The lambda awaits SendPassword, whose own try/catch handles exceptions from the
            // lookup.
            SendPasswordCommand = new Command(async () => await SendPassword());
            SignInCommand = new Command(() =>
            {
                ExcecuteFunc(() =>
                {
                    // Replaces the navigation root with the login view instead of pushing it.
                    _navigationService.SetRootPage(ViewNames.LoginView);
                });
            });
        }
        #endregion

        #region Methods

        /// <summary>
        /// The watermark is recomputed on every appearance, so a changed remote label is picked up
        /// the next time the view is shown.
        /// </summary>
        public override Task OnViewAppearingAsync()
        {
            SetUsernamePlaceholder();

            return base.OnViewAppearingAsync();
        }

        #region NosigninP2

        /// <summary>
        /// Stops at the first problem: an empty username, a response with HasErrors, or a payload
        /// that is not Successful. Only a fully successful lookup reaches the navigation.
        /// </summary>
        private async Task SendPassword()
        {
            try
            {

                // IsNullOrEmpty lets whitespace such as "  " through to the service.
                if (Username.IsNullOrEmpty())
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, "Por favor escribe el nombre de usuario.");
                    return;
                }

                ActivateAccountRequestDTO requestDTO = new ActivateAccountRequestDTO
                {
                    Username = Username
                };

                var response = await _customerSignUpService.GetInformationForActivateUserAsync(requestDTO);

                // HasErrors marks a failed call as a whole and gets one fixed message. A payload
                // failure is handled separately below.
                if (response.Data.HasErrors)
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, "Ocurrio un error al obtener los datos de usuario y celular");
                    return;
                }

                string message = string.Empty;

                // When the payload reports failure, the alert depends on ErrorCode. USER_NOT_EXIST
                // gets a not-found message, with an extra line when Startup is Journey; any other
                // code gets a generic sending-error message.
                if (!response.Data.Payload.Successful)
                {
                    if (response.Data.Payload.ErrorCode.Equals("USER_NOT_EXIST"))
                    {
                        if (Startup.Equals(StartupViewEnum.Journey))
                        {
                            message = "Ups.. Al parecer el usuario que ingresaste no existe, por favor inténtalo nuevamente. Para mayor información comuníquese con SAC.";
                        }
                        else
                        {
                            message = "Ups.. Al parecer el usuario que ingresaste no existe, por favor inténtalo nuevamente.";
                        }
                    }
                    else
                    {
                        message = "Ups.. Se presentó un error al hacer el envío de tu contraseña, por favor inténtalo nuevamente.";
                    }

                    await _deviceCommunicatorService.PopupAlertAsync(Title, message);
                    return;
                }

                // IsMobile is always true here. Email, Mobile and User come straight from the
                // payload.
                _parameterNavigator = new ParameterNavigator
                {
                    Email = response.Data.Payload.Email,
                    Mobile = response.Data.Payload.PhoneNumber,
                    User = response.Data.Payload.Username,
                    IsMobile = true
                };

                // The key Variables.ParameterNavigator is the one RememberMyPwdNewJourneyViewModel
                // reads in NavigateParameters, so the two must stay the same.
                await _navigationService.NavigateToModalAsync(ViewNames.RememberMyPwdNewJourneyView, new Evmeria.Core.Mvvm.NavigationParameters()
                {
                    { Variables.ParameterNavigator, _parameterNavigator }
                }, false);
            }
            catch (Exception ex)
            {
                // The exception is reported here. DisplayErrorMessageAsync then reports a second
                // record built from its full message.
                Crashes.TrackError(ex, new Dictionary<string, string> { { "RememberMyPasswordViewModel", "SendPassword" } });
                // string.Empty is passed as the message, so the user sees the default text rather
                // than the exception details.
                await DisplayErrorMessageAsync(ex.GetFullExceptionMessage(), string.Empty);
            }
        }

        /// <summary>
        /// Payload is used only in the tracked exception. An empty or null message is replaced by a
        /// fixed default text, and the alert title is always "Mi Registro", not the view's Title.
        /// </summary>
        private async Task DisplayErrorMessageAsync(string payload, string message)
        {
            Crashes.TrackError(new Exception(payload), new Dictionary<string, string> { { "RememberMyPasswordViewModel", "SendPassword" } });
            string defaultMessage = message.IsNullOrEmpty() ? "Algo pasó al registrar tu información, por favor inténtalo nuevamente." : message;
            await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", defaultMessage);
        }

        #endregion

        /// <summary>
        /// The remote label wins when it is non-empty. Otherwise the RememberPasswordWatermarkText
        /// resource is used.
        /// </summary>
        private void SetUsernamePlaceholder()
        {
            RememberPasswordWatermarkText = _remoteSettingsCacheService.LabelRememberPasswordUser.IsNullOrEmpty() ? ResourceHelper.Get<string>("RememberPasswordWatermarkText") : _remoteSettingsCacheService.LabelRememberPasswordUser;
        }

        #endregion
    }
}
