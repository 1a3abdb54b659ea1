using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.Proxy.Interfaces;
using System.Security.Cryptography;

namespace Evmeria.Core.Proxy.Services.Stub
{
    public class StubSecurityProxy : ISecurityProxy
    {
        #region ISecurityProxy members
        
        public Response<ActivateAccountResponse> ActivateAccount(ActivateAccountRequest request)
        {
            return new Response<ActivateAccountResponse>();
        }

        public async Task<Response<ActivateAccountResponse>> ActivateAccountAsync(ActivateAccountRequest request)
        {
            return await Task.Run(() =>
            {
                return ActivateAccount(request);
            });
        }

        /// <summary>
        /// HTTP POST.
        /// </summary>
        /// <param name="loginRequest">Login payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public virtual Response<LoginResponse> Authenticate(LoginRequest loginRequest)
        {
            Thread.Sleep(1000);
            
            var response = new Response<LoginResponse>
            {
                Data = new DataResponse<LoginResponse>
                {
                    SerializedData = new LoginResponse()
                    {
                        Account = new Account(loginRequest.SystemDefId, new Token(Guid.NewGuid().ToString()), new User()
                        {
                            Username = loginRequest.Username
                        })                                                
                    }.ToJSON()
                }
            };
            return response;

        }

        /// <summary>
        /// HTTP POST.
        /// </summary>
        /// <param name="loginRequest">Login payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public virtual async Task<Response<LoginResponse>> AuthenticateAsync(LoginRequest loginRequest)
        {
            return await Task.Run(() =>
            {
                return Authenticate(loginRequest);
            });
        }

        /// <summary>
        /// HTTP POST: GenerateAccessLink.
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public Response<AccessLinkResponse> GenerateAccessLink(AccessLinkRequest request)
        {
            var response = new Response<AccessLinkResponse>
            {
                Data = new DataResponse<AccessLinkResponse>()
                {
                    SerializedData = new AccessLinkResponse() { Link = "https://portal.example" }.Serialize()
                }
            };
            return response;
        }

        public Response<AccessLinkResponse> GenerateAccessLink(OneTimeAccessLinkRequest request)
        {
            return GenerateAccessLink(request as AccessLinkRequest);
        }

        /// <summary>
        /// HTTP POST: GenerateAccessLinkAsync.
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public async Task<Response<AccessLinkResponse>> GenerateAccessLinkAsync(AccessLinkRequest request)
        {
            return await Task.Run(() =>
            {
                return GenerateAccessLink(request);
            });
        }

        public async Task<Response<AccessLinkResponse>> GenerateAccessLinkAsync(OneTimeAccessLinkRequest request)
        {
            return await Task.Run(() =>
            {
                return GenerateAccessLink(request);
            });
        }

        /// <summary>
        /// HTTP POST: GenerateActivateAccountOTP.
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public Response<ActivateAccountOTPResponse> GenerateActivateAccountOTP(ActivateAccountOTPRequest request)
        {
            return new Response<ActivateAccountOTPResponse>
            {
                Data = new DataResponse<ActivateAccountOTPResponse>
                {
                    SerializedData = new ActivateAccountOTPResponse
                    {
                        Code = "990011"
                    }.Serialize()
                }
            };
        }

        /// <summary>
        /// HTTP POST: GenerateActivateAccountOTPAsync.
        /// </summary>
        /// <param name="request">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public async Task<Response<ActivateAccountOTPResponse>> GenerateActivateAccountOTPAsync(ActivateAccountOTPRequest request)
        {
            return await Task.Run(() =>
            {
                return GenerateActivateAccountOTP(request);
            });
        }

        /// <summary>
        /// HTTP POST: GenerateOTP.
        /// </summary>
        /// <param name="securityCodeRequest">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public Response<OTPResponse> GenerateOTP(OTPRequest securityCodeRequest)
        {
            var response = new Response<OTPResponse>
            {
                Data = new DataResponse<OTPResponse>()
                {
                    SerializedData = new OTPResponse
                    {
                        Code = RandomNumberGenerator.GetInt32(1000, 9999).ToString(),
                        Type = securityCodeRequest.Type
                    }.Serialize()
                }
            };
            return response;
        }

        /// <summary>
        /// HTTP POST: GenerateOTPAsync.
        /// </summary>
        /// <param name="securityCodeRequest">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public async Task<Response<OTPResponse>> GenerateOTPAsync(OTPRequest securityCodeRequest)
        {
            return await Task.Run(() =>
            {
                return GenerateOTP(securityCodeRequest);
            });
        }

        /// <summary>
        /// HTTP POST: Log off.
        /// </summary>
        /// <param name="logOffRequest">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>
        public virtual Response<LogOffResponse> LogOff(LogOffRequest logOffRequest)
        {
            Thread.Sleep(1000);
            var response = new Response<LogOffResponse>();

            return response;
        }

        /// <summary>
        /// HTTP POST: LogOffAsync.
        /// </summary>
        /// <param name="logOffRequest">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>        
        public virtual async Task<Response<LogOffResponse>> LogOffAsync(LogOffRequest logOffRequest)
        {
            return await Task.Run(() =>
            {
                return LogOff(logOffRequest);
            });
        }

        /// <summary>
        /// POST: RefreshAccount.
        /// </summary>
        /// <param name="refreshAccountRequest">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>        
        public Response<RefreshAccountResponse> RefreshAccount(RefreshAccountRequest refreshAccountRequest)
        {
            return new Response<RefreshAccountResponse>();
        }

        /// <summary>
        /// POST: RefreshAccountAsync.
        /// </summary>
        /// <param name="refreshAccountRequest">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>        
        public async Task<Response<RefreshAccountResponse>> RefreshAccountAsync(RefreshAccountRequest refreshAccountRequest)
        {
            return await Task.Run(() =>
            {
                return RefreshAccount(refreshAccountRequest);
            });
        }

        /// <summary>
        /// POST: TryRecoverPassword.
        /// </summary>
        /// <param name="recoverPasswordRequest">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>        
        public Response<RecoverPasswordResponse> TryRecoverPassword(RecoverPasswordRequest recoverPasswordRequest)
        {
            return new Response<RecoverPasswordResponse>();
        }

        /// <summary>
        /// POST: TryRecoverPasswordAsync.
        /// </summary>
        /// <param name="recoverPasswordRequest">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>        
        public async Task<Response<RecoverPasswordResponse>> TryRecoverPasswordAsync(RecoverPasswordRequest recoverPasswordRequest)
        {
            return await Task.Run(() =>
            {
                return TryRecoverPassword(recoverPasswordRequest);
            });
        }

        /// <summary>
        /// POST: UnsuscribeAccount.
        /// </summary>
        /// <param name="unsubscribeAccountRequest">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>        
        public Response<UnsubscribeAccountResponse> UnsubscribeAccount(UnsubscribeAccountRequest unsubscribeAccountRequest)
        {
            return new Response<UnsubscribeAccountResponse>();
        }

        /// <summary>
        /// POST: UnsubscribeAccountAsync.
        /// </summary>
        /// <param name="unsubscribeAccountRequest">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>        
        public async Task<Response<UnsubscribeAccountResponse>> UnsubscribeAccountAsync(UnsubscribeAccountRequest unsubscribeAccountRequest)
        {
            return await Task.Run(() =>
            {
                return UnsubscribeAccount(unsubscribeAccountRequest);
            });

        }

        /// <summary>
        /// POST: UpdatePassword.
        /// </summary>
        /// <param name="updatePasswordRequest">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>        
        public Response<UpdatePasswordResponse> UpdatePassword(UpdatePasswordRequest updatePasswordRequest)
        {
            return new Response<UpdatePasswordResponse>();
        }

        /// <summary>
        /// POST: UpdatePasswordAsync.
        /// </summary>
        /// <param name="updatePasswordRequest">Request payload to be processed.</param>        
        /// <returns>Generic Request Response.</returns>        
        public async Task<Response<UpdatePasswordResponse>> UpdatePasswordAsync(UpdatePasswordRequest updatePasswordRequest)
        {
            return await Task.Run(() =>
            {
                return UpdatePassword(updatePasswordRequest);
            });
        }

        #endregion

    }

}
