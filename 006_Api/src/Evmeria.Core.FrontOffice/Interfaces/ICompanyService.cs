using Evmeria.Core.Api.DTO;
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared;
using System.Threading.Tasks;

namespace Evmeria.Core.FrontOffice.Interfaces;

/// <summary>
/// Company operations: single and collection lookups from a CompanyRequestDTO plus saving changes,
/// each with a blocking form and a Task form.
/// </summary>
public interface ICompanyService
{
    Response<CompanyResponseDTO> Get(CompanyRequestDTO queryRequest);
    Task<Response<CompanyResponseDTO>> GetAsync(CompanyRequestDTO queryRequest);
    Response<CompanyCollectionResponseDTO> GetAll(CompanyRequestDTO queryRequest);
    Task<Response<CompanyCollectionResponseDTO>> GetAllAsync(CompanyRequestDTO queryRequest);
    /// <summary>
    /// SaveChanges takes its own request type and returns a save-changes response inside
    /// Response&lt;T&gt;.
    /// </summary>
    Response<CompanySaveChangesResponseDTO> SaveChanges(CompanySaveChangesRequestDTO queryPersistableRequest);
    Task<Response<CompanySaveChangesResponseDTO>> SaveChangesAsync(CompanySaveChangesRequestDTO queryPersistableRequest);
}
