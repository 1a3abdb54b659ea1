/*
 * Saves content-by-supplier rating changes by wrapping the caller's save-changes DTO with the
 * ContentBySupplierRating.SaveChanges operation name and executing it asynchronously through the
 * injected operation proxy.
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
    [RegisterDependency(typeof(IContentBySupplierRatingService))]
    public class ContentBySupplierRatingService : IContentBySupplierRatingService
    {
        private readonly IOperationProxy _operationProxy; 

        public ContentBySupplierRatingService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// Has the same shape as ContentBySupplierDownloadService.SaveChangesAsync but uses its own
        /// operation name and DTO types, so the two calls cannot be swapped.
        /// </summary>
        public async Task<Response<ContentBySupplierRatingSaveChangesResponseDTO>> SaveChangesAsync(ContentBySupplierRatingSaveChangesRequestDTO queryPersistableRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.ContentBySupplierRating.SaveChanges, queryPersistableRequest);
            return await _operationProxy.ExecuteOperationAsync<ContentBySupplierRatingSaveChangesResponseDTO>(request);
        }    
    }
}
