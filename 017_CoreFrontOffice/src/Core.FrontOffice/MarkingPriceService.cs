/*
 * Looks up a marking price by marking type id: the Guid key is sent as the payload of a
 * Marking.GetByMarkingTypeId request through the operation proxy, and the Response wrapper is
 * returned as is, with no check made on the key.
 */
using System;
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
public class MarkingPriceService(IOperationProxy operationProxy) : IMarkingPriceService
{
    private readonly IOperationProxy _operationProxy = operationProxy;

    public async Task<Response<MarkingPriceDTO>> GetByMarkingTypeIdAsync(Guid key)
    {
        var request = ApiHelper.GetNewApiRequest(OperationNames.Marking.GetByMarkingTypeId, key);
        return await _operationProxy.ExecuteOperationAsync<MarkingPriceDTO>(request);
    }
}
