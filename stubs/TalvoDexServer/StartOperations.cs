// TalvoDex backend stand-in for this project (not the real TalvoDex backend): the operations of the app's start
// chain (splash, settings sync, version check, default branch office, customer, saved cart), answered from the seed
// in the app's own TalvoDex.Core.DTO response types. The menu bar and the catalogue are in CatalogOperations.
using System.Globalization;
using Evmeria.Core.Api;
using Evmeria.Core.Configuration.Settings;
using Evmeria.Core.Shared;
using Newtonsoft.Json.Linq;
using TalvoDex.Core.DTO;
using CoreOps = Evmeria.Core.Shared.OperationNames;
using Ops = TalvoDex.Core.Shared.OperationNames;

namespace TalvoDexServer;

/// <summary>
/// Registers start-chain handlers under their operation names in the dispatcher's table; they
/// answer from the seeded Store, and most of them report a miss through Failed as a payload with
/// Successful false and an error code. ForCustomer first resolves the caller's token to a session,
/// then a user, then a customer, and answers INVALID_TOKEN when any of the three is missing.
/// SavedCart also adds an empty cart to the store when the customer has none for the address.
/// </summary>
public static class StartOperations
{
    private static readonly CultureInfo Colombia = CultureInfo.GetCultureInfo("es-CO");

    public static void Register(IDictionary<string, Func<Call, Reply>> handlers)
    {
        handlers[Ops.ScreenMessageManager.GetFullInformation] = SplashInformation;
        handlers[Ops.TreeZoneByBusinessUnitManager.GetNavigationZoneByCustomerAddressId] = NavigationZone;
        handlers[Ops.Settings.GetAllPlatformFunctionality] = PlatformFunctionalities;
        handlers[Ops.SettingsPublic.GetChatIconKey] = call => Setting(call, "ChatIconKey");
        handlers[Ops.SettingsPublic.ShowControlsForContentBySupplier] = call => Setting(call, "ShowControlsForContentBySupplier");
        handlers[Ops.Settings.GetContactSupportMobileNumber] = call => Setting(call, "ContactSupportMobileNumber");
        handlers[Ops.Settings.GetMarkingTextLength] = call => new Reply(new SettingValueResponseDTO { Value = call.Store.Setting("MarkingTextLength") });
        handlers[Ops.Settings.GetMarkingImageSize] = call => new Reply(new SettingValueResponseDTO { Value = call.Store.Setting("MarkingImageSize") });
        handlers[CoreOps.Globalization.GetCultureSettings] = CultureSettings;
        handlers[Ops.SettingsPublic.GetUILabels] = UILabels;
        handlers[Ops.Settings.GetAllLabelsInMyAccountModule] = AccountLabels;
        handlers[Ops.AppVersionManager.ValidateUserUpdate] = ValidateUserUpdate;
        handlers[Ops.SettingsPublic.GetBranchOfficeDefault] = DefaultBranchOffice;
        handlers[Ops.SettingsPublic.GetAllClientMessage] = ClientMessages;
        handlers[Ops.CustomerActiveInformation.GetFullInfo] = CustomerFullInfo;
        handlers[Ops.CustomerAddress.GetCustomerContactInformation] = ContactInformation;
        handlers[Ops.StoreCart.GetSaved] = SavedCart;
    }

    // ---- helpers ---------------------------------------------------------------------------------

    internal static T Failed<T>(string code, string message) where T : ResponseBase, new() =>
        new() { Successful = false, ErrorCode = code, Message = message, UserMessage = message };

    /// <summary>Runs <paramref name="work"/> for the caller's customer, or answers INVALID_TOKEN.</summary>
    internal static Reply ForCustomer<T>(Call call, Func<Session, UserRecord, CustomerRecord, T> work) where T : ResponseBase, new()
    {
        var session = call.Store.FindSession(call.TokenId);
        var user = session is null ? null : call.Store.UserById(session.UserId);
        var customer = user is null ? null : call.Store.CustomerOf(user.Id);
        if (session is null || user is null || customer is null)
        {
            const string text = "La sesión no es válida o expiró; inicia sesión de nuevo.";
            return new Reply(Failed<T>(SecurityOperations.InvalidToken, text), SecurityOperations.InvalidToken, text);
        }
        return new Reply(work(session, user, customer));
    }

    private static JObject PayloadObject(Call call) =>
        string.IsNullOrWhiteSpace(call.PayloadJson) ? new JObject() : JObject.Parse(call.PayloadJson);

    internal static string Money(decimal value) => value.ToString("C0", Colombia);

    internal static Guid StableId(string text) =>
        new(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(text)));

    // ---- splash and navigation -------------------------------------------------------------------

    private static Reply SplashInformation(Call call)
    {
        var store = call.Store;
        var request = call.Read<ScreenMessageFullInformationRequestDTO>();
        var session = store.FindSession(call.TokenId);
        var user = session is null ? null : store.UserById(session.UserId);
        var branch = store.Address(request.CustomerAddressId)?.BranchOfficeId;
        var message = store.Data.ScreenMessages
            .Where(m => m.UserLogged == (user is not null) && (m.BranchOfficeId is null || m.BranchOfficeId == branch))
            .OrderByDescending(m => m.BranchOfficeId.HasValue)
            .FirstOrDefault();
        if (message is null)
            return new Reply(Failed<ScreenMessageFullInformationResponseDTO>("SCREEN_MESSAGE_NOT_FOUND", "No hay mensaje de bienvenida."));
        return new Reply(new ScreenMessageFullInformationResponseDTO
        {
            Successful = true,
            Entity = new ScreenMessageFullInformationDTO
            {
                UserLogged = message.UserLogged,
                GreetingMessage = string.Format(message.GreetingMessage, user?.FirstName),
                AdditionalText = message.AdditionalText,
                ResourceUrl = message.ResourceUrl,
                GreetingsTextColor = message.GreetingsTextColor,
                AdditionalTextColor = message.AdditionalTextColor,
                OnlyDisplayImage = message.OnlyDisplayImage,
                FooterMaskColor = message.FooterMaskColor,
                FooterMaskOpacity = message.FooterMaskOpacity
            }
        });
    }

    /// <summary>The zone of the customer's address picks the app's initial tab; no address → the zone without branch office.</summary>
    private static Reply NavigationZone(Call call)
    {
        var store = call.Store;
        var addressId = call.Read<TreeZoneByCustomerAddressRequestDTO>().CustomerAddressId;
        ZoneRecord? zone;
        if (addressId == Guid.Empty)
        {
            zone = store.Data.Zones.FirstOrDefault(z => z.BranchOfficeId is null);
        }
        else
        {
            var address = store.Address(addressId);
            if (address is null)
                return new Reply(Failed<TreeZoneByCustomerAddressResponseDTO>("ADDRESS_NOT_FOUND", "La dirección no existe."));
            zone = store.Data.Zones.FirstOrDefault(z => z.Id == address.ZoneId);
        }
        if (zone is null)
            return new Reply(Failed<TreeZoneByCustomerAddressResponseDTO>("ZONE_NOT_FOUND", "La dirección no tiene zona de navegación."));
        return new Reply(new TreeZoneByCustomerAddressResponseDTO
        {
            Successful = true,
            Entity = new TreeZoneByCustomerAddressDTO { ZoneReferenceCode = zone.ReferenceCode }
        });
    }

    /// <summary>Where a code can be sent to the customer: the user's e-mail and mobile, masked, at the default address.</summary>
    private static Reply ContactInformation(Call call)
    {
        var store = call.Store;
        var customer = store.Data.Customers.FirstOrDefault(c => c.Id == call.Read<CustomerContactInformationRequestDTO>().CustomerId);
        var user = customer is null ? null : store.UserById(customer.UserId);
        if (customer is null || user is null)
            return new Reply(Failed<CustomerContactInformationCollectionResponseDTO>("CUSTOMER_NOT_FOUND", "No encontramos tus datos de contacto."));
        var addressId = store.Data.Addresses.FirstOrDefault(a => a.CustomerId == customer.Id && a.IsDefault)?.Id ?? Guid.Empty;
        return new Reply(new CustomerContactInformationCollectionResponseDTO
        {
            Successful = true,
            EntityCollection =
            [
                new() { CustomerAddressId = addressId, SendMethod = TalvoDex.Core.DTO.Enums.SendMethod.Email, Value = SecurityOperations.Mask(user.Email, 2, user.Email.IndexOf('@')) },
                new() { CustomerAddressId = addressId, SendMethod = TalvoDex.Core.DTO.Enums.SendMethod.SMS, Value = SecurityOperations.Mask(user.PhoneNumber, 0, user.PhoneNumber.Length - 3) }
            ]
        });
    }

    // ---- settings --------------------------------------------------------------------------------

    private static Reply PlatformFunctionalities(Call call)
    {
        var applyTo = PayloadObject(call).Value<string>("ApplyTo");
        return new Reply(new PlatformFunctionalityCollectionResponseDTO
        {
            Successful = true,
            EntityCollection = call.Store.Data.PlatformFunctionalities
                .Where(f => string.IsNullOrEmpty(applyTo) || f.ApplyTo.Equals(applyTo, StringComparison.OrdinalIgnoreCase))
                .Select(f => new PlatformFunctionalityDTO { Name = f.Name, Value = f.Value })
                .ToList()
        });
    }

    internal static Reply Setting(Call call, string key)
    {
        if (!call.Store.Data.Settings.TryGetValue(key, out var value))
            return new Reply(Failed<SettingsResponseDTO>("SETTING_NOT_FOUND", $"No existe el parámetro {key}."));
        return new Reply(new SettingsResponseDTO
        {
            Successful = true,
            Entity = new SettingsDTO { Id = StableId(key), Key = key, Value = value, ApplyTo = "Mobile" }
        });
    }

    private static Reply CultureSettings(Call call)
    {
        var culture = call.Store.Data.Culture;
        return new Reply(new CultureSettingsResponse { ClientRequestDateTime = call.Request.DateTime }, Culture: new CultureSetting
        {
            Name = culture.Name, Country = culture.Country, CountryName = culture.CountryName, FlagUlr = culture.FlagUlr,
            CurrencyFormat = culture.CurrencyFormat, DateFormat = culture.DateFormat, Enabled = culture.Enabled, Settings = new Container()
        });
    }

    private static Reply UILabels(Call call) => new(new UIStoreSettingCollectionResponseDTO
    {
        Successful = true,
        EntityCollection = call.Store.Data.UILabels.Select(l => new UIStoreSettingDTO { Key = l.Key, Value = l.Value }).ToList()
    });

    /// <summary>The labels of the account menu, keyed as the app names them (LabelsInMyAccountModuleEnum).</summary>
    private static Reply AccountLabels(Call call) => new(new SettingsCollectionResponseDTO
    {
        Successful = true,
        EntityCollection = call.Store.Data.AccountLabels
            .Select(l => new SettingsDTO { Key = Enum.Parse<TalvoDex.Core.Shared.Enums.LabelsInMyAccountModuleEnum>(l.Key).ToString(), Value = l.Value }).ToList()
    });

    /// <summary>Compares the device's app version with the seed's minimum and latest versions for its platform.</summary>
    private static Reply ValidateUserUpdate(Call call)
    {
        var device = call.Read<AppVersionValidationRequestDTO>().DeviceInformation;
        var platform = device?.OsName?.Contains("ios", StringComparison.OrdinalIgnoreCase) == true ? "iOS" : "Android";
        var versions = call.Store.Data.AppVersions.FirstOrDefault(v => v.Platform == platform);
        var result = new AppVersionValidationDTO();
        if (versions is not null && Version.TryParse(device?.AppVersion, out var reported))
        {
            var current = Full(reported);
            var minimum = Full(Version.Parse(call.Store.MinimumAppVersion ?? versions.MinimumVersion));
            var latest = new[] { minimum, Full(Version.Parse(versions.LatestVersion)) }.Max()!;
            result.MustUpdate = current < minimum;
            result.ShowMessage = result.MustUpdate || current < latest;
            result.UpdateText = result.MustUpdate
                ? $"Tu versión {current.ToString(3)} ya no es compatible. Actualiza a la versión {latest.ToString(3)} para seguir comprando."
                : result.ShowMessage ? $"Hay una nueva versión ({latest.ToString(3)}) disponible." : "";
            result.ButtonText = result.MustUpdate ? "Continuar" : "Más tarde";
            result.StoreInformationCollection.Add(new AppVersionStoreInformationDTO { ImageUrl = versions.ImageUrl, StoreUrl = versions.StoreUrl });
        }
        return new Reply(new AppVersionValidationResponseDTO { Successful = true, Entity = result });
    }

    /// <summary>"1.0" and "1.0.0" are the same version.</summary>
    private static Version Full(Version v) => new(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0));

    private static Reply DefaultBranchOffice(Call call)
    {
        var branch = call.Store.Data.BranchOffices.FirstOrDefault(b => b.IsDefault);
        if (branch is null)
            return new Reply(Failed<BranchOfficeDefaultResponseDTO>("BRANCH_OFFICE_NOT_FOUND", "No hay sede por defecto."));
        return new Reply(new BranchOfficeDefaultResponseDTO
        {
            Successful = true,
            Entity = new BranchOfficeDTO { Id = branch.Id, Name = branch.Name, Description = branch.Description, Identification = branch.Code, AlternativeName = branch.AlternativeName }
        });
    }

    private static Reply ClientMessages(Call call) => new(new ClientMessageCollectionResponseDTO
    {
        Successful = true,
        EntityCollection = call.Store.Data.ClientMessages
            .Select(m => new ClientMessageDTO { MessageType = m.MessageType, Title = m.Title, Subtitle = m.Subtitle, Message = m.Message }).ToList()
    });

    // ---- the logged-in customer ------------------------------------------------------------------

    private static Reply CustomerFullInfo(Call call) => ForCustomer(call, (session, user, customer) =>
    {
        var store = call.Store;
        var branches = call.Read<CustomerActiveInformationRequestDTO>().BranchOfficeIdCollection ?? new List<Guid>();
        var addresses = store.Data.Addresses
            .Where(a => a.CustomerId == customer.Id && (branches.Count == 0 || branches.Contains(a.BranchOfficeId)))
            .Select(a => new CustomerAddressInformationDTO
            {
                Id = a.Id, ReferenceCode = a.ReferenceCode, Name = a.Name, Description = $"{a.Street}, {a.Neighborhood}", Address = a.Street,
                PhoneNumber = user.PhoneNumber, MobileNumber = user.PhoneNumber, Email = user.Email, CustomerId = customer.Id,
                BranchOfficeId = a.BranchOfficeId, BranchOfficeName = store.Data.BranchOffices.FirstOrDefault(b => b.Id == a.BranchOfficeId)?.Name,
                IsMain = a.IsDefault, Principal = a.IsDefault, IsEditable = true, HasCredit = customer.CreditLimit > 0, CustomerGroup = customer.CustomerGroup,
                IsLocked = customer.Blocked, City = new CityDTO { Name = a.City }, State = new StateDTO { Name = a.State }
            }).ToList();
        return new CustomerActiveInformationResponseDTO
        {
            Successful = true,
            Entity = new CustomerActiveInformationDTO
            {
                BasicInformation = new CustomerInformationDTO
                {
                    Id = customer.Id, UserId = user.Id, Identification = customer.DocumentNumber, FirstName = user.FirstName,
                    IdentificationType = SignUpOperations.ToDTO(SignUpOperations.DocumentType(store, Guid.Empty, customer.DocumentType)),
                    LastName = user.LastName, CompoundName = customer.BusinessName, Email = user.Email, PhoneNumber = user.PhoneNumber,
                    SystemDefId = session.SystemDefId, BusinessUnitName = customer.BusinessName, IsLocked = customer.Blocked,
                    HasQuota = customer.CreditLimit > 0, ImageBaseUrl = store.Setting("ImageBaseUrl"),
                    TermsAndConditions = user.TermsAcceptedAt, ReceivePromotionalCommunications = user.ReceivePromotionalCommunications
                },
                Addresses = addresses,
                RelatedSellers = new List<CustomerInformationSellerRelatedDTO>()
            }
        };
    });

    /// <summary>The customer's saved cart for the address, or for no address while the customer has none (kept by
    /// StoreCart.RecalculateStoreCart), priced again in CartOperations.</summary>
    private static Reply SavedCart(Call call) => ForCustomer(call, (session, user, customer) =>
    {
        var store = call.Store;
        var request = call.Read<StoreCartGetSavedRequestDTO>();
        var address = request.CustomerAddressId == Guid.Empty
            ? store.Data.Addresses.FirstOrDefault(a => a.CustomerId == customer.Id && a.IsDefault)
            : store.Address(request.CustomerAddressId);
        if (address is null ? CartOperations.DefaultAddress(store, customer) is not null : address.CustomerId != customer.Id)
            return Failed<StoreCartGetSavedResponseDTO>("ADDRESS_NOT_FOUND", "La dirección no pertenece al cliente.");
        var addressId = address?.Id ?? Guid.Empty; // a customer without any address has one cart, under no address
        var cart = store.Data.Carts.FirstOrDefault(c => c.CustomerId == customer.Id && c.AddressId == addressId);
        if (cart is null)
        {
            cart = new CartRecord { Id = Guid.NewGuid(), CustomerId = customer.Id, AddressId = addressId };
            cart.ClientCartId = "cart-" + cart.Id.ToString("N")[..8];
            store.Data.Carts.Add(cart);
        }
        return new StoreCartGetSavedResponseDTO { Successful = true, Entity = CartOperations.Saved(store, cart) };
    });
}
