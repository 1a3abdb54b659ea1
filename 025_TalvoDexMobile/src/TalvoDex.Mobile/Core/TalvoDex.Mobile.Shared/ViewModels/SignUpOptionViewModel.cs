/*
 * Drives the sign-up options screen. On every appearance, after the base appearing logic runs, it
 * sets ShowNotAuthenticatedUserControl to true; the constructor only passes its services to the
 * base class.
 */
using Evmeria.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Services;
using System.Threading.Tasks;
using System.Windows.Input;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class SignUpOptionViewModel : SecureViewModelBase
    {
        public ICommand CloseSignupCompletedCommand { get; }

        public SignUpOptionViewModel(
            ISecurityService securityService,
            IApplicationMonitoringService applicationMonitoringService,
            ICustomerCacheService customerCacheService
        ) : base(securityService, applicationMonitoringService, customerCacheService)
        {

        }
        public override async Task OnViewAppearingAsync()
        {
            await base.OnViewAppearingAsync();
            ShowNotAuthenticatedUserControl = true;
        }

    }
}
