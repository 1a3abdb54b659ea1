/*
 * Single async save-changes operation for supplier content downloads; it takes a persistable
 * request and returns a Response-wrapped save result.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Logger;
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface IContentBySupplierDownloadService
{
    Task<Response<ContentBySupplierDownloadSaveChangesResponseDTO>> SaveChangesAsync(ContentBySupplierDownloadSaveChangesRequestDTO queryPersistableRequest);
}
