/*
 * Saves content-by-supplier download changes. The caller's save-changes DTO is wrapped with the
 * ContentBySupplierDownload.SaveChanges operation name and executed asynchronously through the
 * injected operation proxy, and the proxy's response is returned unchanged.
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
    [RegisterDependency(typeof(IContentBySupplierDownloadService))]
    public class ContentBySupplierDownloadService : IContentBySupplierDownloadService
    {
        private readonly IOperationProxy _operationProxy; 

        public ContentBySupplierDownloadService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// Whatever is to be saved must already be set on the request DTO, because the method
        /// forwards it without validation or mapping.
        /// </summary>
        public async Task<Response<ContentBySupplierDownloadSaveChangesResponseDTO>> SaveChangesAsync(ContentBySupplierDownloadSaveChangesRequestDTO queryPersistableRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.ContentBySupplierDownload.SaveChanges, queryPersistableRequest);
            return await _operationProxy.ExecuteOperationAsync<ContentBySupplierDownloadSaveChangesResponseDTO>(request);
        }    
    }
}
