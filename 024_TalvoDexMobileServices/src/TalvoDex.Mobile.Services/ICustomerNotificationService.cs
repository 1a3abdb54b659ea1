/*
 * Asynchronously counts unread notifications for a customer id; Loaded is a settable flag.
 */
using System;
using System.Threading.Tasks;

namespace TalvoDex.Mobile.Services
{
    public interface ICustomerNotificationService
    {
        Task<int> GetNumberOfUnreadNotificationsAsync(Guid customerId);
        bool Loaded { get; set; }
    }
}
