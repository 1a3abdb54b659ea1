/*
 * Looks up associations by business type, in a blocking and an awaitable form. Both methods build
 * the same API request from the AssociationManager.GetAllByBusinessType operation name and the
 * caller's DTO and pass it to the injected operation proxy. They differ only in which proxy entry
 * point runs the request.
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
    [RegisterDependency(typeof(IAssociationManagerService))]
    public class AssociationManagerService : IAssociationManagerService
    {
        /// <summary>
        /// Assigned once in the constructor and shared by both methods.
        /// </summary>
        private readonly IOperationProxy _operationProxy;
        public AssociationManagerService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        #region AssociationByBusinessTypeCollectionResponseDTO
        /// <summary>
        /// Returns only after the proxy's synchronous call completes, and it holds the calling
        /// thread until then.
        /// </summary>
        public Response<AssociationByBusinessTypeCollectionResponseDTO> GetAllByBusinessType(AssociationByBusinessTypeRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.AssociationManager.GetAllByBusinessType, queryRequest);
            return _operationProxy.ExecuteOperation<AssociationByBusinessTypeCollectionResponseDTO>(request);
        }

        public async Task<Response<AssociationByBusinessTypeCollectionResponseDTO>> GetAllByBusinessTypeAsync(AssociationByBusinessTypeRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.AssociationManager.GetAllByBusinessType, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<AssociationByBusinessTypeCollectionResponseDTO>(request);
        }
        #endregion
    }
}
