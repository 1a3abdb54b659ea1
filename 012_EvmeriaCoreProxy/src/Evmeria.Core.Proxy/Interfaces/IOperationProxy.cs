using Evmeria.Core.Api;
using System.Threading.Tasks;

namespace Evmeria.Core.Proxy.Interfaces
{
    /// <summary>
    /// Methods for operation execution.
    /// </summary>
    public interface IOperationProxy
    {
        /// <summary>
        /// Executes a operation that does not return any information as response.
        /// </summary>
        /// <param name="request">Request object.</param>
        /// <returns>The response object.</returns>
        Response ExecuteOperation(Request request);

        /// <summary>
        /// Executes an operation that does not return any information as response.
        /// </summary>
        /// <param name="request">Request object.</param>
        /// <returns>A task containing a response object.</returns>
        Task<Response> ExecuteOperationAsync(Request request);

        /// <summary>
        /// Executes an operation.
        /// </summary>
        /// <typeparam name="TPayload">Type of the payload to be returned as response.</typeparam>
        /// <param name="request">Request object.</param>
        /// <returns>A response object containing the specific payload of an operation.</returns>
        Response<TPayload> ExecuteOperation<TPayload>(Request request);

        /// <summary>
        /// Executes an operation.
        /// </summary>
        /// <typeparam name="TPayload">Type of the payload to be returned as response.</typeparam>
        /// <param name="request">Request object.</param>
        /// <returns>A task containing a response object with the specific payload of an operation.</returns>
        Task<Response<TPayload>> ExecuteOperationAsync<TPayload>(Request request);
    }
}
