/*
 * Looks up the navigation zone for a customer address by forwarding the request to the matching
 * remote operation through the operation proxy. The typed response is returned unchanged.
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
    [RegisterDependency]
    public class TreeZoneByBusinessUnitManagerService : ITreeZoneByBusinessUnitManagerService
    {
        private readonly IOperationProxy _operationProxy;

        public TreeZoneByBusinessUnitManagerService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// Builds the request from the address query DTO and awaits the proxy. This class does not
        /// cache results, so each call reaches the remote side.
        /// </summary>
        public async Task<Response<TreeZoneByCustomerAddressResponseDTO>> GetNavigationZoneByCustomerAddressIdAsync(TreeZoneByCustomerAddressRequestDTO queryRequest)
        {
            Request request = ApiHelper.GetNewApiRequest(OperationNames.TreeZoneByBusinessUnitManager.GetNavigationZoneByCustomerAddressId, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<TreeZoneByCustomerAddressResponseDTO>(request);
        }

    }
}
