/*
 * Memberless class that serves as the type argument of NotificationsUnreadResponseDTO.
 */
namespace TalvoDex.Core.DTO
{
    public class NotificationsUnreadDTO
    {
    }
}
