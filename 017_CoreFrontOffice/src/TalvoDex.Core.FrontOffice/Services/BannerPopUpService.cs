/*
 * Serves banner pop-up content for three kinds of query: one specific pop-up, all promotional
 * pop-ups, and all pop-ups for a specific category. Each method pairs its own request DTO with its
 * own BannerPopUp operation name, executes the request asynchronously through the injected
 * operation proxy and returns the typed response untouched. The methods share no state other than
 * the proxy.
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
    [RegisterDependency(typeof(IBannerPopUpService))]
    public class BannerPopUpService : IBannerPopUpService
    {
        private readonly IOperationProxy _operationProxy; 

        public BannerPopUpService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// Returns a single-item response type, while the two methods below return collection
        /// response types.
        /// </summary>
        public async Task<Response<BannerPopUpSpecificPopUpResponseDTO>> GetSpecificPopUpAsync(BannerPopUpSpecificPopUpRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.BannerPopUp.GetSpecificPopUp, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<BannerPopUpSpecificPopUpResponseDTO>(request);
        }        

        public async Task<Response<BannerPopUpPromotionalCollectionResponseDTO>> GetAllPromotionalAsync(BannerPopUpPromotionalRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.BannerPopUp.GetAllPromotional, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<BannerPopUpPromotionalCollectionResponseDTO>(request);
        }        

        /// <summary>
        /// The category to match is carried in the request DTO, and this method adds nothing to it
        /// before sending.
        /// </summary>
        public async Task<Response<BannerPopUpSpecificCategoryCollectionResponseDTO>> GetAllSpecificCategoryAsync(BannerPopUpSpecificCategoryRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.BannerPopUp.GetAllSpecificCategory, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<BannerPopUpSpecificCategoryCollectionResponseDTO>(request);
        }
    }
}
