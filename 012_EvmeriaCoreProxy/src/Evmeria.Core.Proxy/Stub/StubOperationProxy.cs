using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.Proxy.Interfaces;

namespace Evmeria.Core.Proxy.Services.Stub

{
    public class StubOperationProxy : IOperationProxy
    {
        #region IOperationProxy members.

        /// <summary>
        /// HTTP POST: ExecuteOperation
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public virtual Response ExecuteOperation(Request request)
        {
            Thread.Sleep(1500);
            var response = new Response
            {
                Data = new DataResponse
                {
                    SerializedData = request.Serialize()
                }
            };

            return response;
        }

        /// <summary>
        /// HTTP POST: ExecuteOperation
        /// </summary>
        /// <typeparam name="TPayload">Request's result payload type.</typeparam>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public virtual Response<TPayload> ExecuteOperation<TPayload>(Request request)
        {
            return ExecuteOperation(request).Serialize().Deserialize<Response<TPayload>>();
        }

        /// <summary>
        /// HTTP POST: ExecuteOperation
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public virtual async Task<Response> ExecuteOperationAsync(Request request)
        {
            return await Task.Run(() =>
            {
                return ExecuteOperation(request);
            });
        }

        /// <summary>
        /// HTTP POST: ExecuteOperation
        /// </summary>
        /// <typeparam name="TPayload">Request's result payload type.</typeparam>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public virtual async Task<Response<TPayload>> ExecuteOperationAsync<TPayload>(Request request)
        {
            return await Task.Run(() =>
            {
                return ExecuteOperation<TPayload>(request);
            });
        }

        #endregion
    }
}
