/*
 * Reads and saves role-permission data through the injected operation proxy, offering Get, GetAll
 * and SaveChanges each as a blocking call and an awaitable one. Every method takes the same two
 * steps: it builds a request from an operation name and the caller's DTO, then passes it to the
 * proxy method that matches the call style, with the expected response type. The proxy reference
 * set in the constructor is the only state, so no call order is required.
 */
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Api;
using Evmeria.Core.Api.DTO;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared;
using Evmeria.Core.Api.Helpers;
using System.Threading.Tasks;

namespace Evmeria.Core.FrontOffice.Services;

[RegisterDependencyAttribute]
public class PermissionsByRoleService : IPermissionsByRoleService
{
	private readonly IOperationProxy _operationProxy;

	public PermissionsByRoleService(IOperationProxy operationProxy)
	{
		_operationProxy = operationProxy;
	}

	public Response<PermissionsByRoleResponseDTO> Get(PermissionsByRoleRequestDTO queryRequest)
	{
		// Both Get forms use OperationNames.PermissionsByRole.Get; keeping the twins aligned is
		// what makes them interchangeable.
		var request = ApiHelper.GetNewApiRequest(OperationNames.PermissionsByRole.Get, queryRequest);
		return _operationProxy.ExecuteOperation<PermissionsByRoleResponseDTO>(request);
	}

	public async Task<Response<PermissionsByRoleResponseDTO>> GetAsync(PermissionsByRoleRequestDTO queryRequest)
	{
		var request = ApiHelper.GetNewApiRequest(OperationNames.PermissionsByRole.Get, queryRequest);
		return await _operationProxy.ExecuteOperationAsync<PermissionsByRoleResponseDTO>(request);
	}

	public Response<PermissionsByRoleCollectionResponseDTO> GetAll(PermissionsByRoleRequestDTO queryRequest)
	{
		var request = ApiHelper.GetNewApiRequest(OperationNames.PermissionsByRole.GetAll, queryRequest);
		return _operationProxy.ExecuteOperation<PermissionsByRoleCollectionResponseDTO>(request);
	}

	public async Task<Response<PermissionsByRoleCollectionResponseDTO>> GetAllAsync(PermissionsByRoleRequestDTO queryRequest)
	{
		var request = ApiHelper.GetNewApiRequest(OperationNames.PermissionsByRole.GetAll, queryRequest);
		return await _operationProxy.ExecuteOperationAsync<PermissionsByRoleCollectionResponseDTO>(request);
	}

	public Response<PermissionsByRoleSaveChangesResponseDTO> SaveChanges(PermissionsByRoleSaveChangesRequestDTO queryPersistableRequest)
	{
		// SaveChanges uses its own request DTO, unlike the two reads, which share
		// PermissionsByRoleRequestDTO.
		var request = ApiHelper.GetNewApiRequest(OperationNames.PermissionsByRole.SaveChanges, queryPersistableRequest);
		return _operationProxy.ExecuteOperation<PermissionsByRoleSaveChangesResponseDTO>(request);
	}

	public async Task<Response<PermissionsByRoleSaveChangesResponseDTO>> SaveChangesAsync(PermissionsByRoleSaveChangesRequestDTO queryPersistableRequest)
	{
		var request = ApiHelper.GetNewApiRequest(OperationNames.PermissionsByRole.SaveChanges, queryPersistableRequest);
		// The async forms await the proxy's task and return its Response, so callers get the same
		// result shape as from the blocking forms.
		return await _operationProxy.ExecuteOperationAsync<PermissionsByRoleSaveChangesResponseDTO>(request);
	}
}
