/*
 * Shows the message for a B2B sign-up whose account awaits approval. NavigateParameters reads the
 * passed ParameterNavigator and builds a greeting with its User plus a fixed review notice. The
 * close command runs through ExcecuteFunc and makes StartupWithoutSignInB2BView the root page.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Shared.Resources;
using System.Windows.Input;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class SignUpCompletedB2BViewModel : MobileViewModelBase
    {
        private ParameterNavigator _parameterNavigator;
        private string _welcomeMessage;
        private string _userMessage;

        public ICommand CloseSignupCompletedCommand { get; }

        public SignUpCompletedB2BViewModel()
        {
            CloseSignupCompletedCommand = new Command(() =>
            {
                ExcecuteFunc(() =>
                {
                    _navigationService.SetRootPage(ViewNames.StartupWithoutSignInB2BView);
                });
            });
        }

        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            // Must run before the messages are bound; WelcomeMessage, for example, becomes "¡Hola!
            // " followed by the User value.
            _parameterNavigator = navigationParameters.GetValue<ParameterNavigator>(Variables.ParameterNavigator);

            WelcomeMessage = "¡Hola! " + _parameterNavigator.User;
            UserMessage = "Su cuenta está en revisión por la compañía y una vez aprobada le enviaremos un correo electrónico y mensaje de texto";
        }

        public string WelcomeMessage
        {
            get => _welcomeMessage;
            set => SetProperty(ref _welcomeMessage, value);
        }

        public string UserMessage
        {
            get => _userMessage;
            set => SetProperty(ref _userMessage, value);
        }

    }
}
