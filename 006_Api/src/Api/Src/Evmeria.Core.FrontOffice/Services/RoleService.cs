/*
 * Passes role reads and saves to the operation proxy: each of the six methods turns its DTO into a
 * request labelled with a Role operation name and returns whatever Response the proxy yields for
 * the stated response type. Blocking and async variants of the same operation build identical
 * requests and differ only in which proxy method runs.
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
public class RoleService : IRoleService
{
	/// <summary>
	/// The proxy is the sole dependency and the only field, assigned once in the constructor.
	/// </summary>
	private readonly IOperationProxy _operationProxy;

	public RoleService(IOperationProxy operationProxy)
	{
		_operationProxy = operationProxy;
	}

	public Response<RoleResponseDTO> Get(RoleRequestDTO queryRequest)
	{
		var request = ApiHelper.GetNewApiRequest(OperationNames.Role.Get, queryRequest);
		return _operationProxy.ExecuteOperation<RoleResponseDTO>(request);
	}

	public async Task<Response<RoleResponseDTO>> GetAsync(RoleRequestDTO queryRequest)
	{
		var request = ApiHelper.GetNewApiRequest(OperationNames.Role.Get, queryRequest);
		return await _operationProxy.ExecuteOperationAsync<RoleResponseDTO>(request);
	}

	public Response<RoleCollectionResponseDTO> GetAll(RoleRequestDTO queryRequest)
	{
		// GetAll reuses RoleRequestDTO from Get but selects the GetAll operation and reads the
		// result as RoleCollectionResponseDTO.
		var request = ApiHelper.GetNewApiRequest(OperationNames.Role.GetAll, queryRequest);
		return _operationProxy.ExecuteOperation<RoleCollectionResponseDTO>(request);
	}

	public async Task<Response<RoleCollectionResponseDTO>> GetAllAsync(RoleRequestDTO queryRequest)
	{
		var request = ApiHelper.GetNewApiRequest(OperationNames.Role.GetAll, queryRequest);
		return await _operationProxy.ExecuteOperationAsync<RoleCollectionResponseDTO>(request);
	}

	public Response<RoleSaveChangesResponseDTO> SaveChanges(RoleSaveChangesRequestDTO queryPersistableRequest)
	{
		var request = ApiHelper.GetNewApiRequest(OperationNames.Role.SaveChanges, queryPersistableRequest);
		return _operationProxy.ExecuteOperation<RoleSaveChangesResponseDTO>(request);
	}

	public async Task<Response<RoleSaveChangesResponseDTO>> SaveChangesAsync(RoleSaveChangesRequestDTO queryPersistableRequest)
	{
		var request = ApiHelper.GetNewApiRequest(OperationNames.Role.SaveChanges, queryPersistableRequest);
		return await _operationProxy.ExecuteOperationAsync<RoleSaveChangesResponseDTO>(request);
	}
}
