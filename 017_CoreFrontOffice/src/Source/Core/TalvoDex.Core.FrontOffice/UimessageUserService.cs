/*
 * Retrieves one UI message user record by key through the operation proxy and returns the typed
 * response as received.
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
    public class UimessageUserService: IUimessageUserService
    {
        private readonly IOperationProxy _operationProxy;
        /// <summary>
        /// Stores the proxy used by the single lookup method.
        /// </summary>
        public UimessageUserService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// The key DTO is wrapped in an API request under the GetByKey operation name.
        /// </summary>
        public async Task<Response<UimessageUserResponseDTO>> GetByKeyAsync(UimessageUserGetByKeyRequestDTO uimessageUserGetByKeyRequest)
        {
            Request request = ApiHelper.GetNewApiRequest(OperationNames.UimessageUser.GetByKey, uimessageUserGetByKeyRequest);
            return await _operationProxy.ExecuteOperationAsync<UimessageUserResponseDTO>(request);
        }
    }
}
