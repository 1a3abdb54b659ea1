// TalvoDex backend stand-in for this project (not the real TalvoDex backend): sign-up (B2C accounts, B2B registration
// requests and their lookups), code login by mobile, two-factor and verification codes, password and user reminders and
// the security questions of the change-password check, answered in TalvoDex.Core.DTO types. Codes go through the Store
// (random, expiring, one use) and reach the user only through its outbox.
using System.Globalization;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Evmeria.Core.Api.Enums;
using Evmeria.Core.Shared.Enums;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Entity;
using TalvoDex.Core.DTO.Enums;
using TalvoDex.Core.Shared.Enums;
using static TalvoDexServer.StartOperations;
using Ops = TalvoDex.Core.Shared.OperationNames;

namespace TalvoDexServer;

public static class SignUpOperations
{
    private const string Unknown = "El usuario no existe.";
    private static readonly Regex DocumentPattern = new("^[0-9A-Za-z]{3,20}$");
    private static readonly Regex EmailPattern = new(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");
    private static readonly (string, string) NoDocument = ("IDENTIFICATION_REQUIRED", "Elige el tipo de documento y escribe el número, sin espacios ni signos.");

    public static void Register(IDictionary<string, Func<Call, Reply>> handlers)
    {
        handlers[Ops.SecurityCode.SendVerificationCodePhone] = SendLoginCode;
        handlers[Ops.VerificationCode.SendVerificationCode] = SendVerification;
        handlers[Ops.VerificationCode.ValidateVerificationCode] = ValidateVerification;
        handlers[Ops.LoginWith2FA.Process2FA] = call => ForCustomer(call, (_, user, _) => TwoFactor(call, user));
        handlers[Ops.Customer.SendCodeForLogin] = call => ForCustomer(call, (_, user, customer) => ChangePasswordCode(call, user, customer));
        handlers[Ops.UserSecurityValidation.UserValidationCifin] = call => ForCustomer(call, (_, user, customer) => AskQuestion(call, user, customer));
        handlers[Ops.UserSecurityValidation.ValidationUserAnswer] = call => ForCustomer(call, (_, user, _) => CheckAnswer(call, user));
        handlers[Ops.CustomerManaged.CustomerSignUpValidation] = ValidateCustomer;
        handlers[Ops.CustomerSignUp.SignUpB2C] = SignUpB2C;
        handlers[Ops.CustomerSignUpAddress.SignUpAddressB2C] = SignUpAddress;
        handlers[Ops.AgreementCode.ValidateAgreementCode] = call => new Reply(Agreement(call.Store, call.Read<AgreementCodeDTO>().UserCode));
        handlers[Ops.ExtendedSecurity.GetIdentificationTypes] = call => new Reply(call.Store.Data.IdentificationTypes.Select(ToDTO).ToList());
        handlers[Ops.GeographicLocation.GetAllCitiesWithBranchOffice] = CitiesWithBranchOffice;
        handlers[Ops.GeographicLocation.GetSelectionItems] = SelectionItems;
        handlers[Ops.Settings.CreateAddressComplementLabel] = call => Setting(call, "AddressComplementLabel");
        handlers[Ops.Settings.CreateAddressNeighborhoodComplementLabel] = call => Setting(call, "AddressNeighborhoodComplementLabel");
        handlers[Ops.RegistrationCustomerRequest.ValidateRegistrationCustomerPending] = RegistrationPending;
        handlers[Ops.RegistrationCustomerRequest.SaveRegistrationCustomerPendingStatus] = SaveRegistration;
        handlers[Ops.RegistrationBusinessUnitByBusinessType.GetAllWithBusinessUnitAndBusinessType] = call => new Reply(new RegistrationBusinessUnitByBusinessTypeCollectionResponseDTO
        {
            Successful = true,
            EntityCollection = call.Store.Data.BusinessTypes.Select(b => new RegistrationBusinessUnitByBusinessTypeDTO
            {
                Id = b.Id, BusinessTypeId = b.BusinessTypeId, BusinessUnitId = b.BusinessUnitId, BusinessType = BusinessType(b),
                BusinessUnit = new BusinessUnitDTO { Id = b.BusinessUnitId, Name = b.BusinessUnit }
            }).ToList()
        });
        handlers[Ops.AssociationManager.GetAllByBusinessType] = call =>
        {
            var typeId = call.Read<AssociationByBusinessTypeRequestDTO>().BusinessTypeId;
            return new Reply(new AssociationByBusinessTypeCollectionResponseDTO
            {
                Successful = true,
                EntityCollection = call.Store.Data.BusinessTypes.Where(b => b.BusinessTypeId == typeId).SelectMany(b => b.Associations)
                    .Select(a => new AssociationMinifiedDTO { Id = a.Id, Description = a.Description }).ToList()
            });
        };
        handlers[Ops.CustomerManaged.GetAllCiiuCode] = call => new Reply(new CiiuCodeResponseDTO { Successful = true, CiiuCodeCollection = Ciiu(call.Store.Data) });
        handlers[Ops.CustomerManaged.GetAllFiscalResponsability] = call => new Reply(new FiscalResponsabilityResponseDTO { Successful = true, FiscalResponsabilityCollection = Fiscal(call.Store.Data) });
        handlers[Ops.CustomerManaged.GetAllTribute] = call => new Reply(new TributeResponseDTO { Successful = true, TributeCollection = Tributes(call.Store.Data) });
        handlers[Ops.CustomerSignUp.GetInformationForActivateUser] = AccountInformation;
        handlers[Ops.Notification.SendPassword] = SendPassword;
        handlers[Ops.Notification.SendUser] = SendUser;
    }

    // ---- helpers ---------------------------------------------------------------------------------

    private static T Refused<T>((string Code, string Message) why) where T : ResponseBaseDTO, new() =>
        new() { Successful = false, ErrorCode = why.Code, Message = why.Message };


    /// <summary>A user that is not unsubscribed, by user name, e-mail, mobile or its customer's document number.</summary>
    private static UserRecord? Account(Store store, string? name)
    {
        var user = store.FindUser(name) ?? store.Data.Customers.Where(c => c.DocumentNumber == name?.Trim()).Select(c => store.UserById(c.UserId)).FirstOrDefault();
        return user?.Status == (int)UserStatusType.Unsubscribe ? null : user;
    }

    private static UserRecord? ByMobile(Store store, string? mobile) =>
        store.Data.Users.FirstOrDefault(u => u.PhoneNumber.Length > 0 && u.PhoneNumber == mobile?.Trim() && u.Status != (int)UserStatusType.Unsubscribe);

    /// <summary>A document type by id, else by code (CC, CE, NIT, PA: a customer's DocumentType).</summary>
    internal static IdentificationTypeRecord? DocumentType(Store store, Guid id, string? code) =>
        store.Data.IdentificationTypes.FirstOrDefault(t => t.Id == id) ?? store.Data.IdentificationTypes.FirstOrDefault(t => t.Code.Equals(code, StringComparison.OrdinalIgnoreCase));

    internal static IdentificationTypeDTO? ToDTO(IdentificationTypeRecord? t) => t is null ? null : new() { Id = t.Id, ReferenceCode = t.Code, Name = t.Name, Decription = t.Name };

    /// <summary>Why a new account cannot take this document, e-mail or mobile (a customer or a user has it), or null.</summary>
    private static (string Code, string Message)? Taken(Store store, string docType, string document, string email, string? mobile) =>
        store.Data.Customers.Any(c => c.DocumentType == docType && c.DocumentNumber == document.Trim()) ? ("CUSTOMER_ALREADY_EXISTS", "Ya estás registrado con ese documento; ingresa con tu usuario y contraseña.")
        : store.FindUser(email) is not null ? ("EMAIL_ALREADY_REGISTERED", $"El correo {email} ya está registrado.")
        : !string.IsNullOrEmpty(mobile) && store.FindUser(mobile) is not null ? ("MOBILE_ALREADY_REGISTERED", $"El celular {mobile} ya está registrado.")
        : null;

    private static AgreementCodeRecord? FindAgreement(Store store, string? code) =>
        store.Data.AgreementCodes.FirstOrDefault(a => a.Code.Equals(code?.Trim(), StringComparison.OrdinalIgnoreCase));

    private static (string Code, string Message)? AgreementRefusal(AgreementCodeRecord? agreement) =>
        agreement is null ? ("AGREEMENT_CODE_NOT_FOUND", "El código de convenio no existe.")
        : !agreement.Active || agreement.ValidUntil < DateTime.Now ? ("AGREEMENT_CODE_EXPIRED", "El código de convenio ya no está vigente.")
        : null;

    private static BusinessTypeDTO BusinessType(BusinessTypeRecord b) => new() { Id = b.BusinessTypeId, Code = b.Code, Name = b.Name };
    private static List<CiiuCodeDTO> Ciiu(SeedData d) => d.CiiuCodes.Select(c => new CiiuCodeDTO { Code = c.Code, Name = c.Name }).ToList();
    private static List<FiscalResponsabilityDTO> Fiscal(SeedData d) => d.FiscalResponsabilities.Select(c => new FiscalResponsabilityDTO { Code = c.Code, Name = c.Name }).ToList();
    private static List<TributeDTO> Tributes(SeedData d) => d.Tributes.Select(c => new TributeDTO { Code = c.Code, Name = c.Name }).ToList();

    // ---- codes -----------------------------------------------------------------------------------

    /// <summary>Code login by mobile (SignUpByMobileViewModel): a Default OTP, which Security.MobileAuthenticate takes as the password.</summary>
    private static Reply SendLoginCode(Call call)
    {
        var mobile = call.Read<SecurityCodeRequestDTO>().MobileNumber;
        if (ByMobile(call.Store, mobile) is not { } user)
            return new Reply(Failed<SecurityCodeResponseDTO>("USER_NOT_EXIST", $"No hay una cuenta con el celular {mobile}."));
        call.Store.IssueCode(user, OTPType.Default);
        return new Reply(new SecurityCodeResponseDTO { Successful = true, Message = "Te enviamos un código por mensaje de texto.", UserMessage = "Te enviamos un código por mensaje de texto." });
    }

    /// <summary>A verification code for the user of UserId (else Email, Phone), under a new RegId.</summary>
    private static Reply SendVerification(Call call)
    {
        var sent = call.Read<SendCodeDTO>();
        var user = call.Store.UserById(sent.UserId) ?? call.Store.FindUser(sent.Email) ?? call.Store.FindUser(sent.Phone);
        if (user is null) return new Reply(new SendCodeDTO { Status = VerificationStatus.Failure }, "USER_NOT_EXIST", Unknown);
        sent.RegId = call.Store.IssueVerification(user, VerificationStatus.Involved);
        (sent.UserId, sent.Status, sent.CodeValid) = (user.Id, VerificationStatus.Sent, null);
        return new Reply(sent);
    }

    /// <summary>Checks CodeValid against the code of RegId: the code's success status when right (it is then used up), CodeExpired or Failure.</summary>
    private static Reply ValidateVerification(Call call)
    {
        var sent = call.Read<SendCodeDTO>();
        var found = call.Store.Verifications.TryGetValue(sent.RegId, out var issued);
        sent.Status = !found ? VerificationStatus.Failure
            : issued.Code.ExpiresAt < DateTime.UtcNow ? VerificationStatus.CodeExpired
            : issued.Code.Code == sent.CodeValid?.Trim() ? issued.Valid : VerificationStatus.Failure;
        if (found && sent.Status != VerificationStatus.Failure) call.Store.Verifications.Remove(sent.RegId);
        if (found) sent.UserId = issued.Code.UserId;
        // A right code of the caller's own user also verifies its session, for the statement and certificate PDFs.
        if (sent.Status == VerificationStatus.Involved && call.Store.FindSession(call.TokenId) is { } session && session.UserId == sent.UserId)
            call.Store.VerifiedSessions[session.Token] = DateTime.UtcNow.Add(call.Store.CodeLifetime);
        sent.CodeValid = null;
        return new Reply(sent);
    }

    /// <summary>Two-factor login (VerifyAccountConsultingUserTypeViewModel): the e-mail typed must be the logged-in user's.</summary>
    private static LoginWith2FAResponseDTO TwoFactor(Call call, UserRecord user)
    {
        if (!user.Email.Equals(call.Read<LoginWith2FARequestDTO>().Email?.Trim(), StringComparison.OrdinalIgnoreCase))
            return Failed<LoginWith2FAResponseDTO>("EMAIL_NOT_MATCH", "El correo no corresponde al de tu cuenta.");
        const string text = "Te enviamos un código de verificación a tu correo.";
        return new LoginWith2FAResponseDTO { Successful = true, RegId = call.Store.IssueVerification(user, VerificationStatus.Involved), Message = text, UserMessage = text };
    }

    /// <summary>
    /// The code of the change-password check: to the user's own e-mail or mobile (Method), or, once a security question was
    /// answered right, to another e-mail or mobile typed in Parameters.
    /// </summary>
    private static SendCodeResponseDTO ChangePasswordCode(Call call, UserRecord user, CustomerRecord customer)
    {
        var store = call.Store;
        var request = call.Read<CustomerSendCodeRequestDTO>();
        var sent = request.Parameters ?? new SendCodeDTO();
        if (request.CustomerAddressId != Guid.Empty && !store.Data.Addresses.Any(a => a.Id == request.CustomerAddressId && a.CustomerId == customer.Id))
            return Failed<SendCodeResponseDTO>("ADDRESS_NOT_FOUND", "La dirección no pertenece al cliente.");
        var email = sent.Method == SendMethod.Email && !string.IsNullOrWhiteSpace(sent.Email) ? sent.Email.Trim() : null;
        var phone = sent.Method == SendMethod.SMS && !string.IsNullOrWhiteSpace(sent.Phone) ? sent.Phone.Trim() : null;
        var other = email is not null && !email.Equals(user.Email, StringComparison.OrdinalIgnoreCase) || phone is not null && phone != user.PhoneNumber;
        if (other && !store.AnsweredQuestions.Contains(user.Id))
            return Failed<SendCodeResponseDTO>("SECURITY_QUESTION_REQUIRED", "Para recibir el código en otro correo o celular responde primero la pregunta de seguridad.");
        var regId = store.IssueVerification(user, VerificationStatus.Valid, other ? new UserRecord { Email = email ?? "", PhoneNumber = phone ?? "" } : null);
        return new SendCodeResponseDTO
        {
            Successful = true,
            Entity = new SendCodeDTO { RegId = regId, UserId = user.Id, Email = email, Phone = phone, Method = sent.Method, TokenDevice = sent.TokenDevice, Status = VerificationStatus.Sent }
        };
    }

    // ---- security questions ----------------------------------------------------------------------

    /// <summary>The user's next security question (in turn while earlier ones stay unanswered), under a new requisition (the identification, when sent, must be its customer's).</summary>
    private static UserSecurityValidationResponseDTO AskQuestion(Call call, UserRecord user, CustomerRecord customer)
    {
        var identification = call.Read<UserSecurityValidationRequestDTO>().Identification?.Trim();
        if (!string.IsNullOrEmpty(identification) && identification != customer.DocumentNumber)
            return Failed<UserSecurityValidationResponseDTO>("IDENTIFICATION_NOT_MATCH", "La identificación no corresponde a tu cuenta.");
        var questions = call.Store.Data.SecurityQuestions.Where(q => q.UserId == user.Id).ToList();
        if (questions.Count == 0)
            return Failed<UserSecurityValidationResponseDTO>("NO_SECURITY_QUESTIONS", "No tenemos preguntas de seguridad para tu cuenta; comunícate con servicio al cliente.");
        var question = questions[call.Store.Requisitions.Values.Count(q => q.UserId == user.Id) % questions.Count];
        var requisition = Guid.NewGuid();
        call.Store.Requisitions[requisition] = question;
        return new UserSecurityValidationResponseDTO
        {
            Successful = true, SecurityQuestion = question.Question, UserRequisitionId = requisition, QuestionMessageId = Enum.Parse<UIMessageKeyEnum>(question.Key)
        };
    }

    /// <summary>Checks the answer to the requisition's question, ignoring case and accents.</summary>
    private static UserAnswerValidationResponseDTO CheckAnswer(Call call, UserRecord user)
    {
        var request = call.Read<UserAnswerValidationRequestDTO>();
        if (!call.Store.Requisitions.TryGetValue(request.UserRequisitionId, out var question) || question.UserId != user.Id)
            return Failed<UserAnswerValidationResponseDTO>("REQUISITION_NOT_FOUND", "La pregunta de seguridad ya no es válida; vuelve a empezar la verificación.");
        if (string.Compare(request.UserAnswer?.Trim(), question.Answer, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) != 0)
            return Failed<UserAnswerValidationResponseDTO>("WRONG_ANSWER", "La respuesta no es correcta, por favor inténtalo nuevamente.");
        call.Store.Requisitions.Remove(request.UserRequisitionId);
        call.Store.AnsweredQuestions.Add(user.Id);
        return new UserAnswerValidationResponseDTO { Successful = true, Message = "Validamos tu identidad.", UserMessage = "Validamos tu identidad." };
    }

    // ---- B2C sign-up -----------------------------------------------------------------------------

    /// <summary>Whether the document (or the e-mail sent) is already an account's: then Exists, with its masked contact data.</summary>
    private static Reply ValidateCustomer(Call call)
    {
        var store = call.Store;
        var request = call.Read<CustomerSignUpValidationRequestDTO>();
        var type = DocumentType(store, request.IdentificationType?.Id ?? Guid.Empty, request.IdentificationType?.ReferenceCode);
        if (type is null || !DocumentPattern.IsMatch(request.Identification?.Trim() ?? ""))
            return new Reply(Refused<CustomerSignUpValidationResponseDTO>(NoDocument));
        var customer = store.Data.Customers.FirstOrDefault(c => c.DocumentType == type.Code && c.DocumentNumber == request.Identification.Trim());
        var user = customer is null ? store.FindUser(request.Email) : store.UserById(customer.UserId);
        return new Reply(user is null ? new CustomerSignUpValidationResponseDTO { Successful = true } : new CustomerSignUpValidationResponseDTO
        {
            Successful = true, Exists = true, UserId = user.Id, Active = user.Status != (int)UserStatusType.Inactive,
            CustomerEmail = SecurityOperations.MaskedEmail(user), CustomerPhone = SecurityOperations.MaskedPhone(user), Message = "Ya estás registrado; ingresa con tu usuario y contraseña."
        });
    }

    /// <summary>A new inactive user (user name = e-mail) and its customer at the city's branch office; Security.GenerateActivateAccountOTP and ActivateAccount activate it.</summary>
    private static Reply SignUpB2C(Call call)
    {
        var store = call.Store;
        var r = call.Read<SignUpB2CRequestDTO>();
        var type = DocumentType(store, r.IdentificationTypeId, r.IdentificationType);
        var city = store.Data.Cities.FirstOrDefault(c => c.Id == r.CityId) ?? store.Data.Cities.FirstOrDefault(c => c.Code == r.City);
        var office = store.Data.BranchOffices.FirstOrDefault(b => b.City == city?.Name);
        var (email, mobile, document) = (r.Email?.Trim().ToLowerInvariant() ?? "", r.MobileNumber?.Trim() ?? "", r.Identification?.Trim() ?? "");
        (string Code, string Message)? refusal = type is null || !DocumentPattern.IsMatch(document) ? NoDocument
            : !EmailPattern.IsMatch(email) ? ("EMAIL_INVALID", "El correo no es válido.")
            : !Regex.IsMatch(mobile, @"^\d{10}$") ? ("MOBILE_INVALID", "El celular debe tener 10 dígitos.")
            : office is null ? ("CITY_WITHOUT_BRANCH_OFFICE", "Aún no tenemos punto de venta en esa ciudad.")
            : !r.AcceptTerms ? ("TERMS_REQUIRED", "Debes aceptar la política de protección de datos personales.")
            : Passwords.Weakness(r.Password) is { } weak ? ("CUSTOM_PASSWORD_VALIDATION", weak)
            : !string.IsNullOrWhiteSpace(r.AgreementCode) && AgreementRefusal(FindAgreement(store, r.AgreementCode)) is { } bad ? bad
            : Taken(store, type.Code, document, email, mobile);
        if (refusal is { } why) return new Reply(Refused<SignUpB2CResponseDTO>(why));

        var user = new UserRecord
        {
            Id = Guid.NewGuid(), Username = email, Email = email, PhoneNumber = mobile, FirstName = $"{r.FirstName} {r.SecondName}".Trim(),
            LastName = $"{r.Surname} {r.SecondSurname}".Trim(), Status = (int)UserStatusType.Inactive, UserType = "Cliente", BranchOfficeIds = [office!.Id],
            PasswordHash = Passwords.Hash(r.Password!), TermsAcceptedAt = DateTime.Now, ReceivePromotionalCommunications = r.ReceivePromotionalCommunications
        };
        var number = store.Data.Customers.Select(c => int.TryParse(c.Code.Replace("C-", ""), out var n) ? n : 0).DefaultIfEmpty(1000).Max() + 1;
        var customer = new CustomerRecord
        {
            Id = Guid.NewGuid(), UserId = user.Id, Code = $"C-{number}", DocumentType = type!.Code, DocumentNumber = document, Name = $"{user.FirstName} {user.LastName}",
            BusinessName = $"{user.FirstName} {user.LastName}", BusinessUnitId = 1, BranchOfficeId = office.Id, CustomerGroup = "Tiendas"
        };
        store.Data.Users.Add(user);
        store.Data.Customers.Add(customer);
        return new Reply(new SignUpB2CResponseDTO { Successful = true, UserId = user.Id, CustomerId = customer.Id, Message = "Te registramos; activa tu cuenta con el código que te enviaremos." });
    }

    /// <summary>
    /// An address saved as "Mis Direcciones" saves it, for the logged-in customer or, right after SignUpB2C (no session),
    /// for the new inactive customer of CustomerId when the e-mail and password sent are its user's.
    /// </summary>
    private static Reply SignUpAddress(Call call)
    {
        var store = call.Store;
        var r = call.Read<SignUpAddressB2CRequestDTO>();
        var user = store.FindSession(call.TokenId) is { } session ? store.UserById(session.UserId) : null;
        var customer = user is null ? store.Data.Customers.FirstOrDefault(c => c.Id == r.CustomerId) : store.CustomerOf(user.Id);
        if (user is null && customer is not null && store.UserById(customer.UserId) is { Status: (int)UserStatusType.Inactive } fresh
            && fresh.Email.Equals(r.Email?.Trim(), StringComparison.OrdinalIgnoreCase) && Passwords.Verify(r.Password, fresh.PasswordHash))
            user = fresh;
        if (user is null || customer is null || r.CustomerId != Guid.Empty && r.CustomerId != customer.Id)
            return new Reply(Refused<SignUpAddressB2CResponseDTO>(("CUSTOMER_NOT_ALLOWED", "Inicia sesión para guardar la dirección.")));
        if (r.AcceptTerms) user.TermsAcceptedAt ??= DateTime.Now;
        user.ReceivePromotionalCommunications |= r.ReceivePromotionalCommunications;
        var saved = AccountOperations.Save(store, user, customer, new CustomerAddressRequestDTO
        {
            CityId = r.CityId, City = r.City, Address = r.Address, NeighborhoodId = r.NeighborhoodId, Neighborhood = r.Neighborhood, NeighborhoodName = r.NeighborhoodName, AddressName = r.SaveAddressAs
        });
        return new Reply(new SignUpAddressB2CResponseDTO
        {
            Successful = saved.Successful, ErrorCode = saved.ErrorCode ?? "", Message = saved.Message, CustomerId = customer.Id,
            CustomerAddressId = saved.Entity?.Id ?? Guid.Empty, CustomerAddressReferenceCode = saved.Entity?.ReferenceCode
        });
    }

    private static AgreementCodeResponseDTO Agreement(Store store, string? code)
    {
        var agreement = FindAgreement(store, code);
        if (AgreementRefusal(agreement) is { } why) return Failed<AgreementCodeResponseDTO>(why.Code, why.Message);
        var dto = new AgreementCodeDTO { Id = agreement!.Id, ReferenceCode = agreement.Code, UserCode = agreement.Code, BusinessUnitId = agreement.BusinessUnitId, Active = true, GeneralCode = true };
        var text = $"Código de convenio de {agreement.Company}.";
        return new AgreementCodeResponseDTO { Successful = true, Message = text, UserMessage = text, Entity = dto, AgreementCodes = [dto] };
    }

    /// <summary>The cities of the state (all when none) with the branch office that serves each; none → CITY_WITHOUT_BRANCH_OFFICE.</summary>
    private static Reply CitiesWithBranchOffice(Call call)
    {
        var store = call.Store;
        var stateId = call.Read<CityWithBranchOfficeRequestDTO>().StateId ?? Guid.Empty;
        var cities = (from c in store.Data.Cities
                      where stateId == Guid.Empty || c.StateId == stateId
                      from b in store.Data.BranchOffices.Where(b => b.City == c.Name).Take(1)
                      select new CityWithBranchOfficeDTO { CityId = c.Id, CityName = c.Name, Code = c.Code, BranchOfficeId = b.Id, BranchOfficeReferenceCode = b.Code }).ToList();
        return new Reply(cities.Count > 0 ? new CityWithBranchOfficeCollectionResponseDTO { Successful = true, EntityCollection = cities }
            : Failed<CityWithBranchOfficeCollectionResponseDTO>("CITY_WITHOUT_BRANCH_OFFICE", "Aún no tenemos puntos de venta en ese departamento."));
    }

    private static Reply SelectionItems(Call call)
    {
        var d = call.Store.Data;
        return new Reply(new SignUpSelectionItemsDTO
        {
            IdentificationTypes = d.IdentificationTypes.Select(ToDTO).ToList(), States = d.States.Select(AccountOperations.State).ToList(),
            Cities = d.Cities.Select(AccountOperations.City).ToList(),
            Neghborhoods = d.Neighborhoods.Select(n => new NeighborhoodDTO { Id = n.Id, CityId = n.CityId, Code = n.Code, Name = n.Name }).ToList(),
            StreetTypes = d.StreetTypes.Select(t => new SelectionItemDTO { Id = t.Id, Name = t.Name, Extra1 = t.Code }).ToList(),
            BusinessTypes = d.BusinessTypes.Select(BusinessType).ToList(), CiiuCodes = Ciiu(d), FiscalResponsabilities = Fiscal(d), Tributes = Tributes(d)
        });
    }

    // ---- B2B registration requests ---------------------------------------------------------------

    /// <summary>Whether a registration request of the document is under review (StatusPending) or was approved (StatusApproved).</summary>
    private static Reply RegistrationPending(Call call)
    {
        var sent = call.Read<RegistrationCustomerRequestDTO>();
        var found = call.Store.Data.RegistrationRequests.LastOrDefault(q => q.IdentificationTypeId == sent.IdentificationTypeId && q.Identification == sent.Identification?.Trim());
        return new Reply(new RegistrationCustomerRequestResponseDTO
        {
            Successful = true, StatusPending = found?.Status == "Pending", StatusApproved = found?.Status == "Approved",
            Entity = found is null ? null : new RegistrationCustomerRequestDTO { Id = found.Id, IdentificationTypeId = found.IdentificationTypeId, Identification = found.Identification, Email = found.Email, Date = found.Date }
        });
    }

    /// <summary>
    /// Keeps a registration request Pending for the company's review, with its photos and RUT. Refused without a known
    /// document type, business type, the establishment and invoice photos, a valid e-mail and password, or when the
    /// document or e-mail is already a customer's, a user's or another live request's.
    /// </summary>
    private static Reply SaveRegistration(Call call)
    {
        var store = call.Store;
        var save = call.Read<RegistrationCustomerRequestSaveChangesRequestDTO>();
        var r = save.Entity ?? new RegistrationCustomerRequestDTO();
        var images = (save.RegistrationImagesByRequestCollectionRequest?.EntityCollection ?? []).Where(i => !string.IsNullOrEmpty(i.ImageContent)).ToList();
        var type = DocumentType(store, r.IdentificationTypeId, null);
        var (email, document) = (r.Email?.Trim().ToLowerInvariant() ?? "", r.Identification?.Trim() ?? "");
        (string Code, string Message)? refusal = type is null || !DocumentPattern.IsMatch(document) ? NoDocument
            : r.RegistrationBusinessUnitByBusinessTypeId != Guid.Empty && store.Data.BusinessTypes.All(b => b.Id != r.RegistrationBusinessUnitByBusinessTypeId) ? ("BUSINESS_TYPE_REQUIRED", "Elige el tipo de negocio.")
            : !EmailPattern.IsMatch(email) ? ("EMAIL_INVALID", "El correo no es válido.")
            : Passwords.Weakness(r.Password) is { } weak ? ("CUSTOM_PASSWORD_VALIDATION", weak)
            : store.Data.RegistrationRequests.Any(q => q.Status != "Rejected" && (q.IdentificationTypeId == type.Id && q.Identification == document || q.Email == email))
                ? ("REGISTRATION_PENDING", "Ya hay una solicitud de registro con ese documento o correo.")
            : Taken(store, type.Code, document, email, r.MobileNumber?.Trim());
        if (refusal is { } why) return new Reply(Failed<RegistrationCustomerRequestSaveChangesResponseDTO>(why.Code, why.Message));

        var record = new RegistrationRequestRecord
        {
            Id = Guid.NewGuid(), IdentificationTypeId = type!.Id, Identification = document, Email = email, Date = DateTime.Now, PasswordHash = Passwords.Hash(r.Password), Request = r,
            Images = images.Select(i => new RegistrationImageRecord { Type = i.RegistrationImageTypeCode.ToString(), Name = i.Entity?.Name ?? "", Content = i.ImageContent }).ToList()
        };
        (r.Id, r.Identification, r.Email, r.Date, r.Password) = (record.Id, document, email, record.Date, null);
        store.Data.RegistrationRequests.Add(record);
        const string text = "Recibimos tu solicitud; te avisaremos por correo y mensaje de texto cuando la aprobemos.";
        return new Reply(new RegistrationCustomerRequestSaveChangesResponseDTO { Successful = true, Message = text, UserMessage = text, Entity = r });
    }

    // ---- reminders -------------------------------------------------------------------------------

    /// <summary>The account of a user name, e-mail, mobile or document (RememberMyPasswordViewModel), its contact data masked.</summary>
    private static Reply AccountInformation(Call call)
    {
        if (Account(call.Store, call.Read<ActivateAccountRequestDTO>().Username) is not { } user)
            return new Reply(Refused<ActivateAccountResponseDTO>(("USER_NOT_EXIST", Unknown)));
        return new Reply(new ActivateAccountResponseDTO { Successful = true, UserId = user.Id, Username = user.Username, Email = SecurityOperations.MaskedEmail(user), PhoneNumber = SecurityOperations.MaskedPhone(user) });
    }

    private static Reply SendPassword(Call call)
    {
        var request = call.Read<RememberPasswordRequestDTO>();
        if (Account(call.Store, request.UserName) is not { } user)
            return new Reply(Refused<RememberPasswordResponseDTO>(("USER_NOT_EXIST", Unknown)));
        SecurityOperations.SendTemporaryPassword(call.Store, user, "Recupera tu contraseña");
        return new Reply(new RememberPasswordResponseDTO { Successful = true, Message = "Te enviamos una contraseña temporal; cámbiala al ingresar." });
    }

    private static Reply SendUser(Call call)
    {
        var mobile = call.Read<RememberUserAccountRequestDTO>().MobilePhone;
        if (ByMobile(call.Store, mobile) is not { } user)
            return new Reply(Refused<RememberUserAccountResponseDTO>(("USER_NOT_EXIST", $"No hay una cuenta con el celular {mobile}.")));
        call.Store.Send(user, $"Tu usuario TalvoDex es {user.Username}");
        return new Reply(new RememberUserAccountResponseDTO { Successful = true, Message = "Te enviamos tu usuario por mensaje de texto." });
    }
}
