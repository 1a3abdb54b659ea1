/*
 * Notification query response plus an EntityCollection list that starts empty, so an unfilled
 * response has zero items rather than null.
 */
using Evmeria.Core.Api;
using TalvoDex.Core.DTO.Entity;

namespace TalvoDex.Core.DTO
{
    public class NotificationsByCustomerCollectionFullInfoResponseDTO : QueryResponse<NotificationsByCustomerDTO>
    {
        public List<NotificationsByCustomerDTO> EntityCollection { get; set; } = new();
    }
}
