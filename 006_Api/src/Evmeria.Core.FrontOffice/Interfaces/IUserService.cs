/*
 * User operations in blocking and Task-returning pairs, with every result wrapped in Response<T>.
 */
using Evmeria.Core.Api.DTO;
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared;
using System.Threading.Tasks;

namespace Evmeria.Core.FrontOffice.Interfaces;

public interface IUserService
{
    /// <summary>
    /// Get returns a single UserResponseDTO and GetAll a collection DTO, both from UserRequestDTO.
    /// </summary>
    Response<UserResponseDTO> Get(UserRequestDTO queryRequest);
    Task<Response<UserResponseDTO>> GetAsync(UserRequestDTO queryRequest);
    Response<UserCollectionResponseDTO> GetAll(UserRequestDTO queryRequest);
    Task<Response<UserCollectionResponseDTO>> GetAllAsync(UserRequestDTO queryRequest);
    /// <summary>
    /// SaveChanges takes UserSaveChangesRequestDTO, not the query request.
    /// </summary>
    Response<UserSaveChangesResponseDTO> SaveChanges(UserSaveChangesRequestDTO queryPersistableRequest);
    Task<Response<UserSaveChangesResponseDTO>> SaveChangesAsync(UserSaveChangesRequestDTO queryPersistableRequest);
}
