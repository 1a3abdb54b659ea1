/*
 * Sends deep-link URL processing requests to a remote operation through the injected operation
 * proxy, in a blocking form and an awaitable form. Both methods wrap the request DTO in an API
 * request tagged with the same operation name. Both return the proxy's typed response as received.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using System.Threading.Tasks;

namespace TalvoDex.Core.FrontOffice.Services
{
    [RegisterDependency]
    public class DeepLinkService : IDeepLinkService
    {
        /// <summary>
        /// Set once in the constructor and shared by both methods.
        /// </summary>
        private readonly IOperationProxy _operationProxy;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="operationProxy">operationProxy</param>
        public DeepLinkService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// Process the url
        /// </summary>
        /// <param name="queryRequest">Request</param>
        /// <returns>response</returns>
        public Response<DeepLinkProcessUrlResponseDTO> ProcessUrl(DeepLinkProcessUrlRequestDTO queryRequest)
        {
            // The same operation name is used here as in the async variant. The two methods differ
            // only in whether the proxy call blocks or is awaited.
            Request request = ApiHelper.GetNewApiRequest(OperationNames.DeepLink.ProcessUrl, queryRequest);
            return _operationProxy.ExecuteOperation<DeepLinkProcessUrlResponseDTO>(request);
        }

        /// <summary>
        /// Process the url
        /// </summary>
        /// <param name="queryRequest">Request</param>
        /// <returns>response</returns>
        public async Task<Response<DeepLinkProcessUrlResponseDTO>> ProcessUrlAsync(DeepLinkProcessUrlRequestDTO queryRequest)
        {
            Request request = ApiHelper.GetNewApiRequest(OperationNames.DeepLink.ProcessUrl, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<DeepLinkProcessUrlResponseDTO>(request);
        }
    }
}
