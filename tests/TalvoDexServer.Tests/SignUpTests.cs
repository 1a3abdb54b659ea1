// Tests of the TalvoDex backend stand-in for this project (not the real backend): sign-up, activation, codes and security
// questions, each on a server of its own (a Dispatcher over a fresh Store) so that it can read the outbox and shorten the
// codes' lifetime. The requests are built as the app's services build them (ApiHelper.GetNewApiRequest).
using System.Text.RegularExpressions;
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Extensions;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging.Abstractions;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Enums;
using Xunit;
using Names = Evmeria.Core.Shared.OperationNames.Security;
using Ops = TalvoDex.Core.Shared.OperationNames;

namespace TalvoDexServer.Tests;

public class SignUpTests
{
    private const string Password = "TalvoDex2026!";
    private static readonly Guid Bogota = Guid.Parse("c0000021-0000-4000-8000-000000011001");
    private static readonly Guid CC = Guid.Parse("c0000031-0000-4000-8000-000000000001");

    private sealed class Server
    {
        public Server(int codeMinutes = 10)
        {
            var settings = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
            {
                ["SecurityCodeTimeoutInMinutes"] = $"{codeMinutes}", ["OutboxFile"] = Path.Combine(Path.GetTempPath(), "talvodex-signup-tests-outbox.log")
            }).Build();
            Store = Store.Load(Path.Combine(AppContext.BaseDirectory, "Data/seed.json"), settings);
            Dispatcher = new Dispatcher(Store, NullLoggerFactory.Instance);
        }

        public Store Store { get; }
        private Dispatcher Dispatcher { get; }

        public T Call<T>(string operation, object payload, string? token = null) where T : class =>
            Dispatcher.Handle(ApiHelper.GetNewApiRequest(operation, payload, token is null ? null : new Token(token)).ToJSON(), null).FromJSON<Response<T>>().Data.Payload;

        public LoginResponse Login(string user, string password) =>
            Call<LoginResponse>(Names.Authenticate, ApiHelper.GetLoginRequest(user, password, Store.Data.SystemDefs[0].Id));

        /// <summary>The last code sent to the e-mail or mobile.</summary>
        public string CodeSentTo(string contact) => Regex.Match(Store.Outbox.Last(line => line.Contains(contact)), @"(\d{6})$").Value;
    }

    private static SignUpB2CRequestDTO NewCustomer(string email, string document) => new()
    {
        IdentificationTypeId = CC, Identification = document, FirstName = "Paula", Surname = "Vargas", MobileNumber = "315000000" + document[^1..],
        CityId = Bogota, Email = email, Password = "Paula2026x", AcceptTerms = true
    };

    [Fact]
    public void ARegisteredDocumentOrEmail_IsRefused()
    {
        var server = new Server();

        var check = server.Call<CustomerSignUpValidationResponseDTO>(Ops.CustomerManaged.CustomerSignUpValidation,
            new CustomerSignUpValidationRequestDTO { IdentificationType = new IdentificationTypeDTO { Id = CC }, Identification = "52123456" });
        var sameDocument = server.Call<SignUpB2CResponseDTO>(Ops.CustomerSignUp.SignUpB2C, NewCustomer("paula@correo.co", "52123456"));
        var sameEmail = server.Call<SignUpB2CResponseDTO>(Ops.CustomerSignUp.SignUpB2C, NewCustomer("cliente@talvodex.co", "1010101011"));

        Assert.True(check.Exists);
        Assert.Equal("cl*****@talvodex.co", check.CustomerEmail);
        Assert.Equal((false, "CUSTOMER_ALREADY_EXISTS"), (sameDocument.Successful, sameDocument.ErrorCode));
        Assert.Equal((false, "EMAIL_ALREADY_REGISTERED"), (sameEmail.Successful, sameEmail.ErrorCode));
    }

    [Fact]
    public void ASignUp_IsInactive_UntilTheCodeFromTheOutboxActivatesIt_ThenItLogsIn()
    {
        var server = new Server();
        const string email = "paula@correo.co";

        var signUp = server.Call<SignUpB2CResponseDTO>(Ops.CustomerSignUp.SignUpB2C, NewCustomer(email, "1010101012"));
        var before = server.Login(email, "Paula2026x");
        server.Call<ActivateAccountOTPResponse>(Names.GenerateActivateAccountOTP, new ActivateAccountOTPRequest { ReferenceCode = email });
        var wrong = server.Call<ActivateAccountResponse>(Names.ActivateAccount, new ActivateAccountRequest { Username = email, OTP = "000000x" });
        var activated = server.Call<ActivateAccountResponse>(Names.ActivateAccount, new ActivateAccountRequest { Username = email, OTP = server.CodeSentTo(email) });

        Assert.True(signUp.Successful, signUp.Message);
        Assert.Equal("INACTIVE_USER", before.Error);
        Assert.Equal("INVALID_OTP", wrong.Error);
        Assert.Null(activated.Error);
        Assert.True(server.Login(email, "Paula2026x").Account.IsAuthenticated);
    }

    [Fact]
    public void ATwoFactorCode_WrongOrExpired_IsRefused()
    {
        const string email = "dosfactores@talvodex.co";
        static (Server Server, Func<string, VerificationStatus> Validate) TwoFactor(int codeMinutes)
        {
            var server = new Server(codeMinutes);
            var token = server.Login(email, Password).Account.Token.Id;
            var regId = server.Call<LoginWith2FAResponseDTO>(Ops.LoginWith2FA.Process2FA, new LoginWith2FARequestDTO { Email = email }, token).RegId;
            return (server, code => server.Call<SendCodeDTO>(Ops.VerificationCode.ValidateVerificationCode, new SendCodeDTO { RegId = regId, CodeValid = code }, token).Status);
        }
        var (live, validate) = TwoFactor(10);
        var (expired, validateExpired) = TwoFactor(0);

        Assert.Equal(VerificationStatus.Failure, validate("123456x"));
        Assert.Equal(VerificationStatus.Involved, validate(live.CodeSentTo(email)));
        Assert.Equal(VerificationStatus.CodeExpired, validateExpired(expired.CodeSentTo(email)));
    }

    [Fact]
    public void AWrongSecurityAnswer_IsRefused_AndARightOneLetsTheCodeGoToAnotherEmail()
    {
        var server = new Server();
        var token = server.Login("cambio@talvodex.co", Password).Account.Token.Id;
        SendCodeResponseDTO SendCodeToOtherEmail() => server.Call<SendCodeResponseDTO>(Ops.Customer.SendCodeForLogin,
            new CustomerSendCodeRequestDTO { Parameters = new SendCodeDTO { Email = "laura@otro.co", Method = SendMethod.Email } }, token);

        var beforeAnswer = SendCodeToOtherEmail();
        var question = server.Call<UserSecurityValidationResponseDTO>(Ops.UserSecurityValidation.UserValidationCifin, new UserSecurityValidationRequestDTO { Identification = "1019000111" }, token);
        UserAnswerValidationResponseDTO Answer(string answer) => server.Call<UserAnswerValidationResponseDTO>(Ops.UserSecurityValidation.ValidationUserAnswer,
            new UserAnswerValidationRequestDTO { UserRequisitionId = question.UserRequisitionId, UserAnswer = answer }, token);
        var wrong = Answer("NO SÉ");
        var right = Answer(server.Store.Data.SecurityQuestions.Single(q => q.Question == question.SecurityQuestion).Answer.ToUpper());

        Assert.Equal("SECURITY_QUESTION_REQUIRED", beforeAnswer.ErrorCode);
        Assert.Equal((false, "WRONG_ANSWER"), (wrong.Successful, wrong.ErrorCode));
        Assert.True(right.Successful, right.UserMessage);
        Assert.True(SendCodeToOtherEmail().Successful);
        Assert.Contains("laura@otro.co", server.Store.Outbox.Last());
    }
}
