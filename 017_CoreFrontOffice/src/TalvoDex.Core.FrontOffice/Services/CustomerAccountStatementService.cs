/*
 * Obtains a customer's account statement under either the Get operation or the
 * GenerateAccountStatementPdf operation. Both methods accept the same request DTO and expect the
 * same response type, and only the CustomerAccountStatement operation name differs between them.
 * Each request goes asynchronously through the injected operation proxy.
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
    [RegisterDependency(typeof(ICustomerAccountStatementService))]
    public class CustomerAccountStatementService : ICustomerAccountStatementService
    {
        private readonly IOperationProxy _operationProxy; 

        public CustomerAccountStatementService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        public async Task<Response<CustomerAccountStatementResponseDTO>> GetAsync(CustomerAccountStatementRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerAccountStatement.Get, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<CustomerAccountStatementResponseDTO>(request);
        }

        /// <summary>
        /// Passing GetAsync's operation name here would still compile because the types are
        /// identical, so the operation name is the only thing that separates the two calls.
        /// </summary>
        public async Task<Response<CustomerAccountStatementResponseDTO>> GenerateAccountStatementPdfAsync(CustomerAccountStatementRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerAccountStatement.GenerateAccountStatementPdf, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<CustomerAccountStatementResponseDTO>(request);
        }
    }
}
