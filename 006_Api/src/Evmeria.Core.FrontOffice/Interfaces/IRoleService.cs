using Evmeria.Core.Api.DTO;
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared;
using System.Threading.Tasks;

namespace Evmeria.Core.FrontOffice.Interfaces;

/// <summary>
/// Role lookups and saves, each as a blocking call plus an awaitable twin that returns the same
/// Response&lt;T&gt;.
/// </summary>
public interface IRoleService
{
    /// <summary>
    /// Get yields a single RoleResponseDTO, and GetAll yields a collection DTO.
    /// </summary>
    Response<RoleResponseDTO> Get(RoleRequestDTO queryRequest);
    Task<Response<RoleResponseDTO>> GetAsync(RoleRequestDTO queryRequest);
    Response<RoleCollectionResponseDTO> GetAll(RoleRequestDTO queryRequest);
    Task<Response<RoleCollectionResponseDTO>> GetAllAsync(RoleRequestDTO queryRequest);
    /// <summary>
    /// Saving uses RoleSaveChangesRequestDTO rather than the query request DTO.
    /// </summary>
    Response<RoleSaveChangesResponseDTO> SaveChanges(RoleSaveChangesRequestDTO queryPersistableRequest);
    Task<Response<RoleSaveChangesResponseDTO>> SaveChangesAsync(RoleSaveChangesRequestDTO queryPersistableRequest);
}
