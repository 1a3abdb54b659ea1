/*
 * Saves a user's answers to validation messages by sending a persistable request through the
 * operation proxy. The save response is returned unchanged.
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
    public class UiuserAnswerByValidationMessageService : IUiuserAnswerByValidationMessageService
    {
        private readonly IOperationProxy _operationProxy;

        public UiuserAnswerByValidationMessageService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// The whole change set travels in one request. Whether it is saved fully or partly is
        /// decided by the remote operation, not here.
        /// </summary>
        public async Task<Response<UiuserAnswerByValidationMessageSaveChangesResponseDTO>> SaveChangesAsync(UiuserAnswerByValidationMessageSaveChangesRequestDTO queryPersistableRequest)
        {
            Request request = ApiHelper.GetNewApiRequest(OperationNames.UiuserAnswerByValidationMessage.SaveChanges, queryPersistableRequest);
            return await _operationProxy.ExecuteOperationAsync<UiuserAnswerByValidationMessageSaveChangesResponseDTO>(request);
        }

    }
}
