/*
 * Runs a security-question check on the signed-in customer's account in two server round trips.
 * When the view appears, it sends the cached customer's identification and the current account to
 * fetch a question, and keeps the requisition id and question id from the reply. The user then
 * answers as text or, for the first-identification-document date question, as a date.
 * ValidateUserAnswerCommand sends that answer back with the stored ids. Both steps run through the
 * base class's ExcecuteFuncAsync and show popups on failure, and the answer step can only work
 * after the question step has set its state.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Mobile.Core.Interfaces;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    /// <summary>
    /// Extends ChangePasswordProcessViewModelBase and uses its services, such as the security
    /// service, customer cache and device communicator, together with its own validation service.
    /// </summary>
    class VerifyAccountChangePasswordSecurityQuestionViewModel : ChangePasswordProcessViewModelBase
    {
        #region Fields
        private readonly IUserSecurityValidationService _userSecurityValidationService;
        private bool _isValidatedSuccess;
        private string _securityQuestion;
        private string _userAnswer;
        private DateTime _expeditionDate;
        private bool _isSecurityQuestionDate;
        private bool _getSecurityInformationSuccess;
        /// <summary>
        /// Set from the question response and sent back unchanged with the answer, which links the
        /// two calls.
        /// </summary>
        private Guid _userRequisitionId;
        /// <summary>
        /// The question id from the fetch step, echoed in the answer request.
        /// </summary>
        private UIMessageKeyEnum _uIMessageKeyEnum;
        #endregion

        #region Commands
        public ICommand ValidateUserAnswerCommand { get; }
        #endregion

        #region Consturctor
        public VerifyAccountChangePasswordSecurityQuestionViewModel(ISecurityService securityService,
                                                                    ISendVerificationCodeService sendVerificationCodeService,
                                                                    IApplicationMonitoringService applicationMonitoringService,
                                                                    IUserSecurityValidationService userSecurityValidationService,
                                                                    ICustomerAddressService customerAddressService,
                                                                    ICustomerCacheService customerCacheService,
                                                                    ICustomerService customerService,
                                                                    ISMSServiceRetriever sMSServiceRetriever)
                                                                    : base(applicationMonitoringService, securityService, sendVerificationCodeService, customerAddressService, customerCacheService, customerService, sMSServiceRetriever)
        {
            _userSecurityValidationService = userSecurityValidationService;

            // The command takes no parameter and runs the async validation from a synchronous
            // handler, so callers cannot await it.
            ValidateUserAnswerCommand = new Command(async () => await ValidateUserAnswerAsync());
        }
        #endregion

        #region Methods
        public async override Task OnViewAppearingAsync()
        {
            await GetUserSecurityInformation();
        }
        private async Task GetUserSecurityInformation()
        {
            await ExcecuteFuncAsync(async () =>
            {
                var customer = _customerCacheService.Get();
                var account = await _securityService.GetAccountAsync();
                var request = new UserSecurityValidationRequestDTO()
                {
                    Identification = customer.BasicInformation.Identification,
                    IdentificationType = customer.BasicInformation.IdentificationType,
                    Account = account
                };

                var response = await _userSecurityValidationService.UserValidationCifinAsync(request);

                // A reply with errors or an unsuccessful payload stops the flow before any
                // question state is set, so GetSecurityInformationSuccess stays false.
                if (response.Data.HasErrors || !response.Data.Payload.Successful)
                {
                    // Shows the server's UserMessage, falling back to a fixed generic message when
                    // the payload or its message is null.
                    await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", response.Data.Payload?.UserMessage ?? "No fue posible validar la información, por favor inténtalo nuevamente.");
                    return;
                }

                var userValidationResponse = response.Data.Payload;
                SecurityQuestion = userValidationResponse.SecurityQuestion;
                _userRequisitionId = userValidationResponse.UserRequisitionId;
                _uIMessageKeyEnum = userValidationResponse.QuestionMessageId;

                // Only this question id switches the input to a date. For any other id the flag
                // keeps its previous value and the text answer is used.
                if(userValidationResponse.QuestionMessageId.Equals(UIMessageKeyEnum.DateFirstIdentificationDocument))
                {
                    IsSecurityQuestionDate = true;
                }

                // Set last, only after the question, ids and input mode are all in place.
                GetSecurityInformationSuccess = true;
            });
        }
        private async Task ValidateUserAnswerAsync()
        {
            // The check matches the input mode: a text question needs a non-empty UserAnswer, and
            // a date question needs ExpeditionDate to differ from DateTime.MinValue, its default
            // when no date is picked. A missing answer shows an alert and sends no request.
            if ((!IsSecurityQuestionDate && UserAnswer.IsNullOrEmpty()) || (IsSecurityQuestionDate && ExpeditionDate.Equals(DateTime.MinValue)))
            {
                await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", "Olvidaste ingresar tu respuesta, por favor inténtalo nuevamente.");
                return;
            }

            await ExcecuteFuncAsync(async () =>
            {
                var account = await _securityService.GetAccountAsync();
                var request = new UserAnswerValidationRequestDTO()
                {
                    UserAnswer = IsSecurityQuestionDate ? ExpeditionDate.ToString("dd'-'MMM'-'yyyy", System.Globalization.CultureInfo.InvariantCulture) : UserAnswer.ToUpper().Trim(),
                    UserRequisitionId = _userRequisitionId,
                    QuestionMessageId = _uIMessageKeyEnum,
                    Account = account
                };

                var response = await _userSecurityValidationService.ValidationUserAnswerAsync(request);

                if (response.Data.HasErrors || !response.Data.Payload.Successful)
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", response.Data.Payload?.UserMessage ?? "No fue posible validar la información, por favor inténtalo nuevamente.");
                    return;
                }

                // The success popup is awaited before the customer update request is recorded and
                // IsValidatedSuccess is raised.
                await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", "La información se ha validado exitosamente.");
                // Hands CustomerHelper a new update request that carries only the account's user
                // id.
                CustomerHelper.SetUpdateCustomerInformationRequest(new Entity.UpdateCustomerInformationRequest()
                {
                    UserId = account.User.Id
                });
                // Raised only on a successful answer. It notifies bindings through SetProperty.
                IsValidatedSuccess = true;
            });
        }
        #endregion

        #region Properties
        public bool IsValidatedSuccess
        {
            get => _isValidatedSuccess;
            set => SetProperty(ref _isValidatedSuccess, value);
        }
        #region SecurityQuestion
        public string SecurityQuestion
        {
            get => _securityQuestion;
            set => SetProperty(ref _securityQuestion, value);
        }
        public string UserAnswer
        {
            get => _userAnswer;
            set => SetProperty(ref _userAnswer, value);
        }
        public DateTime ExpeditionDate
        {
            get => _expeditionDate;
            set => SetProperty(ref _expeditionDate, value);
        }
        /// <summary>
        /// Gives the earliest selectable date as a "year,month,day" string, 80 years before the
        /// current year. In 2024 this is "1944,1,1".
        /// </summary>
        public string StartDate => $"{DateTime.Now.Year - 80},1,1";
        /// <summary>
        /// Gives the last day of the current year in the same format, for example "2024,12,31".
        /// </summary>
        public string EndDate => $"{DateTime.Now.Year},12,31";
        public bool IsSecurityQuestionDate
        {
            get => _isSecurityQuestionDate;
            set => SetProperty(ref _isSecurityQuestionDate, value);
        }
        public bool GetSecurityInformationSuccess
        {
            get => _getSecurityInformationSuccess;
            set => SetProperty(ref _getSecurityInformationSuccess, value);
        }
        #endregion
        #endregion
    }
}
