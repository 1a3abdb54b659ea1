/*
 * System definition user operations, each as a blocking call and an awaitable twin, with results
 * wrapped in Response<T>.
 */
using Evmeria.Core.Api.DTO;
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared;
using System.Threading.Tasks;

namespace Evmeria.Core.FrontOffice.Interfaces;

public interface ISystemDefUserService
{
    /// <summary>
    /// One request DTO drives both Get, which answers with a single response DTO, and GetAll, which
    /// answers with a collection.
    /// </summary>
    Response<SystemDefUserResponseDTO> Get(SystemDefUserRequestDTO queryRequest);
    Task<Response<SystemDefUserResponseDTO>> GetAsync(SystemDefUserRequestDTO queryRequest);
    Response<SystemDefUserCollectionResponseDTO> GetAll(SystemDefUserRequestDTO queryRequest);
    Task<Response<SystemDefUserCollectionResponseDTO>> GetAllAsync(SystemDefUserRequestDTO queryRequest);
    /// <summary>
    /// Saving takes its own request DTO.
    /// </summary>
    Response<SystemDefUserSaveChangesResponseDTO> SaveChanges(SystemDefUserSaveChangesRequestDTO queryPersistableRequest);
    Task<Response<SystemDefUserSaveChangesResponseDTO>> SaveChangesAsync(SystemDefUserSaveChangesRequestDTO queryPersistableRequest);
}
