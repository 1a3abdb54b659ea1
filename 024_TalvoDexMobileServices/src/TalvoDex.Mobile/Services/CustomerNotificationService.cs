/*
 * Caches one customer's unread notification count for five minutes. A repeat call with the same
 * customer id inside that window returns the cached count. Otherwise the service records the id
 * and the time, then asks the notification service for a fresh number. Guid.Empty skips all of
 * this and returns the last count.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.IoC;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Services.Extensions;

namespace TalvoDex.Mobile.Services
{
    [RegisterDependency(Lifespan.Singleton)]
    public class CustomerNotificationService : ICustomerNotificationService
    {
        readonly int _refreshMinutes = 5;
        DateTime _timeLoaded;

        readonly INotificationsByCustomerService _notificationsByCustomerService;
        int _unreadNotificationsCount;
        Guid _customerId;
        public CustomerNotificationService()
        {
            _notificationsByCustomerService = DependencyLocator.GetInstance<INotificationsByCustomerService>();
        }

        public async Task<int> GetNumberOfUnreadNotificationsAsync(Guid customerId)
        {
            // For Guid.Empty, no request is made and the last stored count, 0 before any load, is
            // returned.
            if (customerId != Guid.Empty)
            {
                // Example: a count loaded for customer A is returned again for A within five
                // minutes; after that, or for customer B, a new request is sent.
                if (Loaded
                    && _customerId.Equals(customerId)
                    && (DateTime.Now - _timeLoaded).TotalMinutes <= _refreshMinutes)
                {
                    return _unreadNotificationsCount;
                }

                // Unlike the gift bonus cache, the count is not reset here, so an invalid response
                // leaves the previously stored count in place.
                Loaded = true;

                _customerId = customerId;
                _timeLoaded = DateTime.Now;

                var request = new NotificationsByCustomerInformationRequestDTO()
                {
                    CustomerId = customerId
                };

                var result = await _notificationsByCustomerService.NumberOfUnreadNotificationsAsync(request);
                if (result.IsValidResponse())
                {
                    _unreadNotificationsCount = result.Data.Payload.NumberOfUnreadNotification;
                }
            }

            return _unreadNotificationsCount;
        }

        public bool Loaded
        {
            get;
            set;
        }
    }
}
