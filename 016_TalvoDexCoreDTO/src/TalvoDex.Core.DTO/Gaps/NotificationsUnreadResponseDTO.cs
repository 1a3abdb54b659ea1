/*
 * Query response whose payload is just the NumberOfUnreadNotification integer; its type argument
 * has no members.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class NotificationsUnreadResponseDTO : QueryResponse<NotificationsUnreadDTO>
    {
        public int NumberOfUnreadNotification { get; set; }
    }
}
