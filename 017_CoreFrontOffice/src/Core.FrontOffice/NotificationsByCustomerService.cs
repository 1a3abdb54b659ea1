/*
 * Queries a customer's notifications through an operation proxy: the count of unread ones, full
 * information, and the whole notification list. All three methods take the same
 * NotificationsByCustomerInformationRequestDTO. They differ only in the NotificationsByCustomer
 * operation name and the response type they ask the proxy for, and each returns the full Response
 * wrapper. They share no state beyond the proxy, so they can be called in any order.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using System.Threading.Tasks;

namespace TalvoDex.Core.FrontOffice;

[RegisterDependency]
public class NotificationsByCustomerService(IOperationProxy operationProxy) : INotificationsByCustomerService
{
    private readonly IOperationProxy _operationProxy = operationProxy;

    /// <summary>
    /// Only the operation name and response type separate this method from GetFullInfoAsync; the
    /// same request DTO yields an unread count here.
    /// </summary>
    public async Task<Response<NotificationsUnreadResponseDTO>> NumberOfUnreadNotificationsAsync(
        NotificationsByCustomerInformationRequestDTO queryRequest)
    {
        var request =
            ApiHelper.GetNewApiRequest(OperationNames.NotificationsByCustomer.NumberOfUnreadNotifications, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<NotificationsUnreadResponseDTO>(request);
    }
    public async Task<Response<NotificationsByCustomerResponseDTO>> GetFullInfoAsync(
        NotificationsByCustomerInformationRequestDTO queryRequest)
    {
        var request =
            ApiHelper.GetNewApiRequest(OperationNames.NotificationsByCustomer.GetFullInfo, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<NotificationsByCustomerResponseDTO>(request);
    }
    public async Task<Response<NotificationsByCustomerCollectionFullInfoResponseDTO>> GetAllNotificationsAsync(
        NotificationsByCustomerInformationRequestDTO queryRequest)
    {
        var request =
        ApiHelper.GetNewApiRequest(OperationNames.NotificationsByCustomer.GetAllNotifications, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<NotificationsByCustomerCollectionFullInfoResponseDTO>(request);
    }
}
