/*
 * Routes customer account operations through the injected operation proxy. These cover login
 * codes, identification types, tokenized and stored credit cards, customer routes and account
 * preference flags. Every method builds an API request from an operation name and, where it has
 * one, its argument, then awaits ExecuteOperationAsync for the expected DTO. The methods differ in
 * what they return. SendCodeForLoginAsync and the two update calls hand back the whole Response.
 * The other five unwrap it to response.Data.Payload and give the caller only the payload.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using OnlinePayments.Core.DTO.CreditCard;
using OnlinePayments.Core.DTO.TokenizedCard;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalvoDex.Core.FrontOffice
{
    /// <summary>
    /// Customer: aggregate Service
    /// </summary>
    [RegisterDependency]
    public class CustomerService : ICustomerService
    {
        /// <summary>
        /// Shared by all eight methods. It is assigned once in the constructor and never replaced.
        /// </summary>
        private readonly IOperationProxy _operationProxy;

        /// <summary>
        /// Constructor default
        /// </summary>
        public CustomerService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// Send code for login async
        /// </summary>
        /// <param name="queryRequest">The CustomerSendCodeRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<SendCodeResponseDTO>> SendCodeForLoginAsync(CustomerSendCodeRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.Customer.SendCodeForLogin, queryRequest);
            var response = await _operationProxy.ExecuteOperationAsync<SendCodeResponseDTO>(request);
            return response;
        }

        /// <summary>
        /// Get identification types async
        /// </summary>
        /// <returns>The Response</returns>
        public async Task<IEnumerable<IdentificationTypeDTO>> GetIdentificationTypesAsync()
        {
            // No argument is passed, so the request carries only the operation name. The operation
            // comes from the ExtendedSecurity group rather than the customer groups used elsewhere
            // in this class.
            var request = ApiHelper.GetNewApiRequest(OperationNames.ExtendedSecurity.GetIdentificationTypes);
            var response = await _operationProxy.ExecuteOperationAsync<IEnumerable<IdentificationTypeDTO>>(request);
            // Returning Data.Payload drops the Response wrapper, so the caller cannot see any
            // status or error it held. If Data is null, this access throws NullReferenceException
            // instead of returning. The same applies to the card and route methods below that
            // return Payload.
            return response.Data.Payload;
        }

        /// <summary>
        /// Create tokenized card async
        /// </summary>
        /// <param name="tokenizedCardRequestDTO">The TokenizedCardRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<TokenizedCardResponseDTO> CreateTokenizedCardAsync(TokenizedCardRequestDTO tokenizedCardRequestDTO)
        {
            // The card DTO types come from the OnlinePayments namespaces, while the operation name
            // comes from the CustomerManaged group.
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerManaged.CreateTokenizedCard, tokenizedCardRequestDTO);
            var response = await _operationProxy.ExecuteOperationAsync<TokenizedCardResponseDTO>(request);
            return response.Data.Payload;
        }

        /// <summary>
        /// Get credit card collection async
        /// </summary>
        /// <returns>The Response</returns>
        public async Task<CreditCardCollectionResponseDTO> GetCreditCardCollectionAsync()
        {
            // Sends no payload: the request holds only the operation name, and the caller gets
            // just the unwrapped collection DTO.
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerManaged.GetCreditCardCollection);
            var response = await _operationProxy.ExecuteOperationAsync<CreditCardCollectionResponseDTO>(request);
            return response.Data.Payload;
        }

        /// <summary>
        /// Delete credit card async
        /// </summary>
        /// <param name="deleteCreditCardRequestDTO">The DeleteCreditCardRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<DeleteCreditCardResponseDTO> DeleteCreditCardAsync(DeleteCreditCardRequestDTO deleteCreditCardRequestDTO)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerManaged.DeleteCreditCard, deleteCreditCardRequestDTO);
            var response = await _operationProxy.ExecuteOperationAsync<DeleteCreditCardResponseDTO>(request);
            return response.Data.Payload;
        }

        /// <summary>
        /// Get Customer's Route by address
        /// </summary>
        /// <param name="customerAddressId">The CustomerAddress Id</param>
        /// <returns>The Response</returns>
        public async Task<CustomerRouteDTO> GetCustomerRouteByAddressAsync(Guid customerAddressId)
        {
            // The address Guid itself becomes the request body, with no check for Guid.Empty
            // before sending.
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerManaged.GetCustomerRouteByAddress, customerAddressId);
            var response = await _operationProxy.ExecuteOperationAsync<CustomerRouteDTO>(request);
            return response.Data.Payload;
        }

        /// <summary>
        /// Update accept terms async
        /// </summary>
        /// <param name="userAccountRequest">The UserAccountRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<UserAccountResponseDTO>> UpdateAcceptTermsAsync(UserAccountRequestDTO userAccountRequest)
        {
            // Both update calls send a UserAccountRequestDTO and return a UserAccountResponseDTO.
            // Only the operation name distinguishes accepting terms from changing the
            // promotional-communications preference. Unlike the card and route methods, both keep
            // the full Response.
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerManaged.UpdateAcceptTerms, userAccountRequest);
            var response = await _operationProxy.ExecuteOperationAsync<UserAccountResponseDTO>(request);
            return response;
        }

        /// <summary>
        /// Update receive promotional communications
        /// </summary>
        /// <param name="userAccountRequest">The UserAccountRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<UserAccountResponseDTO>> UpdateReceivePromotionalCommunicationsAsync(UserAccountRequestDTO userAccountRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerManaged.UpdateReceivePromotionalCommunications, userAccountRequest);
            var response = await _operationProxy.ExecuteOperationAsync<UserAccountResponseDTO>(request);
            return response;
        }
    }
}
