/*
 * Lists active content-by-supplier entries in two ways: under the GetAllActivesInMyAccount
 * operation and under the GetAllByContentCategoryId operation. Both methods read the reply as the
 * same ContentBySupplierActivesCollectionResponseDTO but take different request DTO types. Both
 * run asynchronously through the injected operation proxy.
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
    [RegisterDependency(typeof(IContentBySupplierService))]
    public class ContentBySupplierService : IContentBySupplierService
    {
        private readonly IOperationProxy _operationProxy; 

        public ContentBySupplierService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        public async Task<Response<ContentBySupplierActivesCollectionResponseDTO>> GetAllActivesInMyAccountAsync(ContentBySupplierActivesRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.ContentBySupplier.GetAllActivesInMyAccount, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<ContentBySupplierActivesCollectionResponseDTO>(request);
        }        

        /// <summary>
        /// The request type here is ContentBySupplierRequestDTO, not the Actives request type used
        /// above, although the response type is shared.
        /// </summary>
        public async Task<Response<ContentBySupplierActivesCollectionResponseDTO>> GetAllByContentCategoryIdAsync(ContentBySupplierRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.ContentBySupplier.GetAllByContentCategoryId, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<ContentBySupplierActivesCollectionResponseDTO>(request);
        }
    }
}
