/*
 * Reads electronic documents through the injected operation proxy, either one or a collection.
 * Both methods take the same ElectronicDocumentsRequestDTO and wrap it in an API request under the
 * Get or GetAll operation. Each returns the proxy's Response unchanged; only the operation name
 * and the expected response type differ.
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
    /// <summary>
    /// ElectronicDocuments: aggregate Service
    /// </summary>
    [RegisterDependency]
    public class ElectronicDocumentsService : IElectronicDocumentsService
    {
        private readonly IOperationProxy _operationProxy;

        /// <summary>
        /// Constructor default
        /// </summary>
        public ElectronicDocumentsService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// Get ElectronicDocuments
        /// </summary>
        /// <param name="queryRequest">The ElectronicDocumentsRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<ElectronicDocumentsResponseDTO>> GetAsync(ElectronicDocumentsRequestDTO queryRequest)
        {
            // Expects a single ElectronicDocumentsResponseDTO. GetAllAsync sends the same request
            // type but expects the collection DTO.
            var request = ApiHelper.GetNewApiRequest(OperationNames.ElectronicDocuments.Get, queryRequest);
            var response = await _operationProxy.ExecuteOperationAsync<ElectronicDocumentsResponseDTO>(request);
            return response;
        }

        /// <summary>
        /// Get All ElectronicDocuments
        /// </summary>
        /// <param name="queryRequest">The ElectronicDocumentsRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<ElectronicDocumentsCollectionResponseDTO>> GetAllAsync(ElectronicDocumentsRequestDTO queryRequest)
        {
            // The request DTO is forwarded unchanged. This method applies no filter or limit of
            // its own, so the result depends only on what the back end does with the request.
            var request = ApiHelper.GetNewApiRequest(OperationNames.ElectronicDocuments.GetAll, queryRequest);
            var response = await _operationProxy.ExecuteOperationAsync<ElectronicDocumentsCollectionResponseDTO>(request);
            return response;
        }
    }
}
