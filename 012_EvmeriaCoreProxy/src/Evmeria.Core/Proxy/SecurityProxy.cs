using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Proxy.Services;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;

namespace Evmeria.Core.Proxy
{
    /// <summary>
    /// Implementation of a ISecurityProxy.
    /// </summary>
    [RegisterDependency(Lifespan.PerRequest)]
    public class SecurityProxy : ISecurityProxy
    {
        #region ISecurityProxy members


        /// <summary>
        /// HTTP POST: Authenticate
        /// </summary>
        /// <param name="request">LoginRequest payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public Response<LoginResponse> Authenticate(LoginRequest request)
        {
            ISecurityProxy proxy = GetProxy(request);
            var response = proxy.Authenticate(request);
            return response;
        }

        /// <summary>
        /// HTTP POST: AuthenticateAsync
        /// </summary>
        /// <param name="request">LoginRequest payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public async Task<Response<LoginResponse>> AuthenticateAsync(LoginRequest request)
        {
            ISecurityProxy proxy = GetProxy(request);
            var response = await proxy.AuthenticateAsync(request);
            return response;
        }

        /// <summary>
        /// HTTP POST: GenerateOTP
        /// </summary>
        /// <param name="request">OTPRequest payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public Response<OTPResponse> GenerateOTP(OTPRequest request)
        {
            ISecurityProxy proxy = GetProxy(request);
            var response = proxy.GenerateOTP(request);
            return response;
        }

        /// <summary>
        /// HTTP POST: GenerateOTPAsync
        /// </summary>
        /// <param name="request">OTPRequest payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public async Task<Response<OTPResponse>> GenerateOTPAsync(OTPRequest request)
        {
            ISecurityProxy proxy = GetProxy(request);
            var response = await proxy.GenerateOTPAsync(request);
            return response;
        }

        /// <summary>
        /// HTTP POST: GenerateActivateAccountOTP
        /// </summary>
        /// <param name="request">ActivateAccountOTPRequest payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public Response<ActivateAccountOTPResponse> GenerateActivateAccountOTP(ActivateAccountOTPRequest request)
        {
            ISecurityProxy proxy = GetProxy(request);
            var response = proxy.GenerateActivateAccountOTP(request);
            return response;
        }

        /// <summary>
        /// HTTP POST: GenerateActivateAccountOTPAsync
        /// </summary>
        /// <param name="request">ActivateAccountOTPRequest payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public async Task<Response<ActivateAccountOTPResponse>> GenerateActivateAccountOTPAsync(ActivateAccountOTPRequest request)
        {
            ISecurityProxy proxy = GetProxy(request);
            var response = await proxy.GenerateActivateAccountOTPAsync(request);
            return response;
        }


        /// <summary>
        /// HTTP POST: LogOff.
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public Response<LogOffResponse> LogOff(LogOffRequest request)
        {
            ISecurityProxy proxy = GetProxy(request);
            var response = proxy.LogOff(request);
            return response;
        }

        /// <summary>
        /// HTTP POST: LogOffAsync
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public async Task<Response<LogOffResponse>> LogOffAsync(LogOffRequest request)
        {
            ISecurityProxy proxy = GetProxy(request);
            var response = await proxy.LogOffAsync(request);
            return response;
        }

        /// <summary>
        /// HTTP POST: RefreshAccount.
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public Response<RefreshAccountResponse> RefreshAccount(RefreshAccountRequest request)
        {
            ISecurityProxy proxy = GetProxy(request);
            var response = proxy.RefreshAccount(request);
            return response;
        }

        /// <summary>
        /// HTTP POST: RefreshAccountAsync.
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public async Task<Response<RefreshAccountResponse>> RefreshAccountAsync(RefreshAccountRequest request)
        {
            ISecurityProxy proxy = GetProxy(request);
            var response = await proxy.RefreshAccountAsync(request);
            return response;
        }

        /// <summary>
        /// HTTP POST: TryRecoverPassword.
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public Response<RecoverPasswordResponse> TryRecoverPassword(RecoverPasswordRequest request)
        {
            ISecurityProxy proxy = GetProxy(request);
            var response = proxy.TryRecoverPassword(request);
            return response;
        }

        /// <summary>
        /// HTTP POST: TryRecoverPasswordAsync
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public async Task<Response<RecoverPasswordResponse>> TryRecoverPasswordAsync(RecoverPasswordRequest request)
        {
            ISecurityProxy proxy = GetProxy(request);
            var response = await proxy.TryRecoverPasswordAsync(request);
            return response;
        }

        /// <summary>
        /// HTTP POST: UnsubscribeAccount.
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public Response<UnsubscribeAccountResponse> UnsubscribeAccount(UnsubscribeAccountRequest request)
        {
            ISecurityProxy proxy = GetProxy(request);
            var response = proxy.UnsubscribeAccount(request);
            return response;
        }

        /// <summary>
        /// HTTP POST: UnsubscribeAccountAsync
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public async Task<Response<UnsubscribeAccountResponse>> UnsubscribeAccountAsync(UnsubscribeAccountRequest request)
        {
            ISecurityProxy proxy = GetProxy(request);
            var response = await proxy.UnsubscribeAccountAsync(request);
            return response;
        }

        /// <summary>
        /// HTTP POST: UpdatePassword.
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public Response<UpdatePasswordResponse> UpdatePassword(UpdatePasswordRequest request)
        {
            ISecurityProxy proxy = GetProxy(request);
            var response = proxy.UpdatePassword(request);
            return response;
        }

        /// <summary>
        /// HTTP POST: UpdatePasswordAsync
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public async Task<Response<UpdatePasswordResponse>> UpdatePasswordAsync(UpdatePasswordRequest request)
        {
            ISecurityProxy proxy = GetProxy(request);
            var response = await proxy.UpdatePasswordAsync(request);
            return response;
        }

        /// <summary>
        /// HTTP POST: ActivateAccountAsync.
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public async Task<Response<ActivateAccountResponse>> ActivateAccountAsync(ActivateAccountRequest request)
        {
            ISecurityProxy proxy = GetProxy(request);
            var response = await proxy.ActivateAccountAsync(request);

            return response;
        }

        /// <summary>
        /// HTTP POST: ActivateAccount.
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public Response<ActivateAccountResponse> ActivateAccount(ActivateAccountRequest request)
        {
            ISecurityProxy proxy = GetProxy(request);
            var response = proxy.ActivateAccount(request);
            return response;
        }


        /// <summary>
        /// HTTP POST: GenerateAccessLinkAsync.
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public async Task<Response<AccessLinkResponse>> GenerateAccessLinkAsync(AccessLinkRequest request)
        {
            ISecurityProxy proxy = GetProxy(request);
            var response = await proxy.GenerateAccessLinkAsync(request);
            return response;
        }

        /// <summary>
        /// HTTP POST: GenerateAccessLink.
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public Response<AccessLinkResponse> GenerateAccessLink(AccessLinkRequest request)
        {
            ISecurityProxy proxy = GetProxy(request);
            var response = proxy.GenerateAccessLink(request);
            return response;
        }

        /// <summary>
        /// HTTP POST: GenerateAccessLinkAsync.
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public async Task<Response<AccessLinkResponse>> GenerateAccessLinkAsync(OneTimeAccessLinkRequest request)
        {
            ISecurityProxy proxy = GetProxy(request);
            var response = await proxy.GenerateAccessLinkAsync(request);
            return response;
        }

        /// <summary>
        /// HTTP POST: GenerateAccessLink.
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public Response<AccessLinkResponse> GenerateAccessLink(OneTimeAccessLinkRequest request)
        {
            ISecurityProxy proxy = GetProxy(request);
            var response = proxy.GenerateAccessLink(request);
            return response;
        }

        #endregion

        #region Private methods.

        private ISecurityProxy GetProxy(Request request)
        {
            return ProxyBuilder.GetProxy<ISecurityProxy>(request);
        }

        #endregion
    }
}
