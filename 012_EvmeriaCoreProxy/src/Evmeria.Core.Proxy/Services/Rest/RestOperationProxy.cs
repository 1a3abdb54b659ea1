using Evmeria.Core.Api;
using Evmeria.Core.Network.Services;
using Evmeria.Core.Network.Services.Rest;
using Evmeria.Core.Proxy.Interfaces;

namespace Evmeria.Core.Proxy.Services.Rest
{
    /// <summary>
    /// Represents the rest proxy between a client and the core service.
    /// </summary>
    internal class RestOperationProxy : RestProxyBase, IOperationProxy
    {
        #region IOperationProxy members.

        /// <summary>
        /// HTTP POST: ExecuteOperation
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        public Response ExecuteOperation(Request request)
        {
            var response = Post<Response>(request);

            return response;
        }

        /// <summary>
        /// HTTP POST: ExecuteOperation
        /// </summary>
        /// <typeparam name="TPayload">Request's result payload type.</typeparam>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public Response<TPayload> ExecuteOperation<TPayload>(Request request)
        {
            var response = Post<Response<TPayload>>(request);

            return response;
        }

        /// <summary>
        /// HTTP POST: ExecuteOperation
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public Task<Response> ExecuteOperationAsync(Request request)
        {
            return PostAsync<Response>(request);
        }

        /// <summary>
        /// HTTP POST: ExecuteOperation
        /// </summary>
        /// <typeparam name="TPayload">Request's result payload type.</typeparam>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public Task<Response<TPayload>> ExecuteOperationAsync<TPayload>(Request request)
        {
            return PostAsync<Response<TPayload>>(request);
        }

        #endregion
    }
}
