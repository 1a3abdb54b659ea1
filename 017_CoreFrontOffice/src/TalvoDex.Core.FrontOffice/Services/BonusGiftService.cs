/*
 * Fetches a bonus gift by wrapping the caller's request DTO with the BonusGift.Get operation name
 * and executing it asynchronously through the injected operation proxy, returning the proxy's
 * response as it is.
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
    [RegisterDependency(typeof(IBonusGiftService))]
    public class BonusGiftService : IBonusGiftService
    {
        private readonly IOperationProxy _operationProxy; 

        public BonusGiftService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }
        /// <summary>
        /// There is no synchronous variant here, so callers must await this method.
        /// </summary>
        public async Task<Response<BonusGiftResponseDTO>> GetAsync(BonusGiftRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.BonusGift.Get, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<BonusGiftResponseDTO>(request);
        }
    }
}
