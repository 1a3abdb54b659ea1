/*
 * Single async operation, GenerateTokenWithUrlAsync, that maps a MoviiRedRequestDTO to a
 * Response-wrapped MoviiRedResponseDTO.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using TalvoDex.Core.DTO.MoviiRed;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface IMoviiRedService
{
    Task<Response<MoviiRedResponseDTO>> GenerateTokenWithUrlAsync(MoviiRedRequestDTO queryRequest);
}
