/*
 * Loads the signed-in customer's notifications into a bindable list each time the view appears,
 * and opens a modal web view with the full content of a notification when the user taps one. The
 * customer id comes from the cached customer record, so that cache must be filled before the view
 * appears. Both the list load and the detail load go through ExcecuteFuncAsync with the
 * connection-exception handler. A failed or empty service response shows an alert and leaves the
 * current state alone. The list load replaces the contents of Notifications, and IsEmptyCollection
 * is computed from it afterwards.
 */
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Entity;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using System.Windows.Input;

using NavigationParameters = Evmeria.Core.Mvvm.NavigationParameters;


namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class NotificationsViewModel : MobileViewModelBase
    {
        private readonly INotificationsByCustomerService _notificationsByCustomerService;
        private readonly ICustomerCacheService _customerCacheService;
        /// <summary>
        /// Only its Loaded flag is touched here; it is set to false just before the detail modal
        /// opens.
        /// </summary>
        private readonly ICustomerNotificationService _customerNotificationService;
        /// <summary>
        /// Starts as an empty list so the bound view has a non-null collection before the first
        /// load.
        /// </summary>
        private ObservableList<NotificationsByCustomerDTO> _notifications = new ObservableList<NotificationsByCustomerDTO>();
        private bool _isEmptyCollection;

        public ICommand ShowNotificationDetailCommand { get; }

        public NotificationsViewModel(
            INotificationsByCustomerService notificationsByCustomerService,
            ICustomerCacheService customerCacheService,
            ICustomerNotificationService customerNotificationService) : base()
        {
            Title = "Notificaciones";
            _notificationsByCustomerService = notificationsByCustomerService;
            _customerCacheService = customerCacheService;
            _customerNotificationService = customerNotificationService;
            // The async lambda lets a tapped list item, passed as the command parameter, start the
            // detail request.
            ShowNotificationDetailCommand = new Command<NotificationsByCustomerDTO>(async (notification) => await ShowNotificationDetailAsync(notification));
        }

        public override async Task OnViewAppearingAsync()
        {
            await LoadNotificationsAsync();
            // Evaluated after the load, so an error response leaves the earlier items and this
            // flag reflects them rather than an empty list.
            IsEmptyCollection = Notifications.Count == 0;
        }

        public async Task LoadNotificationsAsync()
        {
            await ExcecuteFuncAsync(async () =>
            {
                // The request is keyed on BasicInformation.Id of the cached customer.
                var customerInfo = _customerCacheService.Get();
                var request = new NotificationsByCustomerInformationRequestDTO { CustomerId = customerInfo.BasicInformation.Id };
                var response = await _notificationsByCustomerService.GetAllNotificationsAsync(request);
                // Any one of these three conditions counts as a failure: service errors, no
                // payload, or a payload not marked Successful.
                if (response.Data.HasErrors || response.Data.Payload == null || !response.Data.Payload.Successful)
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Notificaciones", "Ocurrió un error obteniendo las ultimas notificaciones, por favor inténtalo nuevamente.");
                    return;
                }
                var notifications = response.Data.Payload.EntityCollection;
                // Clear comes before AddRange so each appearance replaces the list instead of
                // appending a second copy.
                Notifications.Clear();
                Notifications.AddRange(notifications);
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        public ObservableList<NotificationsByCustomerDTO> Notifications
        {
            get => _notifications;
            set => SetProperty(ref _notifications, value);
        }

        public bool IsEmptyCollection
        {
            get => _isEmptyCollection;
            set => SetProperty(ref _isEmptyCollection, value);
        }

        private async Task ShowNotificationDetailAsync(NotificationsByCustomerDTO notification)
        {
            await ExcecuteFuncAsync(async () =>
            {
                var request = new NotificationsByCustomerInformationRequestDTO { NotificationByCustomerId = notification.Id };
                var response = await _notificationsByCustomerService.GetFullInfoAsync(request);
                // A successful payload is still rejected when it has no Entity, because Content is
                // read from it below.
                if (response.Data.HasErrors || response.Data.Payload == null || !response.Data.Payload.Successful ||
                    response.Data.Payload.Entity == null)
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Notificaciones", "Ocurrió un error obteniendo el detalle de la notificación, por favor inténtalo nuevamente.");
                    return;
                }

                // Only two fields are carried: Extra1 from the tapped list item and Content from
                // the detail response. The web view uses Extra1 as its title and gzip-decompresses
                // Content.
                var notificationSelected = new NotificationsByCustomerDTO 
                {
                    Extra1 = notification.Extra1,
                    Content = response.Data.Payload.Entity.Content
                };
                _customerNotificationService.Loaded = false;
                NavigationParameters navigationParameters = new NavigationParameters { { Variables.SelectedNotification, notificationSelected } };
                await _navigationService.NavigateToModalAsync(ViewNames.NotificationsWebView, navigationParameters, false);

            }, ExceptionHandlerHelper.HandleConnectionException);
        }
    }
}
