/*
 * Shows the user's addresses using the behaviour of AddressesViewModelBase, titled "Mis
 * Direcciones" and passing all seven services straight to the base. A navigation parameter
 * supplies the flag behind ModalTitleVisible. SetBranchOfficeAndAddressAsync is replaced by a
 * method that does nothing, so this screen sets no branch office or address through it.
 */
using Evmeria.Core.Api;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Views;
using IBranchOfficeService = TalvoDex.Core.FrontOffice.Interfaces.IBranchOfficeService;
using Constants = TalvoDex.Mobile.Services.Constants;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class MyAddressesViewModel : AddressesViewModelBase
    {
        #region Properties

        /// <summary>
        /// Starts false and changes only through NavigateParameters.
        /// </summary>
        private bool _modalTitleVisible;
        public bool ModalTitleVisible
        {
            get => _modalTitleVisible;
            set => SetProperty(ref _modalTitleVisible, value);
        }

        #endregion

        #region Constructors

        public MyAddressesViewModel(ICustomerAddressService customerAddressService,
                                    ISecurityService securityService,
                                    ICustomerCacheService customerCacheService,
                                    IApplicationMonitoringService applicationMonitoringService,
                                    IBranchOfficeService branchOfficeService,
                                    IAccountCacheService accountCacheService,
                                    ICustomerAddressManagerService customerAddressManagerService) : base(customerAddressService,
                                                                                                   securityService,
                                                                                                   customerCacheService,
                                                                                                   applicationMonitoringService,
                                                                                                   branchOfficeService,
                                                                                                   accountCacheService,
                                                                                                   customerAddressManagerService)
        {
            Title = "Mis Direcciones";
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads only the IsMyAddressesModal flag and does not call base.NavigateParameters, so any
        /// parameter handling in the base class is not run for this screen.
        /// </summary>
        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            ModalTitleVisible = navigationParameters.GetValue<bool>(Constants.Variables.IsMyAddressesModal);
        }

        /// <summary>
        /// Adds nothing to the base appearing logic; it only awaits it.
        /// </summary>
        public override async Task OnViewAppearingAsync()
        {
            await base.OnViewAppearingAsync();
        }

        /// <summary>
        /// Returns an already completed task without using customerAddress or closeView. Awaiting
        /// callers continue at once, and this call sets no branch office or address and closes no
        /// view.
        /// </summary>
        protected override Task SetBranchOfficeAndAddressAsync(CustomerAddressDTO customerAddress, bool closeView = true)
        {
            return Task.CompletedTask;
        }

        #endregion
    }
}
