/*
 * Loads the list of branch offices through the injected operation proxy using the
 * Admin.GetBranchOffices operation. It hands back only the list, not the proxy's response wrapper.
 */
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Api;
using Evmeria.Core.Logger;

namespace TalvoDex.Core.FrontOffice
{
    [RegisterDependency(typeof(IBranchOfficeService))]
    public class BranchOfficeService : IBranchOfficeService
    {
        private readonly IOperationProxy _operationProxy; 
        public BranchOfficeService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        public async Task<IList<BranchOfficeDTO>> GetBranchOffices()
        {
            // This lookup sends no request DTO, so every argument after the operation name is
            // passed as null.
            var request = ApiHelper.GetNewApiRequest(OperationNames.Admin.GetBranchOffices, null, null, null, null, null);
            var result = await _operationProxy.ExecuteOperationAsync<IList<BranchOfficeDTO>>(request);
            return result.Data.Payload;
        }
    }
}
