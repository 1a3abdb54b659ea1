/*
 * Forwards customer address and contact operations to a back end through an injected operation
 * proxy. Each method does the same two steps. It wraps its argument in an API request tagged with
 * an operation name via ApiHelper.GetNewApiRequest. It then awaits the proxy's
 * ExecuteOperationAsync, typed to the response DTO it expects. The resulting Response goes back to
 * the caller as received, with no checks or mapping here, so any status travels inside it. The
 * only state is the proxy, and the methods can be called in any order.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using System;
using System.Threading.Tasks;

namespace TalvoDex.Core.FrontOffice
{
    /// <summary>
    /// CustomerAddress: aggregate Service
    /// </summary>
    [RegisterDependency]
    public class CustomerAddressService : ICustomerAddressService
    {
        /// <summary>
        /// The only field. It is set once in the constructor and used by every method to send its
        /// request.
        /// </summary>
        private readonly IOperationProxy _operationProxy;

        /// <summary>
        /// Constructor default
        /// </summary>
        public CustomerAddressService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

		/// <summary>
		/// Get customer contact information
		/// </summary>
		/// <param name="queryRequest">The CustomerContactInformationRequestDTO</param>
		/// <returns>The Response</returns>
		public async Task<Response<CustomerContactInformationCollectionResponseDTO>> GetCustomerContactInformationAsync(CustomerContactInformationRequestDTO queryRequest)
		{
			var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerAddress.GetCustomerContactInformation, queryRequest);
			// The type argument sets the payload type of the Response this method returns, so it
			// has to agree with the operation named on the line above.
			var response = await _operationProxy.ExecuteOperationAsync<CustomerContactInformationCollectionResponseDTO>(request);
			return response;
		}

		/// <summary>
		/// Get addresses by customer Id
		/// </summary>
		/// <param name="Id">The Customer Id</param>
		/// <returns>The Response</returns>
		public async Task<Response<CustomerAddressColletionDTO>> GetAddressesByCustomerIdAsync(Guid Id)
        {
            // The customer Guid itself becomes the request body, with no check for Guid.Empty. The
            // operation comes from the CustomerManaged group, as do the manage, update and delete
            // calls below; only the contact-information query uses the CustomerAddress group.
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerManaged.GetAddressesByCustomerId, Id);
            var response = await _operationProxy.ExecuteOperationAsync<CustomerAddressColletionDTO>(request);
            return response;
        }

        /// <summary>
        /// Manage address async
        /// </summary>
        /// <param name="customerAddressRequest">The CustomerAddressRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<CustomerAddressResponseDTO>> ManageAddressAsync(CustomerAddressRequestDTO customerAddressRequest)
        {
            // ManageAddressAsync and DeleteAddressAsync accept the same CustomerAddressRequestDTO
            // type. Only the operation name chosen here tells the back end which action to
            // perform.
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerManaged.ManageCustomerAddress, customerAddressRequest);
            var response = await _operationProxy.ExecuteOperationAsync<CustomerAddressResponseDTO>(request);
            return response;
        }

        /// <summary>
        /// Update information async
        /// </summary>
        /// <param name="updateCustInformationRequest">The UpdateCustInformationRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<UpdateCustInformationResponseDTO>> UpdateInformation(UpdateCustInformationRequestDTO updateCustInformationRequest)
        {
            // Returns a Task like the other methods, so callers must await it even though the name
            // has no Async suffix.
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerManaged.UpdateCustomerInformation, updateCustInformationRequest);
            var response = await _operationProxy.ExecuteOperationAsync<UpdateCustInformationResponseDTO>(request);
            return response;
        }

        /// <summary>
        /// Delete address async
        /// </summary>
        /// <param name="customerAddressRequest">The CustomerAddressRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<DeleteCustomerAddressResponseDTO>> DeleteAddressAsync(CustomerAddressRequestDTO customerAddressRequest)
        {
            // Returns a DeleteCustomerAddressResponseDTO. ManageAddressAsync returns a
            // CustomerAddressResponseDTO for the same request type.
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerManaged.DeleteCustomerAddress, customerAddressRequest);
            var response = await _operationProxy.ExecuteOperationAsync<DeleteCustomerAddressResponseDTO>(request);
            return response;
        }
    }
}
