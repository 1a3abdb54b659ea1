/*
 * Declares sending and validating a verification code, both taking and returning a SendCodeDTO
 * inside a Response.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface IVerificationCodeService
{
    Task<Response<SendCodeDTO>> SendCode(SendCodeDTO sendCode);
    Task<Response<SendCodeDTO>> ValidateCode(SendCodeDTO sendCode);
}
