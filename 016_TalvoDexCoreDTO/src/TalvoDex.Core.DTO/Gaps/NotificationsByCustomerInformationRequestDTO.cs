/*
 * Notification query request carrying a customer Guid and one notification Guid; all three methods
 * of INotificationsByCustomerService take it.
 */
using Evmeria.Core.Api;
using TalvoDex.Core.DTO.Entity;

namespace TalvoDex.Core.DTO
{
    public class NotificationsByCustomerInformationRequestDTO : QueryRequest<NotificationsByCustomerDTO>
    {
        public Guid CustomerId { get; set; }
        public Guid NotificationByCustomerId { get; set; }
    }
}
