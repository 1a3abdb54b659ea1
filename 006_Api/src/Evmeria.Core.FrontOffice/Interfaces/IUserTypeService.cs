using Evmeria.Core.Api.DTO;
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared;
using System.Threading.Tasks;

namespace Evmeria.Core.FrontOffice.Interfaces;

/// <summary>
/// User type operations: single and collection lookups plus saving changes, each offered blocking
/// and as a Task.
/// </summary>
public interface IUserTypeService
{
    /// <summary>
    /// Get and GetAll share UserTypeRequestDTO and differ only in returning one response DTO or a
    /// collection.
    /// </summary>
    Response<UserTypeResponseDTO> Get(UserTypeRequestDTO queryRequest);
    Task<Response<UserTypeResponseDTO>> GetAsync(UserTypeRequestDTO queryRequest);
    Response<UserTypeCollectionResponseDTO> GetAll(UserTypeRequestDTO queryRequest);
    Task<Response<UserTypeCollectionResponseDTO>> GetAllAsync(UserTypeRequestDTO queryRequest);
    Response<UserTypeSaveChangesResponseDTO> SaveChanges(UserTypeSaveChangesRequestDTO queryPersistableRequest);
    Task<Response<UserTypeSaveChangesResponseDTO>> SaveChangesAsync(UserTypeSaveChangesRequestDTO queryPersistableRequest);
}
