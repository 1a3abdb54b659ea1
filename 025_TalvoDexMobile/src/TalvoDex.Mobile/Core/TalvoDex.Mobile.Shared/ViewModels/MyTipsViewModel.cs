/*
 * Shows a list of supplier content cards for the user's branch office and lets the user filter
 * them, open or download each card's document, and rate it. Navigation parameters choose the mode:
 * when ModalTitleVisible is true, cards are loaded for a single category, otherwise for the
 * account. Appearing and refresh both call the loader for that mode. Each successful load replaces
 * an unfiltered backing list and the bound ContentBySupplierCards list, and SearchTip rebuilds the
 * bound list from that backing copy. Rating takes two steps: ShowRating remembers the card and
 * opens the popup, then RateCommand sends the chosen value for that remembered card.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using Evmeria.Core.Shared.Enums;
using Evmeria.Mobile.Core.Interfaces;
using CommunityToolkit.Mvvm.Input;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Entity;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Attributes;
using TalvoDex.Core.Shared.Helpers;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using TalvoDex.Mobile.Resources.Messages;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    /// <summary>
    /// Uses members inherited from SecureViewModelBase, such as ExcecuteFuncAsync,
    /// _navigationService, _deviceCommunicatorService, _applicationMonitoringService,
    /// IsUserAuthenticated, ViewDisplayed and Title, none of which are declared in this class.
    /// </summary>
    internal class MyTipsViewModel : SecureViewModelBase
    {
        #region Properties

        //Command
        public ICommand ShowCommand { get; }
        /// <summary>
        /// Reloads only while the view is displayed. It uses the same mode check as
        /// OnViewAppearingAsync, so a refresh never switches between category and account loading.
        /// </summary>
        public ICommand RefreshCommand { get; }
        public ICommand DownloadCommand { get; }
        public ICommand ShowRatingPopupCommand { get; }
        public ICommand RateCommand { get; }

        //List
        private List<ContentBySupplierCardDTO> _backedContentBySupplierCardList = new List<ContentBySupplierCardDTO>();

        /// <summary>
        /// Exposed for binding as the image shown while card images load.
        /// </summary>
        public string LoadingImageUrl => AppSettingsHelper.LoadingImageUrl;

        /// <summary>
        /// Local image resource name shown when a card image fails to load.
        /// </summary>
        private const string _errorImageUrl = "notification_error_loading.png";

        public string ErrorImageUrl => _errorImageUrl;

        /// <summary>
        /// Compared against the lowercased DocumentUrl, so ".PDF" and ".Pdf" also take the PDF
        /// viewer path.
        /// </summary>
        private const string _pdfExtension = ".pdf";

        //List
        public ObservableList<ContentBySupplierCardDTO> ContentBySupplierCards { get; set; } = new();

        //Rating
        private decimal _rating;

        /// <summary>
        /// A value of 0 means nothing has been selected yet. ShowRating resets it to 0, and
        /// RatingAsync refuses to send 0.
        /// </summary>
        public decimal Rating
        {
            get { return _rating; }
            set
            {
                SetProperty(ref _rating, value);
            }
        }

        private bool _showRatingPopup;

        /// <summary>
        /// Controls whether the rating popup is visible. It is opened by ShowRating and closed only
        /// after a rating is saved successfully.
        /// </summary>
        public bool ShowRatingPopup
        {
            get { return _showRatingPopup; }
            set
            {
                SetProperty(ref _showRatingPopup, value);
            }
        }

        /// <summary>
        /// The card being rated, set by ShowRating and read by RatingAsync. Before any popup has
        /// been opened it holds an empty DTO.
        /// </summary>
        private ContentBySupplierCardDTO _contentBySupplierCardToRating = new ContentBySupplierCardDTO();

        private bool _modalTitleVisible;

        /// <summary>
        /// Also acts as the mode flag read when the view appears and on refresh: true selects the
        /// category loader.
        /// </summary>
        public bool ModalTitleVisible
        {
            get { return _modalTitleVisible; }
            set
            {
                SetProperty(ref _modalTitleVisible, value);
            }
        }

        /// <summary>
        /// Read from the navigation parameters and sent only by the category loader.
        /// </summary>
        private Guid _categoryId;

        private bool _showButtonsForContentBySupplierCard;

        /// <summary>
        /// The public name differs from its backing field. Its value comes from remote settings
        /// each time the view appears.
        /// </summary>
        public bool ShowButtonsForKnowledgeLibrary
        {
            get { return _showButtonsForContentBySupplierCard; }
            set { SetProperty(ref _showButtonsForContentBySupplierCard, value); }
        }

        #endregion Properties

        /// <summary>
        /// Only the services used by this class are stored here; the security, monitoring and
        /// customer cache services go to the base class.
        /// </summary>
        public MyTipsViewModel(IContentBySupplierService contentBySupplierService, 
            IApplicationMonitoringService applicationMonitoringService,
            IContentBySupplierRatingService contentBySupplierRatingService, 
            IRemoteSettingsCacheService remoteSettingsCacheService,
            IContentBySupplierDownloadService contentBySupplierDownloadService,
            ISecurityService securityService,
            ICustomerCacheService customerCacheService) : base(securityService, applicationMonitoringService, customerCacheService)
        {
            _contentBySupplierService = contentBySupplierService;
            _contentBySupplierRatingService = contentBySupplierRatingService;
            _remoteSettingsCacheService = remoteSettingsCacheService;
            _contentBySupplierDownloadService = contentBySupplierDownloadService;

            ShowCommand = new Command<ContentBySupplierCardDTO>(async (contentBySupplierCard) => { await ShowAsync(contentBySupplierCard); });
            RefreshCommand = new Command(async () =>
            {
                if (ViewDisplayed)
                {
                     if (ModalTitleVisible){ await LoadContentBySupplierCardsByCategoryAsync(); }
                     else {  await LoadContentBySupplierCardsAsync(); }
                }
            });
            DownloadCommand = new Command<ContentBySupplierCardDTO>(async (contentBySupplierCard) => { await DownloadAsync(contentBySupplierCard); });
            ShowRatingPopupCommand = new Command<ContentBySupplierCardDTO>((contentBySupplierCard) => { ShowRating(contentBySupplierCard); });
            // Rating is split across two commands: ShowRatingPopupCommand picks the card, and this
            // command submits the currently selected value.
            RateCommand = new Command(async () => { await RatingAsync(); });
        }

        /// <summary>
        /// Runs before the view appears. It sets the mode flag and category id that
        /// OnViewAppearingAsync depends on, and takes Title from
        /// NavigationOptions.AccountOption.Label.
        /// </summary>
        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            NavigationOptions = navigationParameters.GetValue<Entity.NavigationOptions>(Variables.NavigationOptions);
            ModalTitleVisible = navigationParameters.GetValue<bool>(Variables.IsMyTipsModal);
            _categoryId = navigationParameters.GetValue<Guid>(Variables.CategoryId);

            Title = NavigationOptions.AccountOption.Label;
        }

        public override async Task OnViewAppearingAsync()
        {
            // The base class appearing logic runs first, then the remote settings are read, and
            // only then are the cards fetched.
            await base.OnViewAppearingAsync();
            LoadContentBySupplierSettings();
            if (ModalTitleVisible) { await LoadContentBySupplierCardsByCategoryAsync(); }
            else { await LoadContentBySupplierCardsAsync(); }
        }

        private async Task LoadContentBySupplierCardsAsync()
        {
            // ExcecuteFuncAsync is given ExceptionHandlerHelper.HandleConnectionException as the
            // handler for exceptions thrown during the request.
            await ExcecuteFuncAsync(async () =>
            {
                // The branch office id scopes the request to the customer's current branch.
                BranchOffice branchOffice = await CustomerHelper.GetBranchOfficeAsync();
                ContentBySupplierActivesRequestDTO request = new() { BranchOfficeId = branchOffice.Id };

                Response<ContentBySupplierActivesCollectionResponseDTO> response = await _contentBySupplierService.GetAllActivesInMyAccountAsync(request);

                // A load counts as successful only if there are no transport errors and the
                // payload reports Successful. Otherwise the server's UserMessage is shown, or a
                // fixed Spanish fallback when that message is null.
                if (!response.Data.HasErrors && response.Data.Payload.Successful)
                {
                    ICollection<ContentBySupplierCardDTO> contentBySupplierCardDTOTips = response.Data.Payload.EntityCollection;
                    _backedContentBySupplierCardList = new();
                    _backedContentBySupplierCardList.AddRange(contentBySupplierCardDTOTips);
                    // Replacing the bound list here drops any active search filter, even if the
                    // search box still shows text.
                    ContentBySupplierCards.Clear();
                    ContentBySupplierCards.AddRange(contentBySupplierCardDTOTips);
                }
                else
                {
                    string message = response.Data.Payload.UserMessage ?? "No se proceso la solicitud correctamente, inténtalo nuevamente.";
                    await _deviceCommunicatorService.PopupAlertAsync(Title, message);
                }
            }, ExceptionHandlerHelper.HandleConnectionException);
        }
        /// <summary>
        /// Same flow as LoadContentBySupplierCardsAsync, except the request also carries
        /// _categoryId and calls the by-category service method.
        /// </summary>
        private async Task LoadContentBySupplierCardsByCategoryAsync()
        {
            await ExcecuteFuncAsync(async () =>
            {
                BranchOffice branchOffice = await CustomerHelper.GetBranchOfficeAsync();
                ContentBySupplierRequestDTO request = new() { ContentBySupplierCategoryId = _categoryId, BranchOfficeId = branchOffice.Id };

                Response<ContentBySupplierActivesCollectionResponseDTO> response = await _contentBySupplierService.GetAllByContentCategoryIdAsync(request);

                if (!response.Data.HasErrors && response.Data.Payload.Successful)
                {
                    ICollection<ContentBySupplierCardDTO> contentBySupplierCardDTOTips = response.Data.Payload.EntityCollection;
                    _backedContentBySupplierCardList = new();
                    _backedContentBySupplierCardList.AddRange(contentBySupplierCardDTOTips);
                    ContentBySupplierCards.Clear();
                    ContentBySupplierCards.AddRange(contentBySupplierCardDTOTips);
                }
                else
                {
                    string message = response.Data.Payload.UserMessage ?? "No se proceso la solicitud correctamente, inténtalo nuevamente.";
                    await _deviceCommunicatorService.PopupAlertAsync(Title, message);
                }
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        private async Task ShowAsync(ContentBySupplierCardDTO contentBySupplierCardDTO)
        {
            // Returns before tracking, so cards without a URL are never recorded as opened.
            if (contentBySupplierCardDTO.DocumentUrl.IsNullOrEmpty()) { return; }
            _applicationMonitoringService.TrackContentBySupplierCard(contentBySupplierCardDTO, ContentBySupplierAction.Open);

            if(contentBySupplierCardDTO.DocumentUrl.ToLower().EndsWith(_pdfExtension))
            {
                await ExcecuteFuncAsync(async () =>
                {
                    await NavigateToPdfViewerAsync(contentBySupplierCardDTO.DocumentUrl);
                });
                
                return;
            }

            if (contentBySupplierCardDTO.ContentType.Equals(ContentBySupplierContentTypeAttribute.ContentTypeEnum.Text.ToString()))
            {
                await NavigateToTipsViewerAsync(contentBySupplierCardDTO);
                return;
            }

            if (contentBySupplierCardDTO.ContentType.Equals(ContentBySupplierContentTypeAttribute.ContentTypeEnum.Link.ToString()))
            {
                // For a Link card such as ".../deck.pptx" the extension is ".pptx". It is stripped
                // to "pptx" and looked up through the helper: a PowerPoint result is downloaded
                // and opened, a Text result goes to the tips viewer, and anything else is handed
                // to the system launcher.
                string? fileExtension = Path.GetExtension(contentBySupplierCardDTO.DocumentUrl.ToLower());
                if (!fileExtension.IsNullOrEmpty())
                {
                    var contentType = ContentBySupplierContentTypeHelper.GetContentBySupplierContentTypeInfoBasedOnStyleCode(fileExtension!.Replace(".","")).ContentType;
                    if (contentType.Equals(ContentBySupplierContentTypeAttribute.ContentTypeEnum.PowerPoint))
                    {
                        await OpenAsync(contentBySupplierCardDTO);
                        return;
                    }
                    else if (contentType.Equals(ContentBySupplierContentTypeAttribute.ContentTypeEnum.Text))
                    {
                        await NavigateToTipsViewerAsync(contentBySupplierCardDTO);
                        return;
                    }
                    else
                    {
                        await Launcher.OpenAsync(contentBySupplierCardDTO.DocumentUrl);
                        return;
                    }
                }
                
                // Reached when the URL has no extension, so the link is opened directly by the
                // system.
                await Launcher.OpenAsync(contentBySupplierCardDTO.DocumentUrl);
            }
            else { await OpenAsync(contentBySupplierCardDTO); }
        }

        /// <summary>
        /// Opens TipsViewerView modally, passing only the card's DocumentUrl.
        /// </summary>
        private async Task NavigateToTipsViewerAsync(ContentBySupplierCardDTO contentBySupplierCardDTO)
        {
            await ExcecuteFuncAsync(async () =>
            {
                await _navigationService.NavigateToModalAsync(ViewNames.TipsViewerView, new NavigationParameters
                {
                    { Content.DocumentUrl, contentBySupplierCardDTO.DocumentUrl },
                }, false);
            });
        }

        /// <summary>
        /// Records the download locally, and on the server only when the user is authenticated. A
        /// failed server save shows an alert but still goes on to open the document. Android opens
        /// the URL in the system browser, while other platforms download the file to the cache and
        /// open it.
        /// </summary>
        private async Task DownloadAsync(ContentBySupplierCardDTO contentBySupplierCardDTO)
        {
            if (contentBySupplierCardDTO.DocumentUrl.IsNullOrEmpty()) { return; }

            await ExcecuteFuncAsync(async () =>
            {
                _applicationMonitoringService.TrackContentBySupplierCard(contentBySupplierCardDTO, ContentBySupplierAction.Download);

                if (IsUserAuthenticated)
                {
                    ContentBySupplierDownloadSaveChangesRequestDTO request = new ()
                    {
                        Entity = new ContentBySupplierDownloadDTO()
                        {
                            ContentBySupplierId = contentBySupplierCardDTO.Id,
                        },
                        QueryPersistableAction = QueryPersistableAction.Create
                    };
                    Response<ContentBySupplierDownloadSaveChangesResponseDTO> response = await _contentBySupplierDownloadService.SaveChangesAsync(request);

                    // Unlike the loaders, this check also handles a null Payload, so the fallback
                    // message is shown instead of a Payload dereference.
                    if (response.Data.HasErrors || response.Data.Payload == null || !response.Data.Payload.Successful)
                    {
                        string message = response.Data.Payload?.UserMessage ?? "No se proceso la solicitud correctamente, inténtalo nuevamente.";
                        await _deviceCommunicatorService.PopupAlertAsync(Title, message);
                    }
                }

                // On Android the document is not downloaded. The browser opens it styled with the
                // app's primary color and with the title hidden.
                if (Microsoft.Maui.Devices.DeviceInfo.Platform.Equals(DevicePlatform.Android))
                {
                    await Browser.Default.OpenAsync(contentBySupplierCardDTO.DocumentUrl, new BrowserLaunchOptions
                    {
                        LaunchMode = BrowserLaunchMode.SystemPreferred,
                        TitleMode = BrowserTitleMode.Hide,
                        PreferredToolbarColor = ResourceHelper.PrimaryColor,
                        PreferredControlColor = Colors.White
                    });

                }
                else {
                    // Network or HTTP status failures inside GetFilePathAsync throw and are passed
                    // to HandleConnectionException.
                    string filePath = await GetFilePathAsync(contentBySupplierCardDTO);
                    if(filePath.IsNullOrEmpty()) {
                        await _deviceCommunicatorService.PopupAlertAsync(Title, "Algo pasó al momento de descargar el documento.");
                        return;
                    }
                    await Launcher.OpenAsync(new OpenFileRequest
                    {
                        File = new ReadOnlyFile(filePath)
                    });
                }
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// Used for PowerPoint links and for content types that are neither Text nor Link. It
        /// always downloads the file before opening it with the device's default app.
        /// </summary>
        private async Task OpenAsync(ContentBySupplierCardDTO contentBySupplierCardDTO) 
        {
            if (contentBySupplierCardDTO.DocumentUrl.IsNullOrEmpty()) { return; }
            await ExcecuteFuncAsync(async () =>
            {
                string filePath = await GetFilePathAsync(contentBySupplierCardDTO);

                await Launcher.OpenAsync(new OpenFileRequest
                {
                    File = new ReadOnlyFile(filePath)
                });
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        private async Task<string> GetFilePathAsync(ContentBySupplierCardDTO contentBySupplierCardDTO)
        {
            string? fileName = Path.GetFileName(contentBySupplierCardDTO.DocumentUrl);
            var filePath = Path.Combine(FileSystem.CacheDirectory, fileName);

            using var httpClient = new HttpClient();
            var response = await httpClient.GetAsync(contentBySupplierCardDTO.DocumentUrl);
            // Throws on a non-success status before the cache file is created, so an error
            // response is never written to disk.
            response.EnsureSuccessStatusCode();

            using var fileStream = System.IO.File.Create(filePath);
            using var stream = await response.Content.ReadAsStreamAsync();
            await stream.CopyToAsync(fileStream);

            return filePath;
        }

        /// <summary>
        /// Resets Rating before showing the popup, so a value left from a previously rated card is
        /// not sent by accident.
        /// </summary>
        private void ShowRating(ContentBySupplierCardDTO contentBySupplierCardDTO)
        {
            ExcecuteFunc(() =>
            {
                Rating = 0;
                _contentBySupplierCardToRating = contentBySupplierCardDTO;
                ShowRatingPopup = true;
            });
        }

        /// <summary>
        /// Matches text as a case-insensitive substring of Title or Description. For example,
        /// "riego" matches a title "Guía de Riego". Null or empty text restores the full backing
        /// list.
        /// </summary>
        public void SearchTip(string text)
        {
            List<ContentBySupplierCardDTO> filterContentBySupplierCards = new();
            if (!text.IsNullOrEmpty())
            {
                filterContentBySupplierCards = _backedContentBySupplierCardList.
                    Where(x => x.Title.Contains(text, StringComparison.InvariantCultureIgnoreCase)
                    || x.Description.Contains(text, StringComparison.InvariantCultureIgnoreCase)).ToList();
            }
            else { filterContentBySupplierCards = _backedContentBySupplierCardList; }

            ContentBySupplierCards.Clear();
            ContentBySupplierCards.AddRange(filterContentBySupplierCards);
        }

        private async Task RatingAsync()
        {
            await ExcecuteFuncAsync(async () =>
            {
                // A rating of 0 means no star was picked. The user is prompted and nothing is
                // sent.
                if (Rating == 0) 
                { 
                    await _deviceCommunicatorService.PopupAlertAsync(Title, "Recuerda seleccionar una calificación."); 
                    return; 
                }
                
                Response<ContentBySupplierRatingSaveChangesResponseDTO> response = await _contentBySupplierRatingService.SaveChangesAsync(new ContentBySupplierRatingSaveChangesRequestDTO()
                {
                    Entity = new ContentBySupplierRatingDTO()
                    {
                        ContentBySupplierId = _contentBySupplierCardToRating.Id,
                        Rating = Rating
                    },
                    QueryPersistableAction = QueryPersistableAction.Create
                });

                // On success the user is thanked, the rating is tracked with its value and the
                // popup is closed. On failure the popup stays open so the user can try again.
                if (!response.Data.HasErrors && response.Data.Payload.Successful)
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, "Gracias por tu calificación.");
                    _applicationMonitoringService.TrackContentBySupplierCard(_contentBySupplierCardToRating, ContentBySupplierAction.Rating, Rating);
                    ShowRatingPopup = false;
                }
                else
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, "Algo pasó al momento de envíar la calificación. inténtalo nuevamente.");
                }

            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// Called on every appearance, so a change in the remote setting takes effect the next time
        /// the view is shown.
        /// </summary>
        private void LoadContentBySupplierSettings()
        {
            ShowButtonsForKnowledgeLibrary = _remoteSettingsCacheService.GetShowButtonsForKnowledgeLibrary();
        }
        #region PrivateMethods

        /// <summary>
        /// Opens the modal PDF viewer with the URL as a Uri, the URL's last segment as the file
        /// name, and the save button hidden.
        /// </summary>
        private async Task NavigateToPdfViewerAsync(string url)
        {
            await _navigationService.NavigateToModalAsync(ViewNames.PdfViewerView, new NavigationParameters
            {
                { Variables.PdfDocumentSource,new Uri(url) },
                {Variables.PdfFileName, Path.GetFileName(url) },
                { Variables.ShowSavePdfButton, false}
            }, false);
        }
        #endregion PrivateMethods

        #region Fields
        /// <summary>
        /// All four services are assigned once, in the constructor.
        /// </summary>
        private readonly IContentBySupplierService _contentBySupplierService;
        private readonly IContentBySupplierRatingService _contentBySupplierRatingService;
        private readonly IRemoteSettingsCacheService _remoteSettingsCacheService;
        private readonly IContentBySupplierDownloadService _contentBySupplierDownloadService;
        #endregion Fields
    }
}
