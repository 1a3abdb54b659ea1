/*
 * Mirrors SystemDefUserService for User operations. Each public method builds an API request from
 * an operation name and the caller's DTO, then runs it through the injected operation proxy, which
 * returns the typed Response. Get, GetAll and SaveChanges each exist in a synchronous and an
 * asynchronous form built from identical requests.
 */
using System.Threading.Tasks;
using Evmeria.Core.Api;
using Evmeria.Core.Api.DTO;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared;
using Evmeria.Core.Shared.Attributes;

namespace Evmeria.Core.FrontOffice.Services;

[RegisterDependency()]
public class UserService : IUserService
{
    /// <summary>
    /// This is the class's only state and is never reassigned, so no call leaves anything behind
    /// for the next one.
    /// </summary>
    private readonly IOperationProxy _operationProxy;

    public UserService(IOperationProxy operationProxy)
    {
        _operationProxy = operationProxy;
    }

    public Response<UserResponseDTO> Get(UserRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(OperationNames.User.Get, queryRequest);

        return _operationProxy.ExecuteOperation<UserResponseDTO>(request);
    }

    public async Task<Response<UserResponseDTO>> GetAsync(UserRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(OperationNames.User.Get, queryRequest);

        return await _operationProxy.ExecuteOperationAsync<UserResponseDTO>(request);
    }
    /// <summary>
    /// GetAll reuses UserRequestDTO from Get; only the User.GetAll operation name and the
    /// collection response type differ.
    /// </summary>
    public Response<UserCollectionResponseDTO> GetAll(UserRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(OperationNames.User.GetAll, queryRequest);

        return _operationProxy.ExecuteOperation<UserCollectionResponseDTO>(request);
    }

    public async Task<Response<UserCollectionResponseDTO>> GetAllAsync(UserRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(OperationNames.User.GetAll, queryRequest);

        return await _operationProxy.ExecuteOperationAsync<UserCollectionResponseDTO>(request);
    }

    public Response<UserSaveChangesResponseDTO> SaveChanges(UserSaveChangesRequestDTO queryPersistableRequest)
    {
        var request = ApiHelper.GetNewApiRequest(OperationNames.User.SaveChanges, queryPersistableRequest);

        return _operationProxy.ExecuteOperation<UserSaveChangesResponseDTO>(request);
    }

    public async Task<Response<UserSaveChangesResponseDTO>> SaveChangesAsync(UserSaveChangesRequestDTO queryPersistableRequest)
    {
        // The async variant awaits the proxy's task, so the returned task completes only once the
        // proxy's response is ready.
        var request = ApiHelper.GetNewApiRequest(OperationNames.User.SaveChanges, queryPersistableRequest);

        return await _operationProxy.ExecuteOperationAsync<UserSaveChangesResponseDTO>(request);
    }
}
