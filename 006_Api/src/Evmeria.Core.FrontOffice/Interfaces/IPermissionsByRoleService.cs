using Evmeria.Core.Api.DTO;
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared;
using System.Threading.Tasks;

namespace Evmeria.Core.FrontOffice.Interfaces;

/// <summary>
/// Permissions-by-role operations in paired blocking and asynchronous forms, with every result
/// wrapped in Response&lt;T&gt;.
/// </summary>
public interface IPermissionsByRoleService
{
    /// <summary>
    /// Get and GetAll share PermissionsByRoleRequestDTO and differ only in returning a single or a
    /// collection response DTO.
    /// </summary>
    Response<PermissionsByRoleResponseDTO> Get(PermissionsByRoleRequestDTO queryRequest);
    Task<Response<PermissionsByRoleResponseDTO>> GetAsync(PermissionsByRoleRequestDTO queryRequest);
    Response<PermissionsByRoleCollectionResponseDTO> GetAll(PermissionsByRoleRequestDTO queryRequest);
    Task<Response<PermissionsByRoleCollectionResponseDTO>> GetAllAsync(PermissionsByRoleRequestDTO queryRequest);
    /// <summary>
    /// SaveChanges and SaveChangesAsync take a separate save-changes request DTO.
    /// </summary>
    Response<PermissionsByRoleSaveChangesResponseDTO> SaveChanges(PermissionsByRoleSaveChangesRequestDTO queryPersistableRequest);
    Task<Response<PermissionsByRoleSaveChangesResponseDTO>> SaveChangesAsync(PermissionsByRoleSaveChangesRequestDTO queryPersistableRequest);
}
