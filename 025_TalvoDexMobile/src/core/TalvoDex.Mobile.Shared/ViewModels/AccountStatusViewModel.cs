/*
 * Drives the account statement screen. When the view appears, it fetches the customer's latest
 * statement, using the email and identification from the customer cache, and exposes it together
 * with a visibility flag. Both commands record which action was requested and then either open a
 * verification modal or, once verification has succeeded in this instance, go straight on.
 * Verification results arrive through MessagingCenter, and a true result resumes the pending
 * action from the stored download type. Completing opens a PDF viewer modal, either for the cached
 * latest statement or for a freshly generated one, or shows the service's user message.
 */
using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using System.Windows.Input;
using Variables = TalvoDex.Mobile.Services.Constants.Variables;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    class AccountStatusViewModel : PlatformViewModelBase
    {
        /// <summary>
        /// Remembers which command started the flow, because the verification callback resumes
        /// later without knowing it; if both commands are tapped, the last one wins.
        /// </summary>
        private AccountStatusDownloadType _downloadType;
        /// <summary>
        /// Set only by a true verification message and never cleared here, so once verified, later
        /// commands skip the modal.
        /// </summary>
        private bool _alreadyVerify;
        private CustomerAccountStatementResponseDTO _latestAccountStatus;

        private readonly ICustomerAccountStatementService _customerAccountStatementService;
        private readonly ICustomerCacheService _customerCacheService;
        private Color _primaryColorFromNavigation;

        public ICommand DownloadLatestCommand { get; private set; }
        public ICommand GenerateCommand { get; private set; }

        public AccountStatusViewModel(ICustomerAccountStatementService customerAccountStatementService, ICustomerCacheService customerCacheService)
        {
            DownloadLatestCommand = new Command(async () => await DownloadLatestAsync());
            GenerateCommand = new Command(async () => await GenerateAsync());

            Title = AppResources.AccountStatus_Title;

            // Every instance subscribes under the same string key, so unsubscribing first removes
            // any handler already registered under that key and keeps one message from running
            // several downloads.
            MessagingCenter.Unsubscribe<VerifyAccountAccountStatusCompletedViewModel, bool>(nameof(AccountStatusViewModel), Variables.VerifyAccountAccountStatusCompleted);
            MessagingCenter.Subscribe<VerifyAccountAccountStatusCompletedViewModel, bool>(nameof(AccountStatusViewModel), Variables.VerifyAccountAccountStatusCompleted, async (sender, result) =>
            {
                // A false result leaves the instance unverified and does nothing, so the user can
                // retry from either command.
                if (result)
                {
                    _alreadyVerify = true;
                    await CompletedDownloadAsync();
                }
                return;
            });

            _customerAccountStatementService = customerAccountStatementService;
            _customerCacheService = customerCacheService;
        }

        public override async Task OnViewAppearingAsync()
        {
            await base.OnViewAppearingAsync().ConfigureAwait(false);
            await LoadLastAccountStateAsync().ConfigureAwait(false);
        }

        private Task LoadLastAccountStateAsync()
        {
            return ExcecuteFuncAsync(async () =>
            {
                var customerCacheInformation = _customerCacheService.Get();
                var lastAccountStateResult = await _customerAccountStatementService.GetAsync(new()
                {
                    Email = customerCacheInformation.BasicInformation.Email,
                    Identification = customerCacheInformation.BasicInformation.Identification,
                });

                // A statement is kept only when the call has no errors and the payload reports
                // success; otherwise it is cleared so the download-latest option hides.
                if (!lastAccountStateResult.Data.HasErrors && lastAccountStateResult.Data.Payload.Successful)
                {
                    LatestAccountStatus = lastAccountStateResult.Data.Payload;
                }
                else
                {
                    LatestAccountStatus = null;
                }
                // ShowLatestAccountStatus is computed from LatestAccountStatus, so its change must
                // be raised explicitly for the view to update.
                OnPropertyChanged(nameof(ShowLatestAccountStatus));
            }, errorHandler: ExceptionHandlerHelper.HandleConnectionException);
        }

        private async Task GenerateAsync()
        {
            _downloadType = AccountStatusDownloadType.Generate;
            await DownloadAccountStatusAsync();
        }

        private async Task DownloadLatestAsync()
        {
            _downloadType = AccountStatusDownloadType.DownloadLatest;
            await DownloadAccountStatusAsync();
        }

        /// <summary>
        /// Without verification the download waits for the modal's completion message, which later
        /// calls CompletedDownloadAsync through the subscription.
        /// </summary>
        private async Task DownloadAccountStatusAsync()
        {
            if (!_alreadyVerify)
            {
                await _navigationService.NavigateToModalAsync(ViewNames.VerifyAccountAccountStatusView, new NavigationParameters()
                {
                    { Variables.PrimaryColor, _primaryColorFromNavigation }
                });
            }
            else
            {
                await CompletedDownloadAsync();
            }
        }

        private Task CompletedDownloadAsync()
        {
            return ExcecuteFuncAsync(async () =>
            {
                // There is no default branch, so any other download type completes silently.
                switch (_downloadType)
                {
                    case AccountStatusDownloadType.DownloadLatest:
                        await CompleteDownloadLatestAsync();
                        break;
                    case AccountStatusDownloadType.Generate:
                        await CompleteGenerateAccountStateAsync();
                        break;
                }
            }, errorHandler: ExceptionHandlerHelper.HandleConnectionException);
        }

        private async Task CompleteGenerateAccountStateAsync()
        {
            var customerCacheInformation = _customerCacheService.Get();

            var generateResult = await _customerAccountStatementService.GenerateAccountStatementPdfAsync(new CustomerAccountStatementRequestDTO
            {
                Email = customerCacheInformation.BasicInformation.Email,
                Identification = customerCacheInformation.BasicInformation.Identification,
                SendMail = true,
            });

            // A non-empty Url opens the viewer; failing that, a non-empty user message becomes an
            // alert; if neither is present, nothing is shown.
            if (!generateResult.Data.HasErrors && !string.IsNullOrEmpty(generateResult.Data?.Payload.Url))
            {
                await NavigateToPdfViewerAsync(generateResult.Data.Payload);
            }
            else if (!string.IsNullOrEmpty(generateResult.Data.Payload?.UserMessage))
            {
                await _deviceCommunicatorService.PopupAlertAsync(AppResources.AccountStatus_AlertTittle, generateResult.Data.Payload.UserMessage);
            }
        }

        private async Task NavigateToPdfViewerAsync(CustomerAccountStatementResponseDTO document)
        {
            // new Uri throws on a relative or malformed Url; both callers run this inside
            // ExcecuteFuncAsync with the connection exception handler.
            await _navigationService.NavigateToModalAsync(ViewNames.PdfViewerView, new NavigationParameters
            {
                { Variables.PdfDocumentSource,  new Uri(document.Url) },
                { Variables.PdfFileName, document.FileName },
                { Variables.ShowSavePdfButton, true },
                { Variables.PrimaryColor, _primaryColorFromNavigation },
            });
        }

        private async Task CompleteDownloadLatestAsync()
        {
            // Reuses the statement loaded by LoadLastAccountStateAsync instead of querying the
            // service again.
            await NavigateToPdfViewerAsync(LatestAccountStatus);
        }

        public CustomerAccountStatementResponseDTO LatestAccountStatus
        {
            get => _latestAccountStatus;
            set => SetProperty(ref _latestAccountStatus, value);
        }

        /// <summary>
        /// True only while a successfully loaded latest statement is held.
        /// </summary>
        public bool ShowLatestAccountStatus => LatestAccountStatus != null;
    }
}
