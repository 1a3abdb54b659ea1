/*
 * Fetches the OffCorss URL by passing the caller's request DTO, under the
 * AlliancePetitionManager.GetOffCorssUrl operation name, to the injected operation proxy and
 * returning its response unchanged.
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
    [RegisterDependency(typeof(IAlliancePetitionManagerService))]
    public class AlliancePetitionManagerService : IAlliancePetitionManagerService
    {
        private readonly IOperationProxy _operationProxy; 

        public AlliancePetitionManagerService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// The parameter is named as a persistable request, but it is sent exactly like the read
        /// requests in the other services: wrapped once and executed asynchronously.
        /// </summary>
        public async Task<Response<OffCorssResponseDTO>> GetOffCorssUrlAsync(OffCorssRequestDTO queryPersistableRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.AlliancePetitionManager.GetOffCorssUrl, queryPersistableRequest);
            return await _operationProxy.ExecuteOperationAsync<OffCorssResponseDTO>(request);
        }
    }
}
