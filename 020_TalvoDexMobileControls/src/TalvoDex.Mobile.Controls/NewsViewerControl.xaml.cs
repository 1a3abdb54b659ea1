/*
 * Fetches one banner pop-up for the section named by NotificationKey and shows it in a popup over
 * the parent page, unless that same image was already dismissed. SetParentAsync builds the request
 * on a background task, takes the first pop-up returned, and switches to the main thread to set
 * the image and open the popup. The chosen pop-up and its image URL stay in fields that the close
 * and tap handlers later read. Closing (when the image loaded) or tapping stores the URL in
 * Preferences under the section key, which suppresses the same image next time. Showing, closing
 * and navigable taps are reported to the monitoring service.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.IoC;
using FFImageLoading.Maui;
using Microsoft.Maui.Storage;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Services.Helpers;
using Telerik.Maui.Controls;

namespace TalvoDex.Mobile.Controls;

public partial class NewsViewerControl : ContentView
{
    private readonly IApplicationMonitoringService _applicationMonitoringService;
    private readonly IBannerPopUpService _bannerPopUpService;
    /// <summary>
    /// Set by the image Error event and not reset here, so after a failed load the close button
    /// does not record the image as seen.
    /// </summary>
    private bool _errorLoading;
    /// <summary>
    /// Written only on the main thread when the popup opens; this value is what gets saved in
    /// Preferences as the seen marker.
    /// </summary>
    private string _imageUrl = string.Empty;
    /// <summary>
    /// Assigned on the background task in SetParentAsync and read later by the UI handlers.
    /// </summary>
    private BannerPopUpInformationDTO _popup;

    public NewsViewerControl()
    {
        InitializeComponent();

        UxNewsPopup.OutsideBackgroundColor = Color.FromRgba(100, 100, 100, 80);
        // Subscribed before any Source is assigned, so a failure on the first load is still
        // caught.
        UxNotificationImage.Error += UxNotificationImage_Error;

        // Services come from the locator because the constructor takes no parameters.
        _applicationMonitoringService = DependencyLocator.GetInstance<IApplicationMonitoringService>();
        _bannerPopUpService = DependencyLocator.GetInstance<IBannerPopUpService>();
    }

    private void UxNotificationImage_Error(object sender, CachedImageEvents.ErrorEventArgs e)
    {
        _errorLoading = true;
    }

    public void CloseControl()
    {
        if (UxNewsPopup.IsOpen)
            UxNewsPopup.IsOpen = false;
    }

    public Task SetParentAsync(ContentPage parentPage)
    {
        // Set on the caller's thread before the rest of the work moves to the thread pool.
        UxNewsPopup.PlacementTarget = parentPage;

        // The returned task finishes once the UI update is queued, not once the popup is actually
        // open, because BeginInvokeOnMainThread does not wait.
        return Task.Run(async () =>
        {
            try
            {
                var popUpRequestDTO = await GetBannerPopUpSpecificPopUpRequest();
                var response = await _bannerPopUpService.GetSpecificPopUpAsync(popUpRequestDTO);

                // Nothing is shown if the response has errors, the payload or collection is null
                // or empty, or the first item is null.
                if (!response.Data.HasErrors && response.Data.Payload != null)
                {
                    var popups = response.Data.Payload.PopUpCollection;

                    if (popups != null && popups.Count > 0)
                    {
                        _popup = popups.FirstOrDefault();

                        if (_popup != null)
                        {
                            MainThread.BeginInvokeOnMainThread(() =>
                            {
                                // The key is the enum name, e.g. "HomeSection". If the stored URL
                                // is "a.png" and the new path is "b.png", the popup shows; if both
                                // are "a.png", it shows only when AlwaysShowsUp is true.
                                if (!Preferences.Get(NotificationKey.ToString(), string.Empty).Equals(_popup.ImageFullPath) || AlwaysShowsUp)
                                {
                                    UxNotificationImage.Source = _imageUrl = _popup.ImageFullPath;
                                    UxNewsPopup.IsOpen = true;

                                    _applicationMonitoringService.TrackBannerClick(_popup.BannerPopUpId.ToString(),
                                                                                   BannerInteractionType.Showed,
                                                                                   viewName: NotificationKey.ToString(), bannerDescription: _popup.Description,
                                                                                   bannerType: BannerType.PopUp);
                                }
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a bad category id or a failed request, ends here and
                // makes the close button visible on the main thread.
                Evmeria.Mobile.Core.Helpers.ExceptionHandlerHelper.TrackException(ex);
                MainThread.BeginInvokeOnMainThread(SetCloseButtonVisible);
            }
        });
    }

    private async Task<BannerPopUpSpecificPopUpRequestDTO> GetBannerPopUpSpecificPopUpRequest()
    {
        var address = await CustomerHelper.GetAddressAsync();
        var branchOffice = await CustomerHelper.GetBranchOfficeAsync();
        Guid? selectedCategoryId = null;

        // Only ProductSection sends a category. Guid.Parse throws on a malformed stored value, and
        // that exception reaches the catch in SetParentAsync.
        if (NotificationKey.Equals(BannerStyleEnum.ProductSection))
        {
            var productCategoryId = Preferences.Get(Variables.PopupCategoryId, string.Empty);
            selectedCategoryId = productCategoryId.IsNullOrEmpty() ? null : (Guid?)Guid.Parse(productCategoryId);
        }

        // Cleared for every section, so a stored category id is used by at most one request.
        Preferences.Set(Variables.PopupCategoryId, string.Empty);

        var toReturn = new BannerPopUpSpecificPopUpRequestDTO
        {
            CustomerAddressId = address.Id,
            Style = NotificationKey,
            BranchOfficeId = branchOffice.Id,
            IncludeContentCategory = true,
            CategoryId = selectedCategoryId
        };

        // Styles not listed here leave BannerSection unset.
        switch (NotificationKey)
        {
            case BannerStyleEnum.ProductSection:
                toReturn.BannerSection = BannerSectionEnum.FirstTime.ToString();
                break;

            case BannerStyleEnum.HomeSection:
                toReturn.BannerSection = BannerSectionEnum.Promotion.ToString();
                break;

            case BannerStyleEnum.HomeSectionSeasonal:
                toReturn.BannerSection = BannerSectionEnum.Seasonal.ToString();
                break;

            case BannerStyleEnum.HomeSectionSustainability:
                toReturn.BannerSection = BannerSectionEnum.Sustainability.ToString();
                break;

            case BannerStyleEnum.HomeSectionNeightborhood:
                toReturn.BannerSection = BannerSectionEnum.City.ToString();
                break;
        }

        return toReturn;
    }

    private void SetCloseButtonVisible()
    {
        if (!UxNewsPopupCloseButton.IsVisible)
            UxNewsPopupCloseButton.IsVisible = true;
    }

    private void RadButton_Clicked(object sender, EventArgs e)
    {
        UxNewsPopup.IsOpen = false;
        // Only an image that loaded is remembered, so a failed one is tried again on the next
        // call.
        if (!_errorLoading)
        {
            Preferences.Set(NotificationKey.ToString(), _imageUrl);
        }

        _applicationMonitoringService.TrackBannerClick(_popup.BannerPopUpId.ToString(),
                                                       BannerInteractionType.Closed,
                                                       viewName: NotificationKey.ToString(), bannerDescription: _popup.Description,
                                                       bannerType: BannerType.PopUp);
    }

    /// <summary>
    /// When true, the popup opens even if Preferences already holds this image URL.
    /// </summary>
    public bool AlwaysShowsUp { get; set; }

    private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        if (_popup is not null)
        {
            // Only a pop-up with a product branch-office id or a category to navigate to raises
            // PopupClicked and closes. A tap on any other pop-up leaves it open.
            if (_popup.NavigationInformation?.ProductInformation?.ProductBranchOfficeId is not null ||
                _popup.NavigationInformation?.CategoryId is not null)
            {
                PopupClicked?.Invoke(_popup, new EventArgs());
                UxNewsPopup.IsOpen = false;
                _applicationMonitoringService.TrackBannerClick(_popup.BannerPopUpId.ToString(),
                                                               BannerInteractionType.Clicked,
                                                               viewName: NotificationKey.ToString(), bannerDescription: _popup.Description,
                                                               bannerType: BannerType.PopUp);
            }

            // Runs for every tap on a loaded pop-up, navigable or not, and ignores _errorLoading.
            Preferences.Set(NotificationKey.ToString(), _imageUrl);
        }
    }

    /// <summary>
    /// Drives the request style, the banner section and the Preferences key, so set it before
    /// calling SetParentAsync.
    /// </summary>
    public BannerStyleEnum NotificationKey { get; set; }

    /// <summary>
    /// Raised with the pop-up DTO as sender, not the control.
    /// </summary>
    public event EventHandler PopupClicked;
}
