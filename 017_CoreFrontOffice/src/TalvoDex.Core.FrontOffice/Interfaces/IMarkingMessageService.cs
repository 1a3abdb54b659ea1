/*
 * Single async query that returns the active marking messages as a Response-wrapped collection for
 * the given request.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface IMarkingMessageService
{
    Task<Response<MarkingMessageCollectionResponseDTO>> GetAllActivesAsync( MarkingMessageRequestDTO queryRequest);
}
