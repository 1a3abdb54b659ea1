/*
 * Request to send a verification code, pairing a notification type with SendCodeDTO parameters
 * that are never null right after construction.
 */
using Evmeria.Core.Api;
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.DTO
{
    public class SendCodeRequestDTO : QueryRequest<SendCodeDTO>
    {
        public NotificationGenericType NotificationType { get; set; }
        public SendCodeDTO Parameters { get; set; } = new SendCodeDTO();
    }
}
