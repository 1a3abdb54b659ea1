/*
 * Fetches the UI messages still waiting for a user's answer by sending the request through the
 * operation proxy. The message collection comes back untouched.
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
    public class UimessageByClassificationService: IUimessageByClassificationService
    {
        private readonly IOperationProxy _operationProxy;

        public UimessageByClassificationService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// The request DTO identifies the user, and the operation name selects the pending-answer
        /// query.
        /// </summary>
        public async Task<Response<UIMessageCollectionResponseDTO>> GetUIMessagesPendingByAnswerAsync(UIMessagesPendingByUserAnswerRequestDTO queryRequest)
        {
            Request request = ApiHelper.GetNewApiRequest(OperationNames.UimessageByClassification.GetUIMessagesPendingByAnswer, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<UIMessageCollectionResponseDTO>(request);
        }

    }
}
