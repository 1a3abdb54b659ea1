/*
 * Single async save of a rating from a persistable request, returning the fully qualified Evmeria
 * Response wrapper.
 */
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using System;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface IRatingService
{
    Task<Evmeria.Core.Api.Response<RatingSaveResponseDTO>> SaveAsync(RatingSaveRequestDTO queryPersistableRequest);
}
