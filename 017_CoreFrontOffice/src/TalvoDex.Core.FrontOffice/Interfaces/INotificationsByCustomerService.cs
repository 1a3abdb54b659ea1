/*
 * Customer notification contract whose three async calls all take
 * NotificationsByCustomerInformationRequestDTO and differ only in their result. One returns the
 * unread count, one returns a single notification's full information, and one returns the whole
 * list in EntityCollection.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface INotificationsByCustomerService
{
    Task<Response<NotificationsUnreadResponseDTO>> NumberOfUnreadNotificationsAsync( NotificationsByCustomerInformationRequestDTO queryRequest);
    Task<Response<NotificationsByCustomerResponseDTO>> GetFullInfoAsync( NotificationsByCustomerInformationRequestDTO queryRequest);
    Task<Response<NotificationsByCustomerCollectionFullInfoResponseDTO>> GetAllNotificationsAsync( NotificationsByCustomerInformationRequestDTO queryRequest);
}
