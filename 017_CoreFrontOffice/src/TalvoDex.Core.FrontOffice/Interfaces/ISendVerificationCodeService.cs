/*
 * Declares two ways to send a verification code, sharing one request DTO and one response DTO,
 * each wrapped in a Response.
 */
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using System;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface ISendVerificationCodeService
{
    Task<Evmeria.Core.Api.Response<SendCodeResponseDTO>> SendToRegisteredDataAsync(SendCodeRequestDTO queryRequest);
    Task<Evmeria.Core.Api.Response<SendCodeResponseDTO>> SendAsync(SendCodeRequestDTO queryRequest);
}
