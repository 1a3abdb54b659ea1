/*
 * Opens a partner web page inside the app, choosing the partner flow from the navigation's
 * platform behaviour string. On appearing, one of three flows (Moviired, OffCorss, or a general
 * alliance request) runs through ExcecuteFuncAsync with the shared exception handler and asks a
 * service for a URL. On a valid response the flow sets SourceUrl and then ShowWebView. On failure
 * it shows an alert with the server's user message, or a resource fallback, and pops the modal.
 * The base appearing logic runs only after the chosen flow has finished.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core.Enums;
using Evmeria.Core.Extensions;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.MoviiRed;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Shared.Resources;
namespace TalvoDex.Mobile.Shared.ViewModels;
/// <summary>
/// Holds the bindable web view state; each property raises change notification through SetProperty.
/// </summary>
public class AlliancesWebViewModel : PlatformViewModelBase
{
    private readonly IMoviiRedService _moviiRedService;
    private readonly ICustomerCacheService _customerCacheService;
    private readonly IApiLevelOSService _apiLevelOSService;

    /// <summary>
    /// Starts as an empty string and is replaced only after a response passes IsValidResponse.
    /// </summary>
    public string SourceUrl
    {
        get => _sourceUrl;
        set => SetProperty(ref _sourceUrl, value);
    }

    /// <summary>
    /// Defaults to an empty list; only the default flow replaces it, so Moviired and OffCorss leave
    /// it empty.
    /// </summary>
    public List<string> ClosingUrls
    {
        get => _closingUrls;
        set => SetProperty(ref _closingUrls, value);
    }

    /// <summary>
    /// Stays false until a flow succeeds; every flow assigns SourceUrl before setting this to true.
    /// </summary>
    public bool ShowWebView
    {
        get => _showWebView;
        set => SetProperty(ref _showWebView, value);
    }

    private readonly IAlliancePetitionManagerService _alliancePetitionManagerService;
    private readonly IAllianceIntegrationService _allianceIntegrationService;
    private readonly IDeviceInformationService _deviceInformationService;

    private string _sourceUrl = string.Empty;
    private List<string> _closingUrls = new();
    private bool _showWebView;

    public AlliancesWebViewModel(
        IMoviiRedService moviiRedService,
        ICustomerCacheService customerCacheService,
        IAlliancePetitionManagerService alliancePetitionManagerService,
        IAllianceIntegrationService allianceIntegrationService,
        IDeviceInformationService deviceInformationService)
    {
        _moviiRedService = moviiRedService;
        _customerCacheService = customerCacheService;
        // Resolved through DependencyService rather than passed in through the constructor like
        // the other services.
        _apiLevelOSService = DependencyService.Get<IApiLevelOSService>();
        _alliancePetitionManagerService = alliancePetitionManagerService;
        _allianceIntegrationService = allianceIntegrationService;
        _deviceInformationService = deviceInformationService;
    }

    public override async Task OnViewAppearingAsync()
    {
        // Exact, case-sensitive string match: a value such as "moviired" or "OFFCORSS" falls
        // through to the default branch.
        switch (NavigationOptions.PlatformOption.Behaviour)
        {
            case "Moviired":
                Title = AppResources.Moviired_Title;
                await ExcecuteFuncAsync(ExecuteMoviiredLogicAsync, ExceptionHandlerHelper.HandleException);
                break;
            case "OffCorss":
                Title = AppResources.OffCorss_Title;
                await ExcecuteFuncAsync(ExecuteOffCorssLogicAsync, ExceptionHandlerHelper.HandleException);
                break;
            default:
                // The title comes from the category name here, unlike the two named alliances,
                // which use resource titles.
                Title = NavigationOptions.CategoryName;
                await ExcecuteFuncAsync(ExecuteDefaultLogicAsync, ExceptionHandlerHelper.HandleException);
                break;
        }

        // Awaited after the flow, so base appearing work waits for the URL request and any alert
        // or modal pop.
        await base.OnViewAppearingAsync();
    }

    #region MoviiRed
    private async Task ExecuteMoviiredLogicAsync()
    {
        // A missing customer or address does not stop this flow; their IDs fall back to Guid.Empty
        // in the request.
        var customer = _customerCacheService.Get();
        var address = await CustomerHelper.GetAddressAsync();
        // Device and location data are gathered one after another before the token request is
        // sent.
        var deviceInformation = await GetDeviceInformationMoviiredAsync();
        var locationInformationDTO = await GetLocationInformationAsync();
        var response = await _moviiRedService.GenerateTokenWithUrlAsync(new MoviiRedRequestDTO()
        {
            DeviceInformation = deviceInformation,
            LocationInfo = locationInformationDTO,
            CustomerAddressId = address?.Id ?? Guid.Empty,
            CustomerId = customer?.BasicInformation.Id ?? Guid.Empty
        });

        if (response.IsValidResponse())
        {
            SourceUrl = response.Data.Payload.Url;
            ShowWebView = true;
        }
        else
        {
            // Falls back to the resource message when Payload is null or carries no UserMessage.
            var userMessage = response.Data.Payload?.UserMessage ?? AppResources.Moviired_ErrorTokenResponse;
            await _deviceCommunicatorService.PopupAlertAsync(AppResources.Moviired_Title, userMessage);

            // The modal closes only after the alert has been awaited.
            await _navigationService.PopModalAsync();
        }
    }

    private async Task<MoviiRedLocationInformationDTO> GetLocationInformationAsync()
    {
        await Task.CompletedTask;

        // Reads the cached customer again and converts its coordinates to strings for the request.
        var customer = _customerCacheService.Get();
        return new MoviiRedLocationInformationDTO
        {
            Latitude = customer.BasicInformation.Latitude.ToString(),
            Longitude = customer.BasicInformation.Longitude.ToString()
        };
    }

    private async Task<MoviiRedDeviceInformationDTO> GetDeviceInformationMoviiredAsync()
    {
        var deviceInformation = await _deviceInformationService.GetDeviceInformationAsync(1000);
        // Copies the general device information field by field into the Moviired-specific DTO.
        return new MoviiRedDeviceInformationDTO
        {
            ApiLevel = deviceInformation.ApiLevel,
            DeviceId = deviceInformation.DeviceId,
            DeviceManufacturer = deviceInformation.DeviceManufacturer,
            DeviceName = deviceInformation.DeviceName,
            DeviceResolution = deviceInformation.DeviceResolution,
            IsFingerCompatible = deviceInformation.IsFingerCompatible,
            IsGPSCompatible = deviceInformation.IsGPSCompatible,
            OsName = deviceInformation.OsName,
            OsVersion = deviceInformation.OsVersion,
            IsJailbroken = deviceInformation.IsJailbroken
        };
    }
    #endregion

    #region OffCorss
    private async Task ExecuteOffCorssLogicAsync() => await ValidateInformationAsync();

    private async Task ValidateInformationAsync()
    {
        var customer = _customerCacheService.Get();
        var address = await CustomerHelper.GetAddressAsync();

        // Rejects a missing customer, a missing address, or an address whose Id is Guid.Empty,
        // then closes the modal without requesting a URL.
        if (customer == null || address == null || address.Id.Equals(Guid.Empty))
        {
            await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.OffCorss_UserValidationError_Message);
            await _navigationService.PopModalAsync();
            return;
        }

        // When the address email fails the check, the alert offers two callbacks. The first opens
        // the customer update view with the address passed under Variables.Address. The second
        // pops the modal.
        if (!address.Email.IsAnEmail())
        {
            await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.OffCorss_UserValidationUpdateEmail_Message,
                "Aceptar",
                "Cancelar",
                AlertType.Basic,
                async () => await _navigationService.NavigateToModalAsync(ViewNames.UpdateCustomerInformationView, new NavigationParameters { { Variables.Address, address } }),
                async () => await _navigationService.PopModalAsync(),
                null,
                TextAlignment.Center);

            // Returns in either case, so no URL is requested while the email is invalid.
            return;
        }

        // Reached only when the customer and the address both exist and the address Id is
        // non-empty.
        await GetOffCorssUrlAsync(customer.BasicInformation.Id, address.Id);
    }

    private async Task GetOffCorssUrlAsync(Guid customerId, Guid customerAddressId)
    {
        // The OffCorss request carries only the two validated IDs, with no device or location
        // data.
        var response = await _alliancePetitionManagerService.GetOffCorssUrlAsync(new OffCorssRequestDTO
        {
            CustomerId = customerId,
            CustomerAddressId = customerAddressId
        });

        if (response.IsValidResponse())
        {
            SourceUrl = response.Data.Payload.Url;
            ShowWebView = true;
        }
        else
        {
            var userMessage = response.Data.Payload?.UserMessage ?? AppResources.OffCorss_GetUrlError_Message;
            await _deviceCommunicatorService.PopupAlertAsync(Title, userMessage);

            await _navigationService.PopModalAsync();
        }
    }
    #endregion

    #region Default
    private async Task ExecuteDefaultLogicAsync()
    {
        var address = await CustomerHelper.GetAddressAsync();
        // The device information is passed unchanged, unlike the Moviired flow, which maps it to
        // its own DTO.
        var deviceInformation = await _deviceInformationService.GetDeviceInformationAsync(1000);
        var response = await _allianceIntegrationService.GetInformationAsync(new AllianceIntegrationRequestDTO
        {
            AllianceType = NavigationOptions.PlatformOption.Behaviour,
            DeviceInformation = deviceInformation,
            CustomerAddressId = address?.Id ?? Guid.Empty,
            Id = NavigationOptions.PlatformOption.Id
        });

        if (response.IsValidResponse())
        {
            SourceUrl = response.Data.Payload.Url;
            // The collection from the response replaces the default empty ClosingUrls list.
            ClosingUrls = response.Data.Payload.ResponseUrlCollection;
            ShowWebView = true;
        }
        else
        {
            // A null Payload and a null UserMessage both resolve to the same default alliance
            // error message.
            var userMessage = response.Data.Payload is null ? AppResources.DefaultAlliance_GetUrlError_Message : response.Data.Payload.UserMessage ?? AppResources.DefaultAlliance_GetUrlError_Message;
            await _deviceCommunicatorService.PopupAlertAsync(Title, userMessage);

            await _navigationService.PopModalAsync();
        }
    }
    #endregion
}
