/*
 * Passes store-cart dynamic kit validations to the back end. The one method wraps a
 * DynamicKitValidationRequestDTO in an API request under the StoreCartDynamicKitValidations
 * operation. It awaits the injected operation proxy and returns its Response unchanged.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using System.Threading.Tasks;

namespace TalvoDex.Core.FrontOffice
{
    /// <summary>
    /// DynamicKitManager: aggregate Service
    /// </summary>
    [RegisterDependency(Lifespan.Singleton)]
    public class DynamicKitManagerService : IDynamicKitManagerService
    {
        /// <summary>
        /// The class's RegisterDependency attribute is given Lifespan.Singleton, unlike its sibling
        /// services. This proxy field is therefore held by one shared instance, and the class keeps
        /// no other state.
        /// </summary>
        private readonly IOperationProxy _operationProxy;

        /// <summary>
        /// Constructor default
        /// </summary>
        public DynamicKitManagerService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// Validate dynamic kit orders async
        /// </summary>
        /// <param name="queryPersistableRequest">The DynamicKitValidationRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<DynamicKitValidationResponseDTO>> StoreCartDynamicKitValidationsAsync(DynamicKitValidationRequestDTO queryPersistableRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.DynamicKitManager.StoreCartDynamicKitValidations, queryPersistableRequest);
            var response = await _operationProxy.ExecuteOperationAsync<DynamicKitValidationResponseDTO>(request);
            return response;
        }
    }
}
