/*
 * Order manager contract of four async calls, each with its own request type. They validate a
 * process, get a store order summary, execute a process command from a persistable request, and
 * list external orders within the optional dates of OrderManagerExternalRequestDTO.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface IOrderManagerService
{
    Task<Response<OrderManagerValidateProcessResponseDTO>> ValidateProcessAsync( OrderManagerValidateProcessRequestDTO queryRequest);
    Task<Response<StoreOrderSummaryResponseDTO>> GetOrderSummaryAsync( StoreOrderSummaryRequestDTO queryRequest);
    Task<Response<OrderManagerProcessCommandResponseDTO>> ExecuteProcessCommandAsync( OrderManagerProcessCommandRequestDTO queryPersistableRequest);
    Task<Response<OrderManagerExternalResponseDTO>> GetAllExternalOrderAsync( OrderManagerExternalRequestDTO queryRequest);
}
