/*
 * Passes user type lookups and saves to an operation proxy: each method wraps its request DTO with
 * an operation name through ApiHelper.GetNewApiRequest and hands the result to the injected
 * IOperationProxy, naming the response DTO type it expects back. The synchronous and asynchronous
 * method pairs build the same request and differ only in whether the proxy call is awaited.
 */
using Evmeria.Core.Api.DTO;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared;
using Evmeria.Core.Api;
using System.Threading.Tasks;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Api.Helpers;

namespace Evmeria.Core.FrontOffice.Services
{
    [RegisterDependency]
    public class UserTypeService : IUserTypeService
    {
        /// <summary>
        /// Set once in the constructor and shared by every method; the class keeps no other state,
        /// so its calls need no set order.
        /// </summary>
        private readonly IOperationProxy _operationProxy;

        // Constructor injection for IOperationProxy
        public UserTypeService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        // Synchronous method to get a single UserType
        public Response<UserTypeResponseDTO> Get(UserTypeRequestDTO queryRequest)
        {
            // The operation name picks the remote operation; Get and GetAll take the same request
            // DTO type and differ only in this name and in the response type.
            var apiRequest = ApiHelper.GetNewApiRequest(OperationNames.UserType.Get, queryRequest);
            return _operationProxy.ExecuteOperation<UserTypeResponseDTO>(apiRequest);
        }

        // Asynchronous method to get a single UserType
        public async Task<Response<UserTypeResponseDTO>> GetAsync(UserTypeRequestDTO queryRequest)
        {
            var apiRequest = ApiHelper.GetNewApiRequest(OperationNames.UserType.Get, queryRequest);
            // Awaited instead of returned directly as in Get, whose proxy call hands back the
            // response without a task.
            return await _operationProxy.ExecuteOperationAsync<UserTypeResponseDTO>(apiRequest);
        }

        // Synchronous method to get all UserTypes
        public Response<UserTypeCollectionResponseDTO> GetAll(UserTypeRequestDTO queryRequest)
        {
            var apiRequest = ApiHelper.GetNewApiRequest(OperationNames.UserType.GetAll, queryRequest);
            return _operationProxy.ExecuteOperation<UserTypeCollectionResponseDTO>(apiRequest);
        }

        // Asynchronous method to get all UserTypes
        public async Task<Response<UserTypeCollectionResponseDTO>> GetAllAsync(UserTypeRequestDTO queryRequest)
        {
            var apiRequest = ApiHelper.GetNewApiRequest(OperationNames.UserType.GetAll, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<UserTypeCollectionResponseDTO>(apiRequest);
        }

        // Synchronous method to save changes for UserType
        public Response<UserTypeSaveChangesResponseDTO> SaveChanges(UserTypeSaveChangesRequestDTO queryPersistableRequest)
        {
            // The type argument tells the proxy which response DTO to return, so it has to match
            // the SaveChanges operation named here.
            var apiRequest = ApiHelper.GetNewApiRequest(OperationNames.UserType.SaveChanges, queryPersistableRequest);
            return _operationProxy.ExecuteOperation<UserTypeSaveChangesResponseDTO>(apiRequest);
        }

        // Asynchronous method to save changes for UserType
        public async Task<Response<UserTypeSaveChangesResponseDTO>> SaveChangesAsync(UserTypeSaveChangesRequestDTO queryPersistableRequest)
        {
            var apiRequest = ApiHelper.GetNewApiRequest(OperationNames.UserType.SaveChanges, queryPersistableRequest);
            return await _operationProxy.ExecuteOperationAsync<UserTypeSaveChangesResponseDTO>(apiRequest);
        }
    }
}
