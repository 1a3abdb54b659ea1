/*
 * Runs the AppVersionManager.ValidateUserUpdate operation through the injected operation proxy.
 * The caller's request DTO is wrapped into an API request, and the proxy's validation response is
 * returned without further handling.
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
    [RegisterDependency(typeof(IAppVersionManagerService))]
    public class AppVersionManagerService : IAppVersionManagerService
    {
        private readonly IOperationProxy _operationProxy; 

        public AppVersionManagerService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// Any validation outcome travels inside the returned response, and this method makes no
        /// decision on it.
        /// </summary>
        public async Task<Response<AppVersionValidationResponseDTO>> ValidateUserUpdateAsync(AppVersionValidationRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.AppVersionManager.ValidateUserUpdate, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<AppVersionValidationResponseDTO>(request);
        }
    }
}
