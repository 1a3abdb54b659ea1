/*
 * Runs two user security checks through the operation proxy: validating a user's answer and a
 * validation named Cifin. Each check has its own operation name and DTO types, and the responses
 * are returned without interpretation.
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
    public class UserSecurityValidationService : IUserSecurityValidationService
    {
        private readonly IOperationProxy _operationProxy;

        public UserSecurityValidationService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// Submits the user's answer for validation and returns the remote verdict.
        /// </summary>
        public async Task<Response<UserAnswerValidationResponseDTO>> ValidationUserAnswerAsync(UserAnswerValidationRequestDTO queryRequest)
        {
            Request request = ApiHelper.GetNewApiRequest(OperationNames.UserSecurityValidation.ValidationUserAnswer, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<UserAnswerValidationResponseDTO>(request);
        }

        /// <summary>
        /// Sends the security validation request under the Cifin operation name.
        /// </summary>
        public async Task<Response<UserSecurityValidationResponseDTO>> UserValidationCifinAsync(UserSecurityValidationRequestDTO queryRequest)
        {
            Request request = ApiHelper.GetNewApiRequest(OperationNames.UserSecurityValidation.UserValidationCifin, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<UserSecurityValidationResponseDTO>(request);
        }

    }
}
