/*
 * Sends and validates verification codes through the operation proxy. Both operations take and
 * return the same DTO type, so the code data travels in both directions.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using System.Threading.Tasks;

namespace TalvoDex.Core.FrontOffice
{
    [RegisterDependency]
    public class VerificationCodeService : IVerificationCodeService
    {
        private readonly IOperationProxy _operationProxy;

        public VerificationCodeService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// This method is awaitable even though its name has no Async suffix. It uses the send
        /// operation name.
        /// </summary>
        public async Task<Response<SendCodeDTO>> SendCode(SendCodeDTO sendCode)
        {
            Request request = ApiHelper.GetNewApiRequest(OperationNames.VerificationCode.SendVerificationCode, sendCode);
            return await _operationProxy.ExecuteOperationAsync<SendCodeDTO>(request);
        }

        /// <summary>
        /// Takes the same DTO type as SendCode but selects the validation operation, and returns
        /// the DTO produced by the remote side.
        /// </summary>
        public async Task<Response<SendCodeDTO>> ValidateCode(SendCodeDTO sendCode)
        {
            Request request = ApiHelper.GetNewApiRequest(OperationNames.VerificationCode.ValidateVerificationCode, sendCode);
            return await _operationProxy.ExecuteOperationAsync<SendCodeDTO>(request);
        }
    }
}
