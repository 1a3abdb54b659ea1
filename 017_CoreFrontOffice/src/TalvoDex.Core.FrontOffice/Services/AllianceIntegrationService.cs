/*
 * Wraps a single information lookup for alliance integration. The request DTO is packaged with the
 * GetInformation operation name and executed asynchronously through the injected operation proxy,
 * and the proxy's response is returned as it is.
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
    [RegisterDependency(typeof(IAllianceIntegrationService))]
    public class AllianceIntegrationService : IAllianceIntegrationService
    {
        private readonly IOperationProxy _operationProxy; 

        public AllianceIntegrationService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        public async Task<Response<AllianceIntegrationResponseDTO>> GetInformationAsync(AllianceIntegrationRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.AllianceIntegration.GetInformation, queryRequest);
            // The result is awaited here and returned in this method's task, and this layer does
            // not inspect success or payload.
            return await _operationProxy.ExecuteOperationAsync<AllianceIntegrationResponseDTO>(request);
        }
    }
}
