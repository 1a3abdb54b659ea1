/*
 * Handles the unauthenticated start screen: login, sign-up and guest entry into the store. Guest
 * entry can come from the button or from a DeepLinkReceivedMessage. It resets the stored location
 * and branch office, fetches the default branch office, and on success tracks a guest session and
 * makes MainView the root. Every navigation waits one second and then unregisters the deep-link
 * handler, so later deep links no longer trigger store entry from here.
 */
using Evmeria.Core.Api;
using Evmeria.Mobile.Core;
using CommunityToolkit.Mvvm.Messaging;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using System.Windows.Input;

namespace TalvoDex.Mobile.Shared.ViewModels;

internal class StartupWithoutSignInViewModel : MobileViewModelBase
{
    private readonly ISettingsPublicService _settingsPublicService;
    private readonly IApplicationMonitoringService _applicationMonitorinService;

    public ICommand LoginCommand { get; }
    public ICommand SignUpCommand { get; }
    public ICommand GoStoreCommand { get; }

    public StartupWithoutSignInViewModel(IApplicationMonitoringService applicationMonitorinService, ISettingsPublicService settingsPublicService)
    {
        _applicationMonitorinService = applicationMonitorinService;
        _settingsPublicService = settingsPublicService;

        LoginCommand = new Command(async () => { await NavigateToAsync(ViewNames.LoginView); });
        SignUpCommand = new Command(async () => { await NavigateToAsync(ViewNames.SignUpB2CView); });
        GoStoreCommand = new Command(async () => { await GoStoreAsync(); });

        // Registered at construction and removed after the first completed navigation; until then,
        // each deep-link message starts guest store entry.
        WeakReferenceMessenger.Default.Register<DeepLinkReceivedMessage>(this, async (r, m) =>
        {
            await GoStoreAsync();
        });
    }

    public override async Task OnViewAppearingAsync()
    {
        await base.OnViewAppearingAsync();
    }

    /// <summary>
    /// When setRootPage is true, a guest session is tracked and the page stack is replaced; when
    /// false, the view opens as a modal. Connection exceptions go to the shared handler.
    /// </summary>
    private async Task NavigateToAsync(string viewName, bool setRootPage = false)
    {
        await ExcecuteFuncAsync(async () =>
        {
            await Task.Delay(1000);

            if (setRootPage)
            {
                await _applicationMonitorinService.TrackGuestSession();
                _navigationService.SetRootPage(viewName);
            }
            else
            {
                await _navigationService.NavigateToModalAsync(viewName);
            }
            WeakReferenceMessenger.Default.Unregister<DeepLinkReceivedMessage>(this);
        }, ExceptionHandlerHelper.HandleConnectionException
        );
    }

    /// <summary>
    /// Busy state is reported and read through IsProcessing. A failed response navigates nowhere
    /// and leaves the branch office empty.
    /// </summary>
    private async Task GoStoreAsync()
    {
        await ExcecuteFuncAsync(async () =>
        {
            CustomerHelper.SetUnregisteredUserLocation(null);
            CustomerHelper.SetBranchOffice(new BranchOffice(), string.Empty);

            var response = await _settingsPublicService.GetBranchOfficeDefaultAsync(new BranchOfficeDefaultRequestDTO());
            // Both checks must pass: no errors in the response data and a successful payload.
            if (response.Data.HasErrors.Equals(false) && response.Data.Payload.Successful)
            {
                var entity = response.Data.Payload.Entity;

                CustomerHelper.SetBranchOffice(new BranchOffice
                {
                    Id = entity.Id,
                    AlternativeName = entity.AlternativeName,
                    Description = entity.Description,
                    Name = entity.Name,
                },
                Variables.NewJourneyWithoutSignIn);

                await NavigateToAsync(ViewNames.MainView, true);
            }
        },
        isBusy =>
        {
            IsProcessing = isBusy;
        },
        () => { return IsProcessing; }
        );
    }
}
