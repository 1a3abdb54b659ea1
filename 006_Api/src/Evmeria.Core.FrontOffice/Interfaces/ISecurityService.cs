/*
 * Session and account security contract. It authenticates through four login request kinds, logs
 * off, and reads, saves and refreshes the account. It also handles password recovery and update,
 * OTP generation, access links, unsubscription and activation. Every operation except
 * SaveAccountAsync comes as a blocking method plus a Task-returning twin. Through ITokenService it
 * also exposes the current token.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Exception;
using Evmeria.Core.Extensions;
using Evmeria.Core.Logger.Entity;
using Evmeria.Core.Logger.Interfaces;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared;
using System.Threading.Tasks;
using System;

namespace Evmeria.Core.FrontOffice.Interfaces;

public interface ISecurityService : ITokenService
{
    Guid SystemDefId { get; }
    event LoginExceptionHandler OnLoginException;
    event EventHandler OnLogOff;
    /// <summary>
    /// Authenticate returns nothing in either form, for any of the four request kinds, so its
    /// outcome is not in a return value.
    /// </summary>
    void Authenticate(LoginRequest request);
    Task AuthenticateAsync(LoginRequest request);
    Task AuthenticateAsync(OAuthLoginRequest request);
    void Authenticate(OAuthLoginRequest request);
    Task AuthenticateAsync(MobileLoginRequest request);
    void Authenticate(MobileLoginRequest request);
    Task AuthenticateAsync(AccessLinkLoginRequest request);
    void Authenticate(AccessLinkLoginRequest request);
    /// <summary>
    /// LogOff reports its outcome as a bool rather than a Response&lt;T&gt;.
    /// </summary>
    Task<bool> LogOffAsync();
    bool LogOff();
    Task<Account> GetAccountAsync();
    bool IsAuthenticated();
    Task<bool> IsAuthenticatedAsync();
    Account GetAccount();
    Task<bool> SaveAccountAsync(Account account);
    Response<RecoverPasswordResponse> RecoverPassword(RecoverPasswordRequest request);
    Task<Response<RecoverPasswordResponse>> RecoverPasswordAsync(RecoverPasswordRequest request);
    Task<Response<UpdatePasswordResponse>> UpdatePasswordAsync(UpdatePasswordRequest request);
    Response<UpdatePasswordResponse> UpdatePassword(UpdatePasswordRequest request);
    /// <summary>
    /// RefreshAccount comes with and without a RefreshAccountRequest, four methods in all, and each
    /// answers with a bool.
    /// </summary>
    Task<bool> RefreshAccountAsync(RefreshAccountRequest request);
    bool RefreshAccount(RefreshAccountRequest request);
    Task<bool> RefreshAccountAsync();
    bool RefreshAccount();
    Task<Response<OTPResponse>> GenerateOTPAsync(OTPRequest request);
    Response<OTPResponse> GenerateOTP(OTPRequest request);
    Task<Response<ActivateAccountOTPResponse>> GenerateActivateAccountOTPAsync(ActivateAccountOTPRequest request);
    Response<ActivateAccountOTPResponse> GenerateActivateAccountOTP(ActivateAccountOTPRequest request);
    /// <summary>
    /// Access links are generated from either an AccessLinkRequest or a OneTimeAccessLinkRequest.
    /// Each overload has a blocking form and a Task form, and both answer with AccessLinkResponse.
    /// </summary>
    Task<Response<AccessLinkResponse>> GenerateAccessLinkAsync(AccessLinkRequest request);
    Response<AccessLinkResponse> GenerateAccessLink(AccessLinkRequest request);
    Task<Response<AccessLinkResponse>> GenerateAccessLinkAsync(OneTimeAccessLinkRequest request);
    Response<AccessLinkResponse> GenerateAccessLink(OneTimeAccessLinkRequest request);
    Response<UnsubscribeAccountResponse> UnsubscribeAccount(UnsubscribeAccountRequest request);
    Task<Response<UnsubscribeAccountResponse>> UnsubscribeAccountAsync(UnsubscribeAccountRequest request);
    Task<Response<ActivateAccountResponse>> ActivateAccountAsync(ActivateAccountRequest request);
    Response<ActivateAccountResponse> ActivateAccount(ActivateAccountRequest request);
}
