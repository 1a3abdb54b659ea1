/*
 * Gives the front office a typed call for fetching acceptance policies. The one method wraps the
 * caller's request DTO in an API request tagged with an operation name and hands it to the
 * injected operation proxy, returning the proxy's response unchanged.
 */
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Api;
using Evmeria.Core.Logger;
using System.Threading.Tasks;

namespace TalvoDex.Core.FrontOffice
{
    [RegisterDependency(typeof(IAcceptancePoliciesService))]
    public class AcceptancePoliciesService : IAcceptancePoliciesService
    {
        private readonly IOperationProxy _operationProxy; 

        public AcceptancePoliciesService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }        

        public async Task<Response<AcceptancePoliciesCollectionResponseDTO>> GetAllAsync(AcceptancePoliciesRequestDTO queryRequest)
        {
            // The operation name paired with the DTO here identifies the call to the proxy, and
            // the generic argument on the next line fixes the response type the reply is read as.
            var request = ApiHelper.GetNewApiRequest(OperationNames.AcceptancePolicies.GetAll, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<AcceptancePoliciesCollectionResponseDTO>(request);
        }    
    }
}
