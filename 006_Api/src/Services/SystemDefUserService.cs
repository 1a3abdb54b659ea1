/*
 * Gives callers typed access to SystemDefUser operations. Each method wraps the caller's request
 * DTO in an API request with ApiHelper.GetNewApiRequest and hands it to the injected operation
 * proxy. Get, GetAll and SaveChanges each come as a blocking and an awaitable pair that build the
 * same request and differ only in which proxy method runs it. The class holds no state besides the
 * proxy, so its calls need no particular order.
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
public class SystemDefUserService : ISystemDefUserService
{
    /// <summary>
    /// This is the only collaborator, set once in the constructor, and every method sends its
    /// request through it.
    /// </summary>
    private readonly IOperationProxy _operationProxy;

    public SystemDefUserService(IOperationProxy operationProxy)
    {
        _operationProxy = operationProxy;
    }

    public Response<SystemDefUserResponseDTO> Get(SystemDefUserRequestDTO queryRequest)
    {
        // Get and GetAll accept the same request DTO type, so the operation name passed here and
        // the response type requested below are what tell the two calls apart.
        var request = ApiHelper.GetNewApiRequest(OperationNames.SystemDefUser.Get, queryRequest);

        return _operationProxy.ExecuteOperation<SystemDefUserResponseDTO>(request);
    }

    public async Task<Response<SystemDefUserResponseDTO>> GetAsync(SystemDefUserRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(OperationNames.SystemDefUser.Get, queryRequest);

        return await _operationProxy.ExecuteOperationAsync<SystemDefUserResponseDTO>(request);
    }
    public Response<SystemDefUserCollectionResponseDTO> GetAll(SystemDefUserRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(OperationNames.SystemDefUser.GetAll, queryRequest);

        return _operationProxy.ExecuteOperation<SystemDefUserCollectionResponseDTO>(request);
    }

    public async Task<Response<SystemDefUserCollectionResponseDTO>> GetAllAsync(SystemDefUserRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(OperationNames.SystemDefUser.GetAll, queryRequest);

        return await _operationProxy.ExecuteOperationAsync<SystemDefUserCollectionResponseDTO>(request);
    }

    public Response<SystemDefUserSaveChangesResponseDTO> SaveChanges(SystemDefUserSaveChangesRequestDTO queryPersistableRequest)
    {
        // Saving takes its own request DTO type and is routed by the SaveChanges operation name
        // rather than Get or GetAll.
        var request = ApiHelper.GetNewApiRequest(OperationNames.SystemDefUser.SaveChanges, queryPersistableRequest);

        return _operationProxy.ExecuteOperation<SystemDefUserSaveChangesResponseDTO>(request);
    }

    public async Task<Response<SystemDefUserSaveChangesResponseDTO>> SaveChangesAsync(SystemDefUserSaveChangesRequestDTO queryPersistableRequest)
    {
        var request = ApiHelper.GetNewApiRequest(OperationNames.SystemDefUser.SaveChanges, queryPersistableRequest);

        return await _operationProxy.ExecuteOperationAsync<SystemDefUserSaveChangesResponseDTO>(request);
    }
}
