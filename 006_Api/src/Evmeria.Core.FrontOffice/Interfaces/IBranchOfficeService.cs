/*
 * Branch office operations, each offered in a blocking form and a task-based form that wrap their
 * result in Response<T>.
 */
using Evmeria.Core.Api.DTO;
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared;
using System.Threading.Tasks;

namespace Evmeria.Core.FrontOffice.Interfaces;

public interface IBranchOfficeService
{
    /// <summary>
    /// Get and GetAll take the same request DTO. Get answers with a single response DTO and GetAll
    /// with a collection response DTO.
    /// </summary>
    Response<BranchOfficeResponseDTO> Get(BranchOfficeRequestDTO queryRequest);
    Task<Response<BranchOfficeResponseDTO>> GetAsync(BranchOfficeRequestDTO queryRequest);
    Response<BranchOfficeCollectionResponseDTO> GetAll(BranchOfficeRequestDTO queryRequest);
    Task<Response<BranchOfficeCollectionResponseDTO>> GetAllAsync(BranchOfficeRequestDTO queryRequest);
    Response<BranchOfficeSaveChangesResponseDTO> SaveChanges(BranchOfficeSaveChangesRequestDTO queryPersistableRequest);
    Task<Response<BranchOfficeSaveChangesResponseDTO>> SaveChangesAsync(BranchOfficeSaveChangesRequestDTO queryPersistableRequest);
}
