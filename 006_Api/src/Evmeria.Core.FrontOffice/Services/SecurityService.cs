/*
 * Base class for client-side login, logoff and account operations. Each operation stamps the
 * request with the platform's SystemDefId and forwards it to the security proxy. For login, logoff
 * and refresh, the response is then turned into local account state. Where the account is stored
 * is left to subclasses through GetAccount, SaveAccount and DeleteAccount, and the token sent with
 * password, access-link, logoff and refresh requests is read from that stored account. Login
 * failures are not thrown; the stored account is deleted and OnLoginException is raised instead.
 */
using System;
using System.Threading.Tasks;
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Exception;
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Logger.Entity;
using Evmeria.Core.Logger.Interfaces;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared;

namespace Evmeria.Core.FrontOffice.Services;

public abstract class SecurityService : ISecurityService, ITokenService
{
    /// <summary>
    /// Read from the platform service on every access rather than cached, so each request gets the
    /// value current at call time.
    /// </summary>
    public virtual Guid SystemDefId => _platformService.SystemDefId;

    protected readonly ISecurityProxy _securityProxy;
    protected readonly ILoggerService _loggerService;
    protected readonly IPlatformService _platformService;

    protected SecurityService(ISecurityProxy securityProxy, ILoggerService loggerService,
        IPlatformService platformService)
    {
        _securityProxy   = securityProxy;
        _loggerService   = loggerService;
        _platformService = platformService;
    }

    public event LoginExceptionHandler OnLoginException;
    public event EventHandler OnLogOff;

    /// <summary>
    /// The outcome is reported only through side effects: a stored account on success, or
    /// OnLoginException on failure. Callers must subscribe to the event to learn that a login was
    /// rejected.
    /// </summary>
    public virtual void Authenticate(LoginRequest request)
    {
        request.SystemDefId = SystemDefId;
        var response = _securityProxy.Authenticate(request);
        Authenticate(response);
    }

    public virtual async Task AuthenticateAsync(LoginRequest request)
    {
        request.SystemDefId = SystemDefId;

        var response = await _securityProxy.AuthenticateAsync(request);

        Authenticate(response);
    }

    public virtual async Task AuthenticateAsync(OAuthLoginRequest request)
    {
        // Evidence is checked locally before any proxy call. On failure a synthetic response
        // carrying the error "EVIDENCEERROR" and the validation errors goes down the same path as
        // a server rejection, so the stored account is deleted and listeners get the same event
        // shape.
        var (isValid, errors) = request.Evidence.Validate();

        if (isValid.Equals(false))
        {
            var error = new Response<LoginResponse>
            {
                Data = new DataResponse<LoginResponse>
                {
                    Error            = "EVIDENCEERROR",
                    ErrorDescription = errors
                }
            };

            Authenticate(error);
            return;
        }

        request.SystemDefId = SystemDefId;

        var response = await _securityProxy.AuthenticateAsync(request);

        Authenticate(response);
    }

    /// <summary>
    /// Runs the async version on the thread pool and blocks on it. The awaits inside therefore do
    /// not need the caller's synchronization context, which a blocked UI or request thread could
    /// not service.
    /// </summary>
    public void Authenticate(OAuthLoginRequest request) =>
        Task.Run(() => AuthenticateAsync(request)).GetAwaiter().GetResult();

    public async Task AuthenticateAsync(MobileLoginRequest request)
    {
        request.SystemDefId = SystemDefId;

        var response = await _securityProxy.AuthenticateAsync(request);

        Authenticate(response);
    }

    public void Authenticate(MobileLoginRequest request)
    {
        request.SystemDefId = SystemDefId;

        var response = _securityProxy.Authenticate(request);

        Authenticate(response);
    }

    public async Task AuthenticateAsync(AccessLinkLoginRequest request)
    {
        request.SystemDefId = SystemDefId;

        var response = await _securityProxy.AuthenticateAsync(request);

        Authenticate(response);
    }

    public void Authenticate(AccessLinkLoginRequest request)
    {
        request.SystemDefId = SystemDefId;

        var response = _securityProxy.Authenticate(request);

        Authenticate(response);
    }

    /// <summary>
    /// Returns false when the server reports an error. Otherwise the result depends on the OnLogOff
    /// handlers and DeleteAccount, as handled in ProcessLogOffResponse.
    /// </summary>
    public async Task<bool> LogOffAsync()
    {
        var logOffRequest = GetLogOffRequest();

        var response = await _securityProxy.LogOffAsync(logOffRequest);

        return ProcessLogOffResponse(response);
    }

    public bool LogOff()
    {
        var logOffRequest = GetLogOffRequest();

        var response = _securityProxy.LogOff(logOffRequest);

        return ProcessLogOffResponse(response);
    }

    /// <summary>
    /// These async members wrap the synchronous account accessors in Task.Run, so subclasses only
    /// have to implement the synchronous forms.
    /// </summary>
    public virtual async Task<Account> GetAccountAsync() => await Task.Run(() => GetAccount());

    /// <summary>
    /// Null when no account is stored; callers that attach this token may therefore send a null
    /// token.
    /// </summary>
    public Token GetToken() => GetAccount()?.Token;

    public virtual async Task<Token> GetTokenAsync() => await Task.Run(() => GetToken());

    public bool IsAuthenticated()
    {
        var account = GetAccount();

        // Having no stored account counts as not authenticated rather than as an error.
        return account is null ? false : account.IsAuthenticated;
    }

    public virtual async Task<bool> IsAuthenticatedAsync() => await Task.Run(IsAuthenticated);

    public abstract Account GetAccount();

    public virtual async Task<bool> SaveAccountAsync(Account account) =>
        await Task.Run(() => SaveAccount(account));

    protected abstract bool SaveAccount(Account account);

    public Response<RecoverPasswordResponse> RecoverPassword(RecoverPasswordRequest request)
    {
        request.SystemDefId = SystemDefId;
        return _securityProxy.TryRecoverPassword(request);
    }

    public async Task<Response<RecoverPasswordResponse>> RecoverPasswordAsync(RecoverPasswordRequest request)
    {
        request.SystemDefId = SystemDefId;
        return await _securityProxy.TryRecoverPasswordAsync(request);
    }

    /// <summary>
    /// The stored token always replaces any token the caller put on the request, unlike
    /// RefreshAccount, which keeps a caller token that has an Id.
    /// </summary>
    public async Task<Response<UpdatePasswordResponse>> UpdatePasswordAsync(UpdatePasswordRequest request)
    {
        request.SystemDefId = SystemDefId;
        request.Data.Token  = GetToken();
        return await _securityProxy.UpdatePasswordAsync(request);
    }

    public Response<UpdatePasswordResponse> UpdatePassword(UpdatePasswordRequest request)
    {
        request.SystemDefId = SystemDefId;
        request.Data.Token  = GetToken();
        return _securityProxy.UpdatePassword(request);
    }

    public async Task<bool> RefreshAccountAsync(RefreshAccountRequest request)
    {
        // A caller-supplied token is kept only if it is non-null and has a non-empty Id. For
        // example, a token whose Id is "" is replaced by the stored account's token.
        if (request.Data.Token is null || request.Data.Token.Id.IsNullOrEmpty())
        {
            request.Data.Token = GetToken();
        }

        request.SystemDefId = SystemDefId;
        var response = await this._securityProxy.RefreshAccountAsync(request);

        return RefreshAccount(response);
    }

    public bool RefreshAccount(RefreshAccountRequest request)
    {
        if (request.Data.Token is null || request.Data.Token.Id.IsNullOrEmpty())
        {
            request.Data.Token = GetToken();
        }

        request.SystemDefId = SystemDefId;

        var response = _securityProxy.RefreshAccount(request);

        return RefreshAccount(response);
    }

    public async Task<bool> RefreshAccountAsync() => await Task.Run(RefreshAccount);

    /// <summary>
    /// Refreshes the currently stored account using its own token; with no account stored, the
    /// request carries a null token.
    /// </summary>
    public bool RefreshAccount()
    {
        var request = new RefreshAccountRequest
        {
            Data = new DataRequest
            {
                Token = GetToken()
            },

            SystemDefId = SystemDefId
        };

        var response = _securityProxy.RefreshAccount(request);

        return RefreshAccount(response);
    }

    public async Task<Response<OTPResponse>> GenerateOTPAsync(OTPRequest request)
    {
        request.SystemDefId = SystemDefId;
        return await this._securityProxy.GenerateOTPAsync(request);
    }

    public Response<OTPResponse> GenerateOTP(OTPRequest request)
    {
        request.SystemDefId = SystemDefId;
        return this._securityProxy.GenerateOTP(request);
    }

    public async Task<Response<ActivateAccountOTPResponse>> GenerateActivateAccountOTPAsync(ActivateAccountOTPRequest request)
    {
        request.SystemDefId = SystemDefId;
        return await this._securityProxy.GenerateActivateAccountOTPAsync(request);
    }

    public Response<ActivateAccountOTPResponse> GenerateActivateAccountOTP(ActivateAccountOTPRequest request)
    {
        request.SystemDefId = SystemDefId;
        return this._securityProxy.GenerateActivateAccountOTP(request);
    }

    public async Task<Response<AccessLinkResponse>> GenerateAccessLinkAsync(AccessLinkRequest request)
    {
        request.SystemDefId = SystemDefId;
        // The caller's token is always overwritten with the stored one, read here through the
        // thread-pool wrapper.
        request.Data.Token  = await GetTokenAsync();

        return await _securityProxy.GenerateAccessLinkAsync(request);
    }

    public Response<AccessLinkResponse> GenerateAccessLink(AccessLinkRequest request)
    {
        request.SystemDefId = SystemDefId;
        request.Data.Token  = GetToken();

        return _securityProxy.GenerateAccessLink(request);
    }

    public async Task<Response<AccessLinkResponse>> GenerateAccessLinkAsync(
        OneTimeAccessLinkRequest request)
    {
        request.SystemDefId = SystemDefId;
        request.Data.Token  = await GetTokenAsync();

        return await _securityProxy.GenerateAccessLinkAsync(request);
    }

    public Response<AccessLinkResponse> GenerateAccessLink(OneTimeAccessLinkRequest request)
    {
        request.SystemDefId = SystemDefId;
        request.Data.Token  = GetToken();

        return _securityProxy.GenerateAccessLink(request);
    }

    /// <summary>
    /// The stored account is deleted after the proxy call whatever the response says. The response
    /// is returned unchanged, so the caller must inspect it for errors.
    /// </summary>
    public Response<UnsubscribeAccountResponse> UnsubscribeAccount(UnsubscribeAccountRequest request)
    {
        request.SystemDefId = SystemDefId;
        SetupUnsubscribeAccountRequest(request);

        var response = _securityProxy.UnsubscribeAccount(request);

        DeleteAccount();

        return response;
    }

    public async Task<Response<UnsubscribeAccountResponse>> UnsubscribeAccountAsync(UnsubscribeAccountRequest request)
    {
        request.SystemDefId = SystemDefId;
        SetupUnsubscribeAccountRequest(request);
        var response = await _securityProxy.UnsubscribeAccountAsync(request);

        DeleteAccount();

        return response;
    }

    public async Task<Response<ActivateAccountResponse>> ActivateAccountAsync(ActivateAccountRequest request)
    {
        request.SystemDefId = SystemDefId;
        return await _securityProxy.ActivateAccountAsync(request);
    }

    public Response<ActivateAccountResponse> ActivateAccount(ActivateAccountRequest request)
    {
        request.SystemDefId = SystemDefId;
        return _securityProxy.ActivateAccount(request);
    }

    #region Private Methods

    /// <summary>
    /// ApiHelper builds the request from the current token, which is null if no account is stored.
    /// </summary>
    private LogOffRequest GetLogOffRequest()
    {
        var logOffRequest = ApiHelper.GetLogOffRequest(this.GetToken());
        logOffRequest.SystemDefId = SystemDefId;

        return logOffRequest;
    }

    private bool ProcessLogOffResponse(
        Response<LogOffResponse> response)
    {
        // An error at either the envelope or the payload level counts as failure. In that case the
        // account is kept and OnLogOff is not raised.
        if (response.Data.HasErrors || response.Data.Payload.HasErrors)
        {
            return false;
        }

        try
        {
            // OnLogOff fires before deletion, so handlers can still read the account through
            // GetAccount. If a handler throws, the account is not deleted and false is returned.
            this.OnLogOff?.Invoke(this, EventArgs.Empty);

            return this.DeleteAccount();
        }
        catch (System.Exception ex)
        {
            _loggerService.Error(ex, new LogExtendedProperties
            {
                LoggerName = "SecurityService"
            });

            return false;
        }
    }

    private void Authenticate(Response<LoginResponse> response)
    {
        // Envelope-level fields take precedence, with payload fields as the fallback. For example,
        // if Data.Error is empty and Payload.Error is "X", error becomes "X".
        var error            = response.Data.Error.IsNotNullOrEmpty() ? response.Data.Error : response.Data.Payload.Error;
        var errorDescription = response.Data.ErrorDescription.IsNotNullOrEmpty() ? response.Data.ErrorDescription : response.Data.Payload.ErrorDescription;

        // Any one of the three signals means failure. Deleting first ensures a rejected login
        // never leaves an earlier session in place; the event then carries a LogInException and
        // the raw response.
        if (response.Data.HasErrors || error.IsNotNullOrEmpty() || errorDescription.IsNotNullOrEmpty())
        {
            DeleteAccount();
            OnLoginException?.Invoke(new LoginExceptionEventArgs(new LogInException(error, errorDescription), response));
        }
        else
        {
            // The bool returned by SaveAccount is ignored here, so a failed save is not reported
            // to the caller.
            SaveAccount(response.Data.Payload.Account);
        }
    }

    private bool RefreshAccount(Response<RefreshAccountResponse> response)
    {
        // Envelope errors are checked before payload errors and each is logged with its error and
        // description on separate lines. In both cases the existing account is left untouched.
        if (response.Data.HasErrors)
        {
            _loggerService.Error($"{response.Data.Error}\r\n{response.Data.ErrorDescription}", null, new LogExtendedProperties
            {
                LoggerName = "SecurityService"
            });

            return false;
        }

        if (response.Data.Payload.HasErrors)
        {
            _loggerService.Error($"{response.Data.Payload.Error}\r\n{response.Data.Payload.ErrorDescription}", null, new LogExtendedProperties
            {
                LoggerName = "SecurityService"
            });

            return false;
        }

        // The old account is removed before the refreshed one is saved, so the method's result
        // reflects only whether the new account was stored.
        DeleteAccount();

        return SaveAccount(response.Data.Payload.Account);
    }

    /// <summary>
    /// Must report whether deletion succeeded; that value becomes LogOff's return. It is also
    /// called after failed logins, refreshes and unsubscribes, possibly when no account exists.
    /// </summary>
    protected abstract bool DeleteAccount();

    /// <summary>
    /// Applies the same token rule as RefreshAccount: the stored token is used unless the caller
    /// supplied one with a non-empty Id.
    /// </summary>
    private void SetupUnsubscribeAccountRequest(UnsubscribeAccountRequest request)
    {
        if (request.Data.Token is null || request.Data.Token.Id.IsNullOrEmpty())
        {
            request.Data.Token = GetToken();
        }
    }

    #endregion
}
