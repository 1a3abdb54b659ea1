/*
 * Creates an order group by wrapping the request in an API request for the trade operation and
 * executing it through the operation proxy. The response is returned as received.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using System.Threading.Tasks;

namespace TalvoDex.Core.FrontOffice
{
	[RegisterDependency]
	public class TradeService : ITradeService
	{
		private readonly IOperationProxy _operationProxy;

		public TradeService(IOperationProxy operationProxy)
		{
			_operationProxy = operationProxy;
		}

		public async Task<Response<CreateOrderGroupResponseDTO>> CreateOrderGroupAsync(CreateOrderGroupRequestDTO queryPersistableRequest)
		{
			// The DTO is passed through without validation, so any checks happen in the remote
			// operation.
			Request request = ApiHelper.GetNewApiRequest(OperationNames.Trade.CreateOrderGroup, queryPersistableRequest);
			return await _operationProxy.ExecuteOperationAsync<CreateOrderGroupResponseDTO>(request);
		}

	}
}
