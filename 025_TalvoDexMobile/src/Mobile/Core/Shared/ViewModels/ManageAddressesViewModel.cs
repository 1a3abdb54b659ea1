/*
 * Reuses AddressesViewModelBase's address-management behaviour, passing all seven services through
 * to it. Its own code only sets a fixed title, and OnViewAppearingAsync just awaits the base
 * implementation.
 */
using TalvoDex.Core.FrontOffice.Interfaces;
using Evmeria.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Services;
using IBranchOfficeService = TalvoDex.Core.FrontOffice.Interfaces.IBranchOfficeService;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class ManageAddressesViewModel : AddressesViewModelBase
    {
        #region Constructors
        public ManageAddressesViewModel(ICustomerAddressService customerAddressService, ISecurityService securityService, ICustomerCacheService customerCacheService, IApplicationMonitoringService applicationMonitoringService, IBranchOfficeService branchOfficeService, IAccountCacheService accountCacheService, ICustomerAddressManagerService customerAddressManagerService)
            : base(customerAddressService, securityService, customerCacheService, applicationMonitoringService, branchOfficeService, accountCacheService, customerAddressManagerService)
        {
            // The title is a literal string, not taken from AppResources as other views' titles
            // are.
            Title = "Mis Direcciones";
        }
        #endregion

        #region Public Methods
        public override async Task OnViewAppearingAsync()
        {
            await base.OnViewAppearingAsync();
        }
        #endregion
    }
}
