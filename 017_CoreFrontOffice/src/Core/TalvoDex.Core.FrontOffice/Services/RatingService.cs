using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using System;
using System.Threading.Tasks;

namespace TalvoDex.Core.FrontOffice;

/// <summary>
/// Define the contract of the service for the entity Rating
/// </summary>
[RegisterDependency]
public class RatingService : IRatingService
{
    private readonly IOperationProxy _operationProxy;

    /// <summary>
    /// Default constructor of the service
    /// </summary>
    /// <param name="operationProxy">Operation proxy to execute using ServiceProxy or ClientProxy depending of the configuration.</param>
    public RatingService(IOperationProxy operationProxy)
    {
        _operationProxy = operationProxy;
    }

    /// <summary>
    /// Implements server side operation Save
    /// </summary>
    /// <param name="queryPersistableRequest">Query paged request with search filter and Save</param>
    /// <returns>RatingDTO rating save response with dto</returns>
    public async Task<Evmeria.Core.Api.Response<RatingSaveResponseDTO>> SaveAsync(RatingSaveRequestDTO queryPersistableRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.Rating.Save, queryPersistableRequest);
        return await _operationProxy.ExecuteOperationAsync<RatingSaveResponseDTO>(request);
    }

}
