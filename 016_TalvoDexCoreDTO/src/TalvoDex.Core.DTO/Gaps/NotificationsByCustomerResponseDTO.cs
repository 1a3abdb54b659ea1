/*
 * Single-item query response typed to NotificationsByCustomerDTO, with no extra members.
 */
using Evmeria.Core.Api;
using TalvoDex.Core.DTO.Entity;

namespace TalvoDex.Core.DTO
{
    public class NotificationsByCustomerResponseDTO : QueryResponse<NotificationsByCustomerDTO>
    {
    }
}
