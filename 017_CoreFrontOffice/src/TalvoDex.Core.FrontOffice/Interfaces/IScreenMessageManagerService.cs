/*
 * Declares the contract for fetching a screen message's full information, returned inside an
 * Evmeria API Response wrapper.
 */
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using System;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface IScreenMessageManagerService
{
    Task<Evmeria.Core.Api.Response<ScreenMessageFullInformationResponseDTO>> GetFullInformationAsync(ScreenMessageFullInformationRequestDTO queryRequest);
}
