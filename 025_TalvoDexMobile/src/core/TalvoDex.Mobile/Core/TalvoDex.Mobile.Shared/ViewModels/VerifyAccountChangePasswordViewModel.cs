/*
 * Loads the cached customer's contact details for the account-verification step of the password
 * change flow and offers a command that opens the security-question view as a modal. The contact
 * details are fetched each time the view appears and are put into ContactInformationList. All
 * constructor arguments go to ChangePasswordProcessViewModelBase, which supplies the services,
 * navigation and alerts used here.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Mobile.Core.Interfaces;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Enums;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    class VerifyAccountChangePasswordViewModel : ChangePasswordProcessViewModelBase
    {
        #region Fields
        #endregion

        #region Commands
        public ICommand AdditionalInformationCommand { get; set; }
        #endregion

        #region Consturctor
        public VerifyAccountChangePasswordViewModel(ISecurityService securityService,
                                                    ISendVerificationCodeService sendVerificationCodeService,
                                                    IApplicationMonitoringService applicationMonitoringService,
                                                    ICustomerAddressService customerAddressService,
                                                    ICustomerCacheService customerCacheService,
                                                    ICustomerService customerService,
                                                    ISMSServiceRetriever sMSServiceRetriever)
                                                    : base(applicationMonitoringService, securityService, sendVerificationCodeService, customerAddressService, customerCacheService, customerService, sMSServiceRetriever)
        {
            // The async lambda awaits NavigateToSecurityQuestionViewAsync, so running the command
            // goes through the same ExcecuteFuncAsync wrapper used for contact loading.
            AdditionalInformationCommand = new Command(async () => await NavigateToSecurityQuestionViewAsync());
            // These two texts are fixed Spanish strings assigned once here, and nothing in this
            // class changes them later.
            AdditionalInformationText = "Si los datos no son correctos intente ";
            AdditionalInformationLabel = "recibir el código por otro correo o celular";
        }
        #endregion

        #region Methods
        /// <summary>
        /// Contact information is fetched again on every appearance, so the list shows the server's
        /// current data and not what an earlier visit loaded.
        /// </summary>
        public async override Task OnViewAppearingAsync()
        {
            await GetContactInformation();
        }
        private async Task GetContactInformation()
        {
            await ExcecuteFuncAsync(async () =>
            {
                // With no cached customer the method returns without a request or an alert, and
                // ContactInformationList keeps its contents.
                var customer = _customerCacheService.Get();
                if (customer is null)
                {
                    return;
                }

                var request = new CustomerContactInformationRequestDTO()
                {
                    CustomerId = customer.BasicInformation.Id
                };

                var response = await _customerAddressService.GetCustomerContactInformationAsync(request);

                // A response with errors or an unsuccessful payload stops the update after an
                // alert showing the payload's UserMessage, and the existing list is left as it
                // was.
                if (response.Data.HasErrors || !response.Data.Payload.Successful)
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", response.Data.Payload.UserMessage);
                    return;
                }

                var contactInformation = response.Data.Payload.EntityCollection;
                // Clearing before AddRange replaces the contents instead of appending to them. For
                // example, two entries from an earlier visit plus three returned now leave three,
                // not five.
                ContactInformationList.Clear();
                ContactInformationList.AddRange(contactInformation);
            });
        }
        protected async Task NavigateToSecurityQuestionViewAsync()
        {
            await ExcecuteFuncAsync(async () =>
           {
               // Opens the security-question view modally, with no navigation parameters.
               await _navigationService.NavigateToModalAsync(ViewNames.VerifyAccountChangePasswordSecurityQuestionView);
           });
        }
        #endregion

        #region Properties
        public string AdditionalInformationLabel { get; set; }
        public string AdditionalInformationText { get; set; }
        #endregion
    }
}
