// Tests of the TalvoDex backend stand-in for this project (not the real backend): the Security operations,
// called through the app's own SecurityService → SecurityProxy → RestSecurityProxy → HttpProxy.
using Evmeria.Core.Api;
using Evmeria.Core.Api.Enums;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Network;
using Evmeria.Core.Network.Enums;
using Evmeria.Core.Shared;
using Xunit;

namespace TalvoDexServer.Tests;

public class SecurityTests
{
    private const string Password = "TalvoDex2026!";

    private static async Task<TestSecurityService> LoggedInAsync(string username, string password = Password)
    {
        var security = await StandIn.NewSecurityServiceAsync();
        security.WatchLoginErrors();
        await security.AuthenticateAsync(ApiHelper.GetLoginRequest(username, password));
        return security;
    }

    [Fact]
    public async Task Login_WithTheRightPassword_GivesAnAccountWhoseTokenLaterCallsCarry()
    {
        var security = await LoggedInAsync("cliente@talvodex.co");

        Assert.Null(security.LastLoginError);
        var account = security.GetAccount();
        Assert.True(account.IsAuthenticated);
        Assert.Equal("Carolina", account.User.FisrtName);
        Assert.Equal("TalvoDex Mobile", account.SystemDef.Name);
        Assert.Equal(["Bogotá", "Medellín"], account.User.BranchOffices.Select(b => b.Name));
        Assert.True(await security.RefreshAccountAsync());
        Assert.Equal(account.Token.Id, security.GetAccount().Token.Id);
    }

    [Fact]
    public async Task Login_WithAWrongPassword_RaisesTheLoginException()
    {
        var security = await LoggedInAsync("cliente@talvodex.co", "otra-clave1");

        Assert.Equal("INVALID_PASSWORD", security.LastLoginError?.Response.Data.Payload.Error);
        Assert.False(security.IsAuthenticated());
    }

    [Fact]
    public async Task Login_OfAnInactiveUser_RaisesInactiveUserWithActivationInformation()
    {
        var security = await LoggedInAsync("inactivo@talvodex.co", "");

        var payload = security.LastLoginError?.Response.Data.Payload;
        Assert.Equal("INACTIVE_USER", payload?.Error);
        Assert.Equal("in******@talvodex.co", payload?.ActivationInformation.MaskedEmail);
        Assert.False(security.IsAuthenticated());
    }

    [Fact]
    public async Task LogOff_InvalidatesTheToken()
    {
        var security = await LoggedInAsync("cliente@talvodex.co");
        var token = security.GetToken();

        Assert.True(await security.LogOffAsync());
        Assert.False(await security.RefreshAccountAsync(new RefreshAccountRequest { Data = new DataRequest { Token = token } }));
    }

    [Fact]
    public async Task TokenOperations_WithoutAToken_AnswerInvalidToken()
    {
        var security = await StandIn.NewSecurityServiceAsync();

        var response = await security.GenerateAccessLinkAsync(new OneTimeAccessLinkRequest());

        Assert.Equal("INVALID_TOKEN", response.Data.Error);
        Assert.NotNull(response.Data.Payload);
    }

    [Fact]
    public async Task UpdatePassword_ChecksTheCurrentPassword_ThenTheNewOneLogsIn()
    {
        var security = await LoggedInAsync("cambio@talvodex.co");
        Assert.Equal(UserStatusType.PasswordChangeRequired, security.GetAccount().User.Status);

        var wrong = await security.UpdatePasswordAsync(new UpdatePasswordRequest { CurrentPassword = "x", NewPassword = "Nueva2026a", ConfirmPassword = "Nueva2026a" });
        var right = await security.UpdatePasswordAsync(new UpdatePasswordRequest { CurrentPassword = Password, NewPassword = "Nueva2026a", ConfirmPassword = "Nueva2026a" });

        Assert.Equal("INVALID_PASSWORD_CURRENT_NOT_MATCH_DATA", wrong.Data.Payload.Error);
        Assert.False(right.Data.Payload.HasErrors);
        Assert.True((await LoggedInAsync("cambio@talvodex.co", "Nueva2026a")).IsAuthenticated());
    }

    [Fact]
    public async Task ActivateAccount_WithTheGeneratedCode_LetsTheUserLogIn()
    {
        var security = await StandIn.NewSecurityServiceAsync();

        var otp = await security.GenerateActivateAccountOTPAsync(new ActivateAccountOTPRequest { ReferenceCode = "nuevo@talvodex.co" });
        var badCode = await security.ActivateAccountAsync(new ActivateAccountRequest { Username = "nuevo@talvodex.co", OTP = "x" });
        var activated = await security.ActivateAccountAsync(new ActivateAccountRequest { Username = "nuevo@talvodex.co", OTP = otp.Data.Payload.Code });

        Assert.Equal("INVALID_OTP", badCode.Data.Payload.Error);
        Assert.Equal(UserStatusType.Active, activated.Data.Payload.User.Status);
        Assert.True((await LoggedInAsync("nuevo@talvodex.co")).IsAuthenticated());
    }

    [Fact]
    public async Task OneTimeAccessLink_LogsInOnce()
    {
        var owner = await LoggedInAsync("cliente@talvodex.co");
        var link = await owner.GenerateAccessLinkAsync(new OneTimeAccessLinkRequest());
        var code = link.Data.Payload.Link.Split("code=")[1];

        var first = await StandIn.NewSecurityServiceAsync();
        await first.AuthenticateAsync(new AccessLinkLoginRequest { Password = code });
        var second = await StandIn.NewSecurityServiceAsync();
        second.WatchLoginErrors();
        await second.AuthenticateAsync(new AccessLinkLoginRequest { Password = code });

        Assert.True(first.IsAuthenticated());
        Assert.Equal("INVALID_ACCESS_LINK", second.LastLoginError?.Response.Data.Payload.Error);
    }

    [Fact]
    public async Task UnknownOperation_AnswersOperationNotFound()
    {
        await StandIn.EnsureStartedAsync();
        var request = ApiHelper.GetNewApiRequest("Nothing.Here", new Container());

        var response = await new HttpProxy().PostAsync<Response<Container>>(ApiHelper.GetApiUrl(), 10000, false, request, null, ContentType.Json);

        Assert.Equal("OPERATION_NOT_FOUND", response.Data.Error);
    }
}
