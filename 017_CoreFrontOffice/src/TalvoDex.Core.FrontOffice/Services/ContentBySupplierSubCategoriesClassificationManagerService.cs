/*
 * Fetches sub-category classifications by father id through the injected operation proxy. The
 * operation name comes from OperationNames.ContentBySupplierCategory, not from a group named after
 * this service.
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
    [RegisterDependency(typeof(IContentBySupplierSubCategoriesClassificationManagerService))]
    public class ContentBySupplierSubCategoriesClassificationManagerService : IContentBySupplierSubCategoriesClassificationManagerService
    {
        private readonly IOperationProxy _operationProxy; 

        public ContentBySupplierSubCategoriesClassificationManagerService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// The request DTO is wrapped once and executed asynchronously, and the collection response
        /// is returned as the proxy produced it, with no filtering here.
        /// </summary>
        public async Task<Response<ContentBySupplierSubCategoriesClassificationCollectionResponseDTO>> GetSubCategoriesClassificationByFatherIdAsync(ContentBySupplierSubCategoriesClassificationRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.ContentBySupplierCategory.GetSubCategoriesClassificationByFatherId, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<ContentBySupplierSubCategoriesClassificationCollectionResponseDTO>(request);
        }
    }
}
