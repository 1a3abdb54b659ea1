/*
 * Requests a department collection for a product by sending the caller's DepartmentRequestDTO as
 * the payload of a ProductClassification.GetDepartmentByProductId request through the operation
 * proxy, then returning the full Response wrapper to the caller.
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
public class ProductClassificationService(IOperationProxy operationProxy) : IProductClassificationService
{
    private readonly IOperationProxy _operationProxy = operationProxy;
    
    public async Task<Response<DepartmentCollectionResponseDTO>> GetDepartmentByProductIdAsync(
        DepartmentRequestDTO queryRequest)
    {
        var request =
            ApiHelper.GetNewApiRequest(OperationNames.ProductClassification.GetDepartmentByProductId, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<DepartmentCollectionResponseDTO>(request);
    }
}
