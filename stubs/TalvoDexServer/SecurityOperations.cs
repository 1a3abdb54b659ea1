// TalvoDex backend stand-in for this project (not the real TalvoDex backend): the Security.* operations.
// Each inner security request arrives as Data.Operation.Payload; the answer's payload is the matching *Response.
// Business errors go in the payload's Error/ErrorDescription (the app reads Response.Data.Payload.Error);
// a missing or dead token also sets Data.Error = "INVALID_TOKEN".
using Evmeria.Core.Api;
using Evmeria.Core.Api.Enums;
using Evmeria.Core.Shared;
using Evmeria.Core.Shared.Enums;
using Newtonsoft.Json.Linq;
using Names = Evmeria.Core.Shared.OperationNames.Security;

namespace TalvoDexServer;

public static class SecurityOperations
{
    public const string InvalidToken = "INVALID_TOKEN";

    public static void Register(IDictionary<string, Func<Call, Reply>> handlers, ILogger log)
    {
        handlers[Names.Authenticate] = call => Login(call, LoginKind.Password);
        handlers[Names.MobileAuthenticate] = call => Login(call, LoginKind.MobileCode);
        handlers[Names.OAuthAuthenticate] = call => Login(call, LoginKind.OAuth);
        handlers[Names.AccessLinkAuthenticate] = call => Login(call, LoginKind.AccessLink);
        handlers[Names.LogOff] = LogOff;
        handlers[Names.RefreshAccount] = RefreshAccount;
        handlers[Names.UpdatePassword] = UpdatePassword;
        handlers[Names.RecoverPassword] = call => RecoverPassword(call, log);
        handlers[Names.GenerateOTP] = call => GenerateOtp(call, log);
        handlers[Names.GenerateActivateAccountOTP] = call => GenerateActivateAccountOtp(call, log);
        handlers[Names.ActivateAccount] = ActivateAccount;
        handlers[Names.GenerateAccessLink] = call => GenerateAccessLink(call, AccessLinkType.Default);
        handlers[Names.GenerateOneTimeAccessLink] = call => GenerateAccessLink(call, AccessLinkType.OneTimeUse);
        handlers[Names.UnsubscribeAccount] = UnsubscribeAccount;
    }

    private enum LoginKind { Password, MobileCode, OAuth, AccessLink }

    private static T Fail<T>(string error, string description) where T : DataResponseBase, new() =>
        new() { Error = error, ErrorDescription = description };

    /// <summary>Runs <paramref name="work"/> with the caller's session, or answers INVALID_TOKEN.</summary>
    private static Reply WithSession<T>(Call call, Func<Session, UserRecord, T> work) where T : DataResponseBase, new()
    {
        var session = call.Store.FindSession(call.TokenId);
        var user = session is null ? null : call.Store.UserById(session.UserId);
        if (session is null || user is null)
        {
            const string text = "La sesión no es válida o expiró; inicia sesión de nuevo.";
            return new Reply(Fail<T>(InvalidToken, text), InvalidToken, text);
        }
        return new Reply(work(session, user));
    }

    // ---- Login ----------------------------------------------------------------------------------

    private static Reply Login(Call call, LoginKind kind)
    {
        var store = call.Store;
        var request = call.Read<LoginRequest>();
        UserRecord? user;
        IssuedLink? link = null;

        switch (kind)
        {
            case LoginKind.OAuth:
                user = FindOAuthUser(call);
                if (user is null)
                    return new Reply(Fail<LoginResponse>("OAUTH_USER_NOT_FOUND", "No hay una cuenta asociada a ese inicio de sesión externo."));
                break;
            case LoginKind.AccessLink:
                var code = request.Password?.Trim() ?? "";
                if (!store.Links.TryGetValue(code, out link) || link.ExpiresAt < DateTime.UtcNow)
                    return new Reply(Fail<LoginResponse>("INVALID_ACCESS_LINK", "El enlace de acceso no es válido o expiró."));
                user = store.UserById(link.UserId);
                if (!string.IsNullOrWhiteSpace(request.Username) && store.FindUser(request.Username) != user)
                    return new Reply(Fail<LoginResponse>("INVALID_ACCESS_LINK", "El enlace de acceso no corresponde a este usuario."));
                break;
            default:
                user = store.FindUser(request.Username);
                break;
        }

        if (user is null)
            return new Reply(Fail<LoginResponse>("USER_NOT_EXIST", "El usuario no existe."));
        if (user.Status == (int)UserStatusType.Unsubscribe)
            return new Reply(Fail<LoginResponse>("UNSUBSCRIBED_USER", "La cuenta fue dada de baja."));
        if (user.Status == (int)UserStatusType.Inactive)
        {
            // Reported before the secret is checked: the app's ActivateAccountViewModel probes with an empty password.
            var inactive = Fail<LoginResponse>("INACTIVE_USER", "Tu cuenta aún no está activa.");
            inactive.ActivationInformation = new ActivationInformation
            {
                Email = user.Email, PhoneNumber = user.PhoneNumber,
                MaskedEmail = MaskedEmail(user), MaskedPhoneNumber = MaskedPhone(user)
            };
            return new Reply(inactive);
        }

        switch (kind)
        {
            case LoginKind.Password when !Passwords.Verify(request.Password, user.PasswordHash):
                return new Reply(Fail<LoginResponse>("INVALID_PASSWORD", "La contraseña no es correcta."));
            case LoginKind.MobileCode when !store.UseCode(user, OTPType.Default, request.Password):
                return new Reply(Fail<LoginResponse>("INVALID_OTP", "El código no es válido o expiró."));
            case LoginKind.AccessLink when link!.Type == AccessLinkType.OneTimeUse:
                store.Links.Remove(request.Password!.Trim());
                break;
        }

        if (store.Data.SystemDefs.All(s => s.Id != request.SystemDefId))
            return new Reply(Fail<LoginResponse>("INVALID_SYSTEM", $"El sistema {request.SystemDefId} no existe en el servidor."));

        var session = store.OpenSession(user, request.SystemDefId);
        return new Reply(new LoginResponse { Account = ToAccount(store, session, user) });
    }

    /// <summary>OAuth: the user whose external login (provider, key) matches a value of the evidence, or whose e-mail is in it.</summary>
    private static UserRecord? FindOAuthUser(Call call)
    {
        var json = string.IsNullOrWhiteSpace(call.PayloadJson) ? new JObject() : JObject.Parse(call.PayloadJson);
        var provider = json.Value<int?>("ProviderType") ?? 0;
        var evidence = (json["Evidence"] as JObject)?.Properties()
            .Where(p => p.Name != "$id" && p.Value.Type == JTokenType.String)
            .Select(p => p.Value.ToString()).ToList() ?? new List<string>();
        return call.Store.Data.Users.FirstOrDefault(u => u.ExternalLogins.Any(e => e.Provider == provider && evidence.Contains(e.Key)))
               ?? evidence.Select(call.Store.FindUser).FirstOrDefault(u => u is not null && u.Email.Length > 0);
    }

    // ---- Session operations ---------------------------------------------------------------------

    private static Reply LogOff(Call call) => WithSession(call, (session, user) =>
    {
        call.Store.Sessions.Remove(session.Token);
        return new LogOffResponse { Datamap = new Container { ["UserId"] = user.Id, ["LoggedOffAt"] = DateTime.UtcNow } };
    });

    private static Reply RefreshAccount(Call call) => WithSession(call, (session, user) =>
    {
        var requested = call.Read<RefreshAccountRequest>().SystemDefId;
        if (requested != Guid.Empty && requested != session.SystemDefId)
        {
            if (call.Store.Data.SystemDefs.All(s => s.Id != requested))
                return Fail<RefreshAccountResponse>("INVALID_SYSTEM", $"El sistema {requested} no existe en el servidor.");
            session = session with { SystemDefId = requested };
            call.Store.Sessions[session.Token] = session;
        }
        return new RefreshAccountResponse { Account = ToAccount(call.Store, session, user) };
    });

    private static Reply UpdatePassword(Call call) => WithSession(call, (session, user) =>
    {
        var request = call.Read<UpdatePasswordRequest>();
        if (!Passwords.Verify(request.CurrentPassword, user.PasswordHash))
            return Fail<UpdatePasswordResponse>("INVALID_PASSWORD_CURRENT_NOT_MATCH_DATA", "La contraseña actual no es correcta.");
        var problem = request.NewPassword != request.ConfirmPassword
            ? "La nueva contraseña y su confirmación no coinciden."
            : request.NewPassword == request.CurrentPassword ? "La nueva contraseña debe ser distinta de la actual." : Passwords.Weakness(request.NewPassword);
        if (problem is not null)
        {
            var failed = Fail<UpdatePasswordResponse>("CUSTOM_PASSWORD_VALIDATION", problem);
            failed.Message = problem;
            return failed;
        }
        user.PasswordHash = Passwords.Hash(request.NewPassword);
        if (user.Status == (int)UserStatusType.PasswordChangeRequired) user.Status = (int)UserStatusType.Active;
        return new UpdatePasswordResponse { Message = "Tu contraseña fue actualizada." };
    });

    private static Reply GenerateAccessLink(Call call, AccessLinkType type) => WithSession(call, (session, user) =>
    {
        var (code, link) = call.Store.IssueLink(user, type);
        return new AccessLinkResponse
        {
            Link = string.Format(call.Store.LinkFormat, code),
            Type = type,
            Datamap = new Container { ["Code"] = code, ["ExpiresAt"] = link.ExpiresAt }
        };
    });

    private static Reply UnsubscribeAccount(Call call) => WithSession(call, (session, user) =>
    {
        user.Status = (int)UserStatusType.Unsubscribe;
        user.Comments = call.Read<UnsubscribeAccountRequest>().Comments;
        call.Store.CloseSessionsOf(user.Id);
        return new UnsubscribeAccountResponse { User = ToUser(call.Store, user) };
    });

    // ---- Operations without a session ------------------------------------------------------------

    private static Reply RecoverPassword(Call call, ILogger log)
    {
        var request = call.Read<RecoverPasswordRequest>();
        var user = call.Store.FindUser(request.Username);
        if (user is null || user.Status == (int)UserStatusType.Unsubscribe)
            return new Reply(Fail<RecoverPasswordResponse>("USER_NOT_EXIST", "El usuario no existe."));

        var text = SendTemporaryPassword(call.Store, user, request.SubjectEmail ?? "Recupera tu contraseña");
        log.LogInformation("RecoverPassword mail to {Email}: {Text}", user.Email, text);
        return new Reply(new RecoverPasswordResponse());
    }

    /// <summary>Sets and sends a temporary password (an active user must then change it) and closes the user's sessions; returns the text sent.</summary>
    internal static string SendTemporaryPassword(Store store, UserRecord user, string subject)
    {
        var temporary = "Tmp" + Store.NewSecret(4) + "9";
        user.PasswordHash = Passwords.Hash(temporary);
        if (user.Status == (int)UserStatusType.Active) user.Status = (int)UserStatusType.PasswordChangeRequired;
        store.CloseSessionsOf(user.Id);
        var text = $"{subject}: contraseña temporal {temporary}";
        store.Send(user, text);
        return text;
    }

    private static Reply GenerateOtp(Call call, ILogger log)
    {
        var request = call.Read<OTPRequest>();
        var user = call.Store.FindUser(request.ReferenceCode);
        if (user is null)
            return new Reply(Fail<OTPResponse>("USER_NOT_EXIST", "El usuario no existe."));
        var code = call.Store.IssueCode(user, request.Type);
        log.LogInformation("OTP {Type} for {User}: {Code}", request.Type, user.Username, code.Code);
        return new Reply(new OTPResponse { Code = code.Code, Type = request.Type, Datamap = Echo(request.Datamap, code) });
    }

    private static Reply GenerateActivateAccountOtp(Call call, ILogger log)
    {
        var request = call.Read<ActivateAccountOTPRequest>();
        var user = call.Store.FindUser(request.ReferenceCode);
        if (user is null)
            return new Reply(Fail<ActivateAccountOTPResponse>("USER_NOT_EXIST", "El usuario no existe."));
        if (user.Status != (int)UserStatusType.Inactive)
            return new Reply(Fail<ActivateAccountOTPResponse>("USER_ALREADY_ACTIVE", "La cuenta ya está activa."));
        var code = call.Store.IssueCode(user, OTPType.ActivateAccount);
        log.LogInformation("Activation code for {User}: {Code}", user.Username, code.Code);
        return new Reply(new ActivateAccountOTPResponse { Code = code.Code, Datamap = Echo(request.Datamap, code) });
    }

    private static Reply ActivateAccount(Call call)
    {
        var request = call.Read<ActivateAccountRequest>();
        var user = call.Store.FindUser(request.Username);
        if (user is null)
            return new Reply(Fail<ActivateAccountResponse>("USER_NOT_EXIST", "El usuario no existe."));
        if (user.Status != (int)UserStatusType.Inactive)
            return new Reply(Fail<ActivateAccountResponse>("USER_ALREADY_ACTIVE", "La cuenta ya está activa."));
        if (!call.Store.UseCode(user, OTPType.ActivateAccount, request.OTP))
            return new Reply(Fail<ActivateAccountResponse>("INVALID_OTP", "El código no es válido o expiró."));
        user.Status = (int)UserStatusType.Active;
        return new Reply(new ActivateAccountResponse { User = ToUser(call.Store, user) });
    }

    // ---- Shapes ----------------------------------------------------------------------------------

    private static Container Echo(Container? sent, IssuedCode code)
    {
        var map = new Container();
        foreach (var pair in sent ?? new Container()) map[pair.Key] = pair.Value;
        map["ExpiresAt"] = code.ExpiresAt;
        return map;
    }

    /// <summary>The account of a session; its Datamap carries the user's restriction codes ("RestrictionsByUser").</summary>
    public static Account ToAccount(Store store, Session session, UserRecord user) =>
        new(session.SystemDefId, new Token(session.Token), ToUser(store, user)) { Datamap = new Container { ["RestrictionsByUser"] = user.Restrictions } };

    public static User ToUser(Store store, UserRecord user) => new()
    {
        Id = user.Id,
        BranchOfficeId = user.BranchOfficeIds.FirstOrDefault(),
        Username = user.Username,
        FisrtName = user.FirstName,
        LastName = user.LastName,
        Email = user.Email,
        PhoneNumber = user.PhoneNumber,
        Status = (UserStatusType)user.Status,
        UserType = user.UserType,
        Comments = user.Comments,
        SystemDefs = new SystemDefCollection(store.Data.SystemDefs.Select(s => new SystemDef
        {
            Id = s.Id, Name = s.Name, RoleId = s.RoleId, RoleName = s.RoleName, SystemDefGroupName = s.GroupName,
            Type = (SystemDefType)s.Type, Permissions = new SystemDefPermissionCollection()
        })),
        BranchOffices = new BranchOfficeCollection(store.Data.BranchOffices.Where(b => user.BranchOfficeIds.Contains(b.Id)).Select(b => new BranchOffice
        {
            Id = b.Id, Name = b.Name, Description = b.Description, AlternativeName = b.AlternativeName
        }))
    };

    /// <summary>The user's e-mail with all but the first two letters of the name hidden, and the mobile with all but the last three digits.</summary>
    internal static string MaskedEmail(UserRecord u) => Mask(u.Email, 2, u.Email.IndexOf('@'));
    internal static string MaskedPhone(UserRecord u) => Mask(u.PhoneNumber, 0, u.PhoneNumber.Length - 3);

    internal static string Mask(string text, int keepStart, int maskEnd)
    {
        if (string.IsNullOrEmpty(text) || maskEnd <= keepStart) return text;
        return text[..keepStart] + new string('*', maskEnd - keepStart) + text[maskEnd..];
    }
}
