using Evmeria.Core.Api;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Proxy.Services;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;

namespace Evmeria.Core.Proxy
{
    /// <summary>
    /// Implementation of a IOperationProxy.
    /// </summary>
    [RegisterDependency(Lifespan = Lifespan.PerRequest)]
    public class OperationProxy(ITokenService tokenService) : IOperationProxy
    {
        #region IOperationProxy members.

        /// <summary>
        /// HTTP POST: ExecuteOperation
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public virtual Response ExecuteOperation(Request request)
        {
            IOperationProxy operationProxy = GetProxy(request);
            var response = operationProxy.ExecuteOperation(request);

            return response;
        }

        /// <summary>
        /// HTTP POST: ExecuteOperation
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public virtual async Task<Response> ExecuteOperationAsync(Request request)
        {
            IOperationProxy operationProxy = await GetProxyAsync(request);
            var response = await operationProxy.ExecuteOperationAsync(request);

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
            IOperationProxy operationProxy = GetProxy(request);
            var response = operationProxy.ExecuteOperation<TPayload>(request);

            return response;
        }

        /// <summary>
        /// HTTP POST: ExecuteOperation
        /// </summary>
        /// <typeparam name="TPayload">Request's result payload type.</typeparam>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public virtual async Task<Response<TPayload>> ExecuteOperationAsync<TPayload>(Request request)
        {
            IOperationProxy operationProxy = await GetProxyAsync(request);
            var response = await operationProxy.ExecuteOperationAsync<TPayload>(request);

            return response;
        }


        #endregion

        #region Private methods.

        private async Task<IOperationProxy> GetProxyAsync(Request request)
        {
            //Ensure data token
            if (request.Data.Token == null)
                request.Data.Token = await tokenService.GetTokenAsync();

            return ProxyBuilder.GetProxy<IOperationProxy>(request);
        }

        private IOperationProxy GetProxy(Request request)
        {
            return GetProxyAsync(request).GetAwaiter().GetResult();
        }

        #endregion
    }
}
