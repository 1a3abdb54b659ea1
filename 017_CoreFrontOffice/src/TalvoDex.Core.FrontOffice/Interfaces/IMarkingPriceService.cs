/*
 * Fetches a marking price by a marking type Guid and returns MarkingPriceDTO directly inside the
 * Response wrapper.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using System;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface IMarkingPriceService
{
    Task<Response<MarkingPriceDTO>> GetByMarkingTypeIdAsync(Guid key);
}
