/*
 * Exposes branch-office lookups and saves as three operations, each in a blocking and an awaitable
 * form. Each method wraps the caller's DTO in a request tagged with an operation name, passes it
 * to the injected operation proxy, and returns the proxy's Response unchanged. The only state is
 * the proxy reference set once in the constructor, so calls need no particular order.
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
public class BranchOfficeService : IBranchOfficeService
{
	/// <summary>
	/// The one collaborator that every method forwards to; it is readonly, so it cannot be swapped
	/// after construction.
	/// </summary>
	private readonly IOperationProxy _operationProxy;

	public BranchOfficeService(IOperationProxy operationProxy)
	{
		_operationProxy = operationProxy;
	}

	public Response<BranchOfficeResponseDTO> Get(BranchOfficeRequestDTO queryRequest)
	{
		// The sync and async twins must name the same operation, here Get; if they differ, the two
		// forms of the call reach different operations.
		var request = ApiHelper.GetNewApiRequest(OperationNames.BranchOffice.Get, queryRequest);
		return _operationProxy.ExecuteOperation<BranchOfficeResponseDTO>(request);
	}

	public async Task<Response<BranchOfficeResponseDTO>> GetAsync(BranchOfficeRequestDTO queryRequest)
	{
		var request = ApiHelper.GetNewApiRequest(OperationNames.BranchOffice.Get, queryRequest);
		return await _operationProxy.ExecuteOperationAsync<BranchOfficeResponseDTO>(request);
	}

	public Response<BranchOfficeCollectionResponseDTO> GetAll(BranchOfficeRequestDTO queryRequest)
	{
		// GetAll takes the same request DTO as Get; only the operation name and the collection
		// response type differ.
		var request = ApiHelper.GetNewApiRequest(OperationNames.BranchOffice.GetAll, queryRequest);
		return _operationProxy.ExecuteOperation<BranchOfficeCollectionResponseDTO>(request);
	}

	public async Task<Response<BranchOfficeCollectionResponseDTO>> GetAllAsync(BranchOfficeRequestDTO queryRequest)
	{
		var request = ApiHelper.GetNewApiRequest(OperationNames.BranchOffice.GetAll, queryRequest);
		return await _operationProxy.ExecuteOperationAsync<BranchOfficeCollectionResponseDTO>(request);
	}

	public Response<BranchOfficeSaveChangesResponseDTO> SaveChanges(BranchOfficeSaveChangesRequestDTO queryPersistableRequest)
	{
		var request = ApiHelper.GetNewApiRequest(OperationNames.BranchOffice.SaveChanges, queryPersistableRequest);
		return _operationProxy.ExecuteOperation<BranchOfficeSaveChangesResponseDTO>(request);
	}

	public async Task<Response<BranchOfficeSaveChangesResponseDTO>> SaveChangesAsync(BranchOfficeSaveChangesRequestDTO queryPersistableRequest)
	{
		var request = ApiHelper.GetNewApiRequest(OperationNames.BranchOffice.SaveChanges, queryPersistableRequest);
		return await _operationProxy.ExecuteOperationAsync<BranchOfficeSaveChangesResponseDTO>(request);
	}
}
