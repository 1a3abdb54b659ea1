/*
 * Sends security operations (sign-in, OTP generation, log-off, account refresh, activation and
 * unsubscription, password recovery and update, and access links) to a remote API. For every
 * operation except sign-in, the async method builds a client request with
 * ApiHelper.GetNewApiRequest from an operation name, the request and, for some operations,
 * request.Data.Token. It then hands that request to the inherited ExecuteOperationAsync. Each
 * synchronous method blocks on its async counterpart. Sign-in differs in three ways: it fills a
 * missing SystemDefId from app settings, gets its route and body from GetHttpRequestData, and
 * turns any exception into an error response instead of throwing.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Configuration;
using Evmeria.Core.Exception;
using Evmeria.Core.Extensions;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared;
using System;
using System.Threading.Tasks;

namespace Evmeria.Core.Proxy.Services.Rest
{
    /// <summary>
    /// This class hides away the mechanism of execution of the security operations.
    /// <see cref="ISecurityProxy"/> interface.
    /// </summary>
    internal partial class RestSecurityProxy : RestOperationProxy, ISecurityProxy
    {
        /// <summary>
        /// <see cref="ISecurityProxy.Authenticate(LoginRequest)"/>.
        /// </summary>
        public Response<LoginResponse> Authenticate(LoginRequest request)
        {
            // Blocking with GetAwaiter().GetResult() rethrows a task's exception directly rather
            // than wrapped in an AggregateException. Because AuthenticateAsync catches everything,
            // this wrapper normally returns an error response rather than throwing.
            return AuthenticateAsync(request).GetAwaiter().GetResult();
        }

        /// <summary>
        /// <see cref="ISecurityProxy.AuthenticateAsync(LoginRequest)"/>.
        /// </summary>
        public async Task<Response<LoginResponse>> AuthenticateAsync(LoginRequest request)
        {
            try
            {
                // Guid.Empty means the caller supplied no system id, so the configured one is used
                // instead.
                if (request.SystemDefId.Equals(Guid.Empty))
                {
                    // Any failure in this block is rewrapped as an EvmeriaException at the catch
                    // below. That includes a failing settings read and the ArgumentException
                    // thrown when the setting is also empty. The outer catch then converts the
                    // EvmeriaException into a SYSTEM_ERROR response.
                    try
                    {
                        var systemDefId = ConfigurationManager.AppSettings.SystemDefId;

                        if (systemDefId.Equals(Guid.Empty))
                        {
                            throw new ArgumentException("It was not possible to determine the identification of the system, please provide the SystemDefId value in the LoginRequest or configure in the AppSettings.");
                        }

                        // This writes into the caller's own request object. A later call with the
                        // same instance already has a non-empty id and skips the settings lookup.
                        request.SystemDefId = systemDefId;
                    }
                    catch (System.Exception ex)
                    {
                        throw new EvmeriaException("The SystemDefId value is not a valid Guid.", ex);
                    }
                }

                // Unlike the other operations, sign-in does not pass an operation name and the
                // whole request. GetHttpRequestData yields a route address and a body, and the
                // client request is built from those.
                var (routeAddress, body) = GetHttpRequestData(request);
                var clientRequest = ApiHelper.GetNewApiRequest(routeAddress, body);
                // The await keeps faults from ExecuteOperationAsync inside this try. Returning the
                // task without awaiting would let them escape the catch below.
                return await ExecuteOperationAsync<LoginResponse>(clientRequest);
            }
            catch (System.Exception ex)
            {
                // Callers learn of any sign-in failure from Data.Error being "SYSTEM_ERROR".
                // Data.ErrorDescription holds the message built by GetFullExceptionMessage from
                // the caught exception.
                var response = new Response<LoginResponse>();
                response.Data = new DataResponse<LoginResponse>
                {
                    ErrorDescription = ex.GetFullExceptionMessage(),
                    Error = "SYSTEM_ERROR"
                };

                return response;
            }
        }

        /// <summary>
        /// <see cref="ISecurityProxy.GenerateActivateAccountOTP(ActivateAccountOTPRequest)"/>.
        /// </summary>
        public Response<ActivateAccountOTPResponse> GenerateActivateAccountOTP(ActivateAccountOTPRequest request)
        {
            return GenerateActivateAccountOTPAsync(request).GetAwaiter().GetResult();
        }

        /// <summary>
        /// <see cref="ISecurityProxy.GenerateActivateAccountOTPAsync(ActivateAccountOTPRequest)"/>.
        /// </summary>
        public Task<Response<ActivateAccountOTPResponse>> GenerateActivateAccountOTPAsync(ActivateAccountOTPRequest request)
        {
            // There is no try/catch here. Exceptions from building or executing the request reach
            // the caller, unlike in AuthenticateAsync. The task from ExecuteOperationAsync is
            // returned directly, without async/await.
            var clientRequest = ApiHelper.GetNewApiRequest(OperationNames.Security.GenerateActivateAccountOTP, request);
            return ExecuteOperationAsync<ActivateAccountOTPResponse>(clientRequest);
        }

        /// <summary>
        /// <see cref="ISecurityProxy.GenerateOTP(OTPRequest)"/>.
        /// </summary>
        public Response<OTPResponse> GenerateOTP(OTPRequest request)
        {
            return GenerateOTPAsync(request).GetAwaiter().GetResult();
        }

        /// <summary>
        /// <see cref="ISecurityProxy.GenerateOTPAsync(OTPRequest)"/>.
        /// </summary>
        public Task<Response<OTPResponse>> GenerateOTPAsync(OTPRequest request)
        {
            // Same pattern as account-activation OTP generation, but with the general OTP
            // operation name and response type.
            var clientRequest = ApiHelper.GetNewApiRequest(OperationNames.Security.GenerateOTP, request);
            return ExecuteOperationAsync<OTPResponse>(clientRequest);
        }

        /// <summary>
        /// <see cref="ISecurityProxy.LogOff(LogOffRequest)"/>.
        /// </summary>
        public Response<LogOffResponse> LogOff(LogOffRequest request)
        {
            return LogOffAsync(request).GetAwaiter().GetResult();
        }

        /// <summary>
        /// <see cref="ISecurityProxy.LogOffAsync(LogOffRequest)"/>.
        /// </summary>
        public async Task<Response<LogOffResponse>> LogOffAsync(LogOffRequest request)
        {
            // The token from request.Data authenticates the call. Because this method is async, a
            // null request or Data surfaces as a faulted task rather than being thrown at the
            // call.
            var clientRequest = ApiHelper.GetNewApiRequest(OperationNames.Security.LogOff, request, request.Data.Token);

            return await ExecuteOperationAsync<LogOffResponse>(clientRequest);
        }

        /// <summary>
        /// <see cref="ISecurityProxy.RefreshAccount(RefreshAccountRequest)"/>.
        /// </summary>
        public Response<RefreshAccountResponse> RefreshAccount(RefreshAccountRequest request)
        {
            return RefreshAccountAsync(request).GetAwaiter().GetResult();
        }

        /// <summary>
        /// <see cref="ISecurityProxy.RefreshAccountAsync(RefreshAccountRequest)"/>.
        /// </summary>
        public Task<Response<RefreshAccountResponse>> RefreshAccountAsync(RefreshAccountRequest request)
        {
            // This method is not async, so a null request or Data throws immediately when the
            // method is called. It does not produce a faulted task.
            var clientRequest = ApiHelper.GetNewApiRequest(OperationNames.Security.RefreshAccount, request, request.Data.Token);

            return ExecuteOperationAsync<RefreshAccountResponse>(clientRequest);
        }

        /// <summary>
        /// <see cref="ISecurityProxy.TryRecoverPassword(RecoverPasswordRequest)"/>.
        /// </summary>
        public Response<RecoverPasswordResponse> TryRecoverPassword(RecoverPasswordRequest request)
        {
            return TryRecoverPasswordAsync(request).GetAwaiter().GetResult();
        }

        /// <summary>
        /// <see cref="ISecurityProxy.TryRecoverPasswordAsync(RecoverPasswordRequest)"/>.
        /// </summary>
        public Task<Response<RecoverPasswordResponse>> TryRecoverPasswordAsync(RecoverPasswordRequest request)
        {
            // No token is passed, so this operation is sent with just its name and the request.
            var clientRequest = ApiHelper.GetNewApiRequest(OperationNames.Security.RecoverPassword, request);

            return ExecuteOperationAsync<RecoverPasswordResponse>(clientRequest);
        }

        /// <summary>
        /// <see cref="ISecurityProxy.UnsubscribeAccount(UnsubscribeAccountRequest)"/>.
        /// </summary>
        public Response<UnsubscribeAccountResponse> UnsubscribeAccount(UnsubscribeAccountRequest request)
        {
            return UnsubscribeAccountAsync(request).GetAwaiter().GetResult();
        }

        /// <summary>
        /// <see cref="ISecurityProxy.UnsubscribeAccountAsync(UnsubscribeAccountRequest)"/>.
        /// </summary>
        public Task<Response<UnsubscribeAccountResponse>> UnsubscribeAccountAsync(UnsubscribeAccountRequest request)
        {
            // Like password recovery, this is sent without a token.
            var clientRequest = ApiHelper.GetNewApiRequest(OperationNames.Security.UnsubscribeAccount, request);

            return ExecuteOperationAsync<UnsubscribeAccountResponse>(clientRequest);
        }

        /// <summary>
        /// <see cref="ISecurityProxy.ActivateAccount(ActivateAccountRequest)"/>.
        /// </summary>
        public Response<ActivateAccountResponse> ActivateAccount(ActivateAccountRequest request)
        {
            return ActivateAccountAsync(request).GetAwaiter().GetResult();
        }

        /// <summary>
        /// <see cref="ISecurityProxy.ActivateAccountAsync(ActivateAccountRequest)"/>.
        /// </summary>
        public Task<Response<ActivateAccountResponse>> ActivateAccountAsync(ActivateAccountRequest request)
        {
            // Also sent without a token. Only the operation name and response type differ from the
            // calls above.
            var clientRequest = ApiHelper.GetNewApiRequest(OperationNames.Security.ActivateAccount, request);

            return ExecuteOperationAsync<ActivateAccountResponse>(clientRequest);
        }

        /// <summary>
        /// <see cref="ISecurityProxy.UpdatePassword(UpdatePasswordRequest)"/>.
        /// </summary>
        public Response<UpdatePasswordResponse> UpdatePassword(UpdatePasswordRequest request)
        {
            return UpdatePasswordAsync(request).GetAwaiter().GetResult();
        }

        /// <summary>
        /// <see cref="ISecurityProxy.UpdatePasswordAsync(UpdatePasswordRequest)"/>.
        /// </summary>
        public Task<Response<UpdatePasswordResponse>> UpdatePasswordAsync(UpdatePasswordRequest request)
        {
            // The password update carries request.Data.Token, so Data must be set before calling.
            var clientRequest = ApiHelper.GetNewApiRequest(OperationNames.Security.UpdatePassword, request, request.Data.Token);

            return ExecuteOperationAsync<UpdatePasswordResponse>(clientRequest);
        }

        /// <summary>
        /// <see cref="ISecurityProxy.GenerateAccessLink(AccessLinkRequest)"/>.
        /// </summary>
        public Response<AccessLinkResponse> GenerateAccessLink(AccessLinkRequest request)
        {
            return GenerateAccessLinkAsync(request).GetAwaiter().GetResult();
        }

        /// <summary>
        /// <see cref="ISecurityProxy.GenerateAccessLinkAsync(AccessLinkRequest)"/>.
        /// </summary>
        public Task<Response<AccessLinkResponse>> GenerateAccessLinkAsync(AccessLinkRequest request)
        {
            // Overload resolution on the request type picks between this operation name and the
            // one-time link operation below. Both return AccessLinkResponse.
            var clientRequest = ApiHelper.GetNewApiRequest(OperationNames.Security.GenerateAccessLink, request, request.Data.Token);

            return ExecuteOperationAsync<AccessLinkResponse>(clientRequest);
        }

        /// <summary>
        /// <see cref="ISecurityProxy.GenerateAccessLink(OneTimeAccessLinkRequest)"/>.
        /// </summary>
        public Response<AccessLinkResponse> GenerateAccessLink(OneTimeAccessLinkRequest request)
        {
            return GenerateAccessLinkAsync(request).GetAwaiter().GetResult();
        }

        /// <summary>
        /// <see cref="ISecurityProxy.GenerateAccessLinkAsync(OneTimeAccessLinkRequest)"/>.
        /// </summary>
        public Task<Response<AccessLinkResponse>> GenerateAccessLinkAsync(OneTimeAccessLinkRequest request)
        {
            // Same response type and token handling as the AccessLinkRequest overload, but a
            // different operation name is sent, so the remote side treats the link as one-time.
            var clientRequest = ApiHelper.GetNewApiRequest(OperationNames.Security.GenerateOneTimeAccessLink, request, request.Data.Token);
            return ExecuteOperationAsync<AccessLinkResponse>(clientRequest);
        }
    }
}
