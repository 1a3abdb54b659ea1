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

    /// <summary>
    /// Class for customer address manager service
    /// </summary>
    [RegisterDependency]
	public class CustomerAddressManagerService : ICustomerAddressManagerService
	{
		private readonly IOperationProxy _operationProxy;

        #region Constructor

        /// <summary>
        /// CustomerAddressManagerService constructor
        /// </summary>
        /// <param name="operationProxy">The IOperationProxy</param>
        public CustomerAddressManagerService(IOperationProxy operationProxy)
		{
			this._operationProxy = operationProxy;
		}

        #endregion


        /// <summary>
        /// Delete Address
        /// </summary>
        /// <param name="queryRequest">The CustomerFactoryRequestDTO</param>
        /// <returns>The Response</returns>
        public Response<CustomerFactoryResponseDTO> DeleteAddress(CustomerFactoryRequestDTO queryRequest)
		{
			var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerAddressManager.DeleteAddress, queryRequest);
			var response = _operationProxy.ExecuteOperation<CustomerFactoryResponseDTO>(request);
			return response;
		}

		/// <summary>
		/// Delete Address async
		/// </summary>
		/// <param name="queryRequest">The CustomerFactoryRequestDTO</param>
		/// <returns>The Response</returns>
		public async Task<Response<CustomerFactoryResponseDTO>> DeleteAddressAsync(CustomerFactoryRequestDTO queryRequest)
		{
			var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerAddressManager.DeleteAddress, queryRequest);
			var response = await _operationProxy.ExecuteOperationAsync<CustomerFactoryResponseDTO>(request);
			return response;
		}

		/// <summary>
		/// Get addresses by customer Id
		/// </summary>
		/// <param name="queryRequest">The GetAddressRequestDTO</param>
		/// <returns>The Response</returns>
		public Response<GetAddressCollectionResponseDTO> GetAddressesByCustomerId(GetAddressRequestDTO queryRequest)
		{
			var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerAddressManager.GetAddressesByCustomerId, queryRequest);
			var response = _operationProxy.ExecuteOperation<GetAddressCollectionResponseDTO>(request);
			return response;
		}

		/// <summary>
		/// Get addresses by customer Id async
		/// </summary>
		/// <param name="queryRequest">The GetAddressRequestDTO</param>
		/// <returns>The Response</returns>
		public async Task<Response<GetAddressCollectionResponseDTO>> GetAddressesByCustomerIdAsync(GetAddressRequestDTO queryRequest)
		{
			var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerAddressManager.GetAddressesByCustomerId, queryRequest);
			var response = await _operationProxy.ExecuteOperationAsync<GetAddressCollectionResponseDTO>(request);
			return response;
		}

		/// <summary>
		/// Get all addresses by customer with actives status
		/// </summary>
		/// <param name="queryRequest">The CustomerAddressManagerRequestDTO</param>
		/// <returns>The Response</returns>
		public Response<CustomerAddressCollectionResponseDTO> GetAllActives(CustomerAddressManagerRequestDTO queryRequest)
		{
			var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerAddressManager.GetAllActives, queryRequest);
			var response = _operationProxy.ExecuteOperation<CustomerAddressCollectionResponseDTO>(request);
			return response;
		}

		/// <summary>
		/// Get all addresses by customer with actives status async
		/// </summary>
		/// <param name="queryRequest">The CustomerAddressManagerRequestDTO</param>
		/// <returns>The Response</returns>
		public async Task<Response<CustomerAddressCollectionResponseDTO>> GetAllActivesAsync(CustomerAddressManagerRequestDTO queryRequest)
		{
			var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerAddressManager.GetAllActives, queryRequest);
			var response = await _operationProxy.ExecuteOperationAsync<CustomerAddressCollectionResponseDTO>(request);
			return response;
		}

		/// <summary>
		/// Get all addresses by customer with unlocked status
		/// </summary>
		/// <param name="queryRequest">The CustomerAddressManagerRequestDTO</param>
		/// <returns>The Response</returns>
		public Response<CustomerAddressCollectionResponseDTO> GetAllUnlocked(CustomerAddressManagerRequestDTO queryRequest)
		{
			var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerAddressManager.GetAllUnlocked, queryRequest);
			var response = _operationProxy.ExecuteOperation<CustomerAddressCollectionResponseDTO>(request);
			return response;
		}

		/// <summary>
		/// Get all addresses by customer with unlocked status async
		/// </summary>
		/// <param name="queryRequest">The CustomerAddressManagerRequestDTO</param>
		/// <returns>The Response</returns>
		public async Task<Response<CustomerAddressCollectionResponseDTO>> GetAllUnlockedAsync(CustomerAddressManagerRequestDTO queryRequest)
		{
			var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerAddressManager.GetAllUnlocked, queryRequest);
			var response = await _operationProxy.ExecuteOperationAsync<CustomerAddressCollectionResponseDTO>(request);
			return response;
		}
	}
}
