/*
 * Tabbed main page. The constructor drops the manufacturers tab when that feature is off, picks
 * the starting tab through a strategy keyed by a remote setting, then subscribes to tab changes
 * and three messages. Each tab change is reported to monitoring and handed to the navigation
 * service. A deep-link message, or the page appearing, starts the shared deep-link queue. A
 * close-session message stops only the deep-link subscription.
 */
using TalvoDex.Mobile.Entity;
using CommunityToolkit.Mvvm.Messaging;
using TalvoDex.Mobile.Services.TaskQueue;

namespace TalvoDex.Mobile.Shared.Views;
using Services = TalvoDex.Mobile.Services;

public partial class MainView
{
    private readonly Evmeria.Mobile.Core.Interfaces.INavigationService _navigationService;
    private readonly TalvoDex.Mobile.Services.IApplicationMonitoringService _applicationMonitoringService;
    private readonly Evmeria.Core.Patterns.IStrategyService _strategyService;
    private readonly TalvoDex.Mobile.Services.IRemoteSettingsCacheService _remoteSettingsCacheService;
    private readonly TalvoDex.Core.FrontOffice.Interfaces.IDeepLinkService _deepLinkService;
    public MainView(Evmeria.Mobile.Core.Interfaces.INavigationService navigationService,
                    TalvoDex.Mobile.Services.IApplicationMonitoringService applicationMonitoringService,
                    Evmeria.Core.Patterns.IStrategyService strategyService,
                    TalvoDex.Mobile.Services.IRemoteSettingsCacheService remoteSettingsCacheService,
                    TalvoDex.Core.FrontOffice.Interfaces.IDeepLinkService deepLinkService)
    {
        InitializeComponent();

        _navigationService = navigationService;
        _applicationMonitoringService = applicationMonitoringService;
        _strategyService = strategyService;
        _remoteSettingsCacheService = remoteSettingsCacheService;
        _deepLinkService = deepLinkService;

        // Removal happens before the strategy runs, so the initial-page choice never sees the
        // removed tab.
        if (Services.FeaturesFlagService.EnableManufacturerModule.Equals(false))
        {
            var childToRemove = Children.Where(p => p.GetType().Name.Equals(TalvoDex.Mobile.Shared.Resources.ViewNames.ManufacturersView))
                                        .FirstOrDefault();

            if (childToRemove != null)
            {
                Children.Remove(childToRemove);
            }
        }

        // The strategy is resolved by the InitialPage setting and is given an array copy of the
        // current tabs.
        var initialPage = _strategyService.GetStrategy<TalvoDex.Mobile.Services.Strategies.IMainPageStrategy>(_remoteSettingsCacheService.InitialPage)
                                          .Strategy
                                          .GetInitialPage([.. Children]);

        CurrentPage = initialPage;

        // The handler is attached after CurrentPage is assigned, so the initial selection neither
        // counts as a tracked click nor updates the navigation service.
        CurrentPageChanged += MainPage_CurrentPageChanged;

        // A categories message can switch to the categories tab from anywhere in the app.
        WeakReferenceMessenger.Default.Register<CategoriesNavigationInformationMessage>(this, (r, message) =>
        {
            SetCategoriesCurrentPageAndNavigationInformation(message.Value);
        });

        WeakReferenceMessenger.Default.Register<DeepLinkReceivedMessage>(this, async (r, m) =>
        {
            await StartTaskQueue();
        });

        // Only the DeepLinkReceivedMessage registration is removed; the categories and
        // close-session registrations stay active.
        WeakReferenceMessenger.Default.Register<DeepLinkCloseSessionMessage>(this, (r, m) =>
        {
            UnsubscribeDeepLinkView();
        });
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();

        // A temporary ContentPage carries the requested mode; this page's own FullScreen is not
        // changed.
        Evmeria.Mobile.Core.PlatformExtensions.SetFullScreen(new Evmeria.Mobile.Core.ContentPage
        {
            FullScreen = Evmeria.Mobile.Core.Enums.FullScreenType.DisableBlockHardwareButtons
        });

        // Bar height and queue processing run only after push registration completes.
        await Helpers.PushNotificationHelper.RegisterAsync();

        if (Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.Android)
        {
            if (Parent is NavigationPage parentNavigationPage)
            {
                Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific.AppCompat.NavigationPage.SetBarHeight(parentNavigationPage, 37);
            }
        }

        await StartTaskQueue();
    }

    private void SetCategoriesCurrentPageAndNavigationInformation(CategoriesNavigationInformation categoriesNavigationInformation)
    {
        // Tabs are matched by runtime type name; when no categories tab exists, the message is
        // ignored.
        var categoriesView = Children.Where(p => p.GetType().Name.Equals(TalvoDex.Mobile.Shared.Resources.ViewNames.CategoriesView))
                                     .FirstOrDefault();

        if (categoriesView != null)
        {
            ((ViewModels.CategoriesViewModel)categoriesView.BindingContext).SetCategoriesNavigationInformation(categoriesNavigationInformation);

            // Assigning only when a different tab is shown avoids raising CurrentPageChanged
            // again.
            if (CurrentPage.GetType().Name.Equals(TalvoDex.Mobile.Shared.Resources.ViewNames.CategoriesView).Equals(false))
            {
                CurrentPage = categoriesView;
            }
        }
    }

    private void MainPage_CurrentPageChanged(object sender, EventArgs e)
    {
        // Tracking reads CurrentPage before the navigation service is updated with it.
        TrackMainTabbedClick();

        _navigationService.SetNavigationPage(CurrentPage);
    }

    private void TrackMainTabbedClick()
    {
        string currentPageEnumName;

        // A tab wrapped in a NavigationPage is named by its root page. For example, a
        // NavigationPage rooted in CategoriesView yields "CategoriesView".
        if (CurrentPage is NavigationPage navigationPage)
            currentPageEnumName = navigationPage.RootPage.GetType().Name;
        else
            currentPageEnumName = CurrentPage.GetType().Name;

        // A failed parse leaves result at the enum's zero value, and names that resolve to Default
        // are not tracked.
        _ = Enum.TryParse(currentPageEnumName, out TalvoDex.Mobile.Entity.MainTabbedPageChildrenEnum result);

        if(result.Equals(TalvoDex.Mobile.Entity.MainTabbedPageChildrenEnum.Default).Equals(false))
            _applicationMonitoringService.TrackMainTabbedPageClick(result);
    }
    private void UnsubscribeDeepLinkView()
    {
        WeakReferenceMessenger.Default.Unregister<DeepLinkReceivedMessage>(this);
    }
    private async Task StartTaskQueue()
    {
        // The queue is a single shared instance, so every caller starts the same queue.
        await DeepLinkTaskQueue.Instance.StartProcessingQueue();
    }
}
