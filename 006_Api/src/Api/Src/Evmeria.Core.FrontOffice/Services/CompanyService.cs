/*
 * Forwards company reads and saves to the operation proxy. Each method builds a request from an
 * operation name and the caller's DTO, runs it blocking or awaited, and returns the proxy's
 * Response untouched. Get and GetAll share one request DTO type and differ only in operation name
 * and response type, while SaveChanges takes its own DTO.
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
public class CompanyService : ICompanyService
{
	/// <summary>
	/// Set once by the constructor and shared by all six methods; nothing else is stored.
	/// </summary>
	private readonly IOperationProxy _operationProxy;

	public CompanyService(IOperationProxy operationProxy)
	{
		_operationProxy = operationProxy;
	}

	public Response<CompanyResponseDTO> Get(CompanyRequestDTO queryRequest)
	{
		var request = ApiHelper.GetNewApiRequest(OperationNames.Company.Get, queryRequest);
		return _operationProxy.ExecuteOperation<CompanyResponseDTO>(request);
	}

	public async Task<Response<CompanyResponseDTO>> GetAsync(CompanyRequestDTO queryRequest)
	{
		var request = ApiHelper.GetNewApiRequest(OperationNames.Company.Get, queryRequest);
		return await _operationProxy.ExecuteOperationAsync<CompanyResponseDTO>(request);
	}

	public Response<CompanyCollectionResponseDTO> GetAll(CompanyRequestDTO queryRequest)
	{
		var request = ApiHelper.GetNewApiRequest(OperationNames.Company.GetAll, queryRequest);
		return _operationProxy.ExecuteOperation<CompanyCollectionResponseDTO>(request);
	}

	public async Task<Response<CompanyCollectionResponseDTO>> GetAllAsync(CompanyRequestDTO queryRequest)
	{
		var request = ApiHelper.GetNewApiRequest(OperationNames.Company.GetAll, queryRequest);
		return await _operationProxy.ExecuteOperationAsync<CompanyCollectionResponseDTO>(request);
	}

	public Response<CompanySaveChangesResponseDTO> SaveChanges(CompanySaveChangesRequestDTO queryPersistableRequest)
	{
		// The generic argument on the proxy call fixes the Response payload type, so it must
		// change together with the operation name if either is edited.
		var request = ApiHelper.GetNewApiRequest(OperationNames.Company.SaveChanges, queryPersistableRequest);
		return _operationProxy.ExecuteOperation<CompanySaveChangesResponseDTO>(request);
	}

	public async Task<Response<CompanySaveChangesResponseDTO>> SaveChangesAsync(CompanySaveChangesRequestDTO queryPersistableRequest)
	{
		var request = ApiHelper.GetNewApiRequest(OperationNames.Company.SaveChanges, queryPersistableRequest);
		return await _operationProxy.ExecuteOperationAsync<CompanySaveChangesResponseDTO>(request);
	}
}
