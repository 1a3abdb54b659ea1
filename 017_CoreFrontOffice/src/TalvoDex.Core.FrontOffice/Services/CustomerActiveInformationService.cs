/*
 * Reads and updates a customer's active information through the injected operation proxy.
 * GetAllSellerRelatedAsync and GetFullInfoAsync take different request DTOs, but both read the
 * reply as CustomerActiveInformationResponseDTO. UpdateContactMeansAsync sends a save-changes DTO
 * and gets its own save-changes response. Every method wraps its DTO with a
 * CustomerActiveInformation operation name and awaits the proxy's asynchronous execution.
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
    [RegisterDependency(typeof(ICustomerActiveInformationService))]
    public class CustomerActiveInformationService : ICustomerActiveInformationService
    {
        private readonly IOperationProxy _operationProxy; 

        public CustomerActiveInformationService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// The request type is CustomerInformationSellerRelatedRequestDTO, whose name lacks the
        /// Active part used by the other request types in this class.
        /// </summary>
        public async Task<Response<CustomerActiveInformationResponseDTO>> GetAllSellerRelatedAsync(CustomerInformationSellerRelatedRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerActiveInformation.GetAllSellerRelated, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<CustomerActiveInformationResponseDTO>(request);
        }        

        public async Task<Response<CustomerActiveInformationResponseDTO>> GetFullInfoAsync(CustomerActiveInformationRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerActiveInformation.GetFullInfo, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<CustomerActiveInformationResponseDTO>(request);
        }        

        /// <summary>
        /// The only method here that writes, so the contact means to store must already be set on
        /// the request DTO.
        /// </summary>
        public async Task<Response<CustomerActiveInformationContactMeansSaveChangesResponseDTO>> UpdateContactMeansAsync(CustomerActiveInformationContactMeansSaveChangesRequestDTO queryPersistableRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerActiveInformation.UpdateContactMeans, queryPersistableRequest);
            return await _operationProxy.ExecuteOperationAsync<CustomerActiveInformationContactMeansSaveChangesResponseDTO>(request);
        }
    }
}
