/*
 * Drives a screen that shows the customer's latest commercial certificate and lets them open it or
 * generate a new one as a PDF. On appearing, it fetches the latest certificate for the cached
 * customer. Each download button records which kind of download was asked for. Unless the account
 * was already verified during this instance's life, it then opens a verification modal first. A
 * true result messaged back from the verification view model marks the account verified and
 * resumes the pending download by the recorded type, ending in a PDF viewer modal.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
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
using Telerik.Maui.Controls.BusyIndicator;
using Color = Microsoft.Maui.Graphics.Color;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    public class CommercialCertificateViewModel : PlatformViewModelBase
    {

        private readonly ICustomerBusinessCertificateService _customerBusinessCertificateService;

        private readonly ICustomerCacheService _customerCacheService;

        /// <summary>
        /// Set only by the verification message handler. Once true, later downloads skip the
        /// verification modal for as long as this instance lives.
        /// </summary>
        private bool _alreadyVerify;

        /// <summary>
        /// Remembers which button started a download, so that the download resumed after
        /// verification knows whether to open the loaded certificate or request a new one.
        /// </summary>
        private CommercialCertificateDownloadType _downloadType = CommercialCertificateDownloadType.GenerateNew;

        private CustomerBusinessCertificateResponseDTO? _lastCommercialCertificate;

        /// <summary>
        /// Forwarded as the primary color to both the verification modal and the PDF viewer modal.
        /// </summary>
        private Color _primaryColorFromNavigation;

        public ICommand DownloadLatestCommand { get; }

        public ICommand GenerateNewCommand { get; }

        public CustomerBusinessCertificateResponseDTO? LastCommercialCertificate
        {
            get => _lastCommercialCertificate;
            set => SetProperty(ref _lastCommercialCertificate, value);
        }

        /// <summary>
        /// Computed from LastCommercialCertificate, so changing that property does not notify this
        /// one by itself. LoadLastCertificateAsync raises the notice explicitly.
        /// </summary>
        public bool ShowLastCertificate => LastCommercialCertificate != null;

        public CommercialCertificateViewModel(ICustomerBusinessCertificateService customerBusinessCertificateService, ICustomerCacheService customerCacheService) : base()
        {
            _customerBusinessCertificateService = customerBusinessCertificateService;
            _customerCacheService = customerCacheService;
            Title = AppResources.CommercialCertificate_Title;
            DownloadLatestCommand = new Command(async () => await DownloadLatestAsync());
            GenerateNewCommand = new Command(async () => await GenerateNewAsync());
            // The subscriber is the class-name string, not the instance. Removing any earlier
            // registration first leaves a single handler, so one verification message triggers one
            // download.
            MessagingCenter.Unsubscribe<VerifyAccountCommercialCertificateCompletedViewModel, bool>(nameof(CommercialCertificateViewModel), Variables.VerifyAccountCommercialCertificateComplete);
            MessagingCenter.Subscribe<VerifyAccountCommercialCertificateCompletedViewModel, bool>(nameof(CommercialCertificateViewModel), Variables.VerifyAccountCommercialCertificateComplete, async (sender, result) =>
            {
                // A false result leaves the flag unset and downloads nothing.
                if (result)
                {
                    _alreadyVerify = true;
                    await CompleteDownloadCertificateAsync();
                }
            });
        }


        public async override Task OnViewAppearingAsync()
        {
            await base.OnViewAppearingAsync().ConfigureAwait(false);
            await LoadLastCertificateAsync().ConfigureAwait(false);
        }

        private Task LoadLastCertificateAsync()
        {
            // Exceptions thrown inside this work are handed to
            // ExceptionHandlerHelper.HandleConnectionException.
            return ExcecuteFuncAsync(async () =>
            {
                var mySelf = _customerCacheService.Get();
                var request = new CustomerBusinessCertificateRequestDTO()
                {
                    Email = mySelf.BasicInformation.Email!,
                    Identification = mySelf.BasicInformation.Identification
                };
                var response = await _customerBusinessCertificateService.GetAsync(request);
                // The certificate is kept only when the response has no errors and the payload
                // reports success. Otherwise it is cleared, so a previously shown certificate
                // disappears.
                if (!response!.Data!.HasErrors &&
                    response!.Data!.Payload!.Successful)
                {
                    LastCommercialCertificate = response.Data?.Payload;
                }
                else
                {
                    LastCommercialCertificate = null;
                }
                OnPropertyChanged(nameof(ShowLastCertificate));

            }, ExceptionHandlerHelper.HandleConnectionException);

        }

        private async Task GenerateNewAsync()
        {
            _downloadType = CommercialCertificateDownloadType.GenerateNew;
            await DownloadCertificateAsync();
        }

        private async Task DownloadLatestAsync()
        {
            _downloadType = CommercialCertificateDownloadType.Latest;
            await DownloadCertificateAsync();
        }

        private async Task DownloadCertificateAsync()
        {
            if (!_alreadyVerify)
            {
                // The download does not continue here. It resumes only when the constructor's
                // subscription receives a true result from the verification view model.
                await _navigationService.NavigateToModalAsync(ViewNames.VerifyAccountCommercialCertificateView, new NavigationParameters()
                {
                    { Variables.PrimaryColor, _primaryColorFromNavigation }
                });
            }
            else
            {
                await CompleteDownloadCertificateAsync();
            }
        }

        private Task CompleteDownloadCertificateAsync()
        {

            return ExcecuteFuncAsync(async () =>
            {
                // A download type other than these two does nothing.
                switch (_downloadType)
                {
                    case CommercialCertificateDownloadType.Latest:
                        await CompleteLatestDownloadAsync();
                        break;
                    case CommercialCertificateDownloadType.GenerateNew:
                        await CompleteNewDownloadAsync();
                        break;
                }
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        private async Task CompleteLatestDownloadAsync()
        {
            // Uses the certificate loaded on appearing. NavigateToPdfViewer dereferences it to
            // build the viewer's Uri.
            await NavigateToPdfViewer(LastCommercialCertificate!);
        }

        private async Task CompleteNewDownloadAsync()
        {
            var mySelf = _customerCacheService.Get();
            // Unlike the lookup request in LoadLastCertificateAsync, this request sets SendMail.
            var request = new CustomerBusinessCertificateRequestDTO()
            {
                Email = mySelf.BasicInformation.Email!,
                SendMail = true,
                Identification = mySelf.BasicInformation.Identification
            };
            var response = await _customerBusinessCertificateService.GenerateBusinessCertificatePdfAsync(request);
            // Accepted when there are no errors and either a URL is present or the payload reports
            // success. For example, a payload with a URL but Successful false still opens the
            // viewer.
            if (!response!.Data!.HasErrors &&
                (!string.IsNullOrEmpty(response.Data?.Payload?.Url) ||
                response!.Data!.Payload!.Successful))
            {
                var data = response.Data!.Payload!;
                await NavigateToPdfViewer(data);
            }
            else
            {
                // The user sees an alert only when the service supplied a user message. Otherwise
                // the failure passes silently.
                if (!string.IsNullOrEmpty(response.Data?.Payload?.UserMessage))
                {
                    await _deviceCommunicatorService.PopupAlertAsync(AppResources.CommercialCertificate_AlertTittle, response.Data.Payload.UserMessage);
                }
            }
        }

        private async Task NavigateToPdfViewer(CustomerBusinessCertificateResponseDTO document)
        {
            // The constructor new Uri(string) throws for a null or non-absolute URL. Here it runs
            // inside the ExcecuteFuncAsync work started by CompleteDownloadCertificateAsync, so
            // such errors go to the connection exception handler.
            await _navigationService.NavigateToModalAsync(ViewNames.PdfViewerView, new NavigationParameters()
            {
                { Variables.PdfDocumentSource, new Uri(document!.Url) },
                { Variables.PdfFileName, document!.FileName },
                { Variables.ShowSavePdfButton, true },
                { Variables.PrimaryColor, _primaryColorFromNavigation }
            });
        }
    }
}
