// TalvoDex backend stand-in for this project (not the real TalvoDex backend): "Mi Cuenta" (quota, positive balance,
// consents) and "Mis Direcciones" (list, save, delete) of the logged-in customer, plus the lookups of the address form
// (states, cities, neighbourhoods, street types, branch offices), answered from the seed in TalvoDex.Core.DTO types.
using TalvoDex.Core.DTO;
using static TalvoDexServer.CheckoutOperations;
using static TalvoDexServer.StartOperations;
using Ops = TalvoDex.Core.Shared.OperationNames;

namespace TalvoDexServer;

/// <summary>
/// Register maps operation names to handlers that read the request from the Call, go through
/// WithCustomer or ForCustomer to obtain the caller's user and customer, and answer from
/// call.Store.Data. Own matches an address by both its id and the customer's id, so an address of
/// another customer gets the NotYours error. The lookups read the lists unchanged; states, cities
/// and neighbourhoods are sorted by name. Save and Delete change the data in place: a new address
/// takes the next DIR- reference number, carts follow the address they belong to, and the main flag
/// moves between the customer's addresses. ToDTO joins an address to its state, city and
/// neighbourhood by their names.
/// </summary>
public static class AccountOperations
{
    private const string NotYours = "La dirección no existe o no es tuya.";

    public static void Register(IDictionary<string, Func<Call, Reply>> handlers)
    {
        handlers[Ops.CustomerManaged.GetCustomerRouteByAddress] = call => WithCustomer(call, new CustomerRouteDTO(), (_, customer) => Route(call, customer));
        handlers[Ops.CustomerManaged.PositiveBalance] = call => ForCustomer(call, (_, _, customer) => PositiveBalance(call, customer));
        handlers[Ops.CustomerManaged.UpdateAcceptTerms] = call => WithCustomer(call, new UserAccountResponseDTO { ErrorCode = SecurityOperations.InvalidToken }, (user, customer) => Consent(call, user, customer, terms: true));
        handlers[Ops.CustomerManaged.UpdateReceivePromotionalCommunications] = call => WithCustomer(call, new UserAccountResponseDTO { ErrorCode = SecurityOperations.InvalidToken }, (user, customer) => Consent(call, user, customer, terms: false));
        handlers[Ops.CustomerAddressManager.GetAddressesByCustomerId] = call => ForCustomer(call, (_, user, customer) => Addresses(call, user, customer));
        handlers[Ops.CustomerAddressManager.DeleteAddress] = call => ForCustomer(call, (_, _, customer) =>
        {
            var (ok, message) = Delete(call.Store, customer, call.Read<CustomerFactoryRequestDTO>().CustomerAddressId);
            return ok ? new CustomerFactoryResponseDTO { Successful = true, Message = message, UserMessage = message } : Failed<CustomerFactoryResponseDTO>("ADDRESS_NOT_DELETED", message);
        });
        handlers[Ops.CustomerManaged.ManageCustomerAddress] = call => ForCustomer(call, (_, user, customer) => Save(call.Store, user, customer, call.Read<CustomerAddressRequestDTO>()));
        handlers[Ops.CustomerManaged.DeleteCustomerAddress] = call => WithCustomer(call, new DeleteCustomerAddressResponseDTO(), (_, customer) =>
        {
            var (ok, message) = Delete(call.Store, customer, call.Read<CustomerAddressRequestDTO>().Id);
            return new Reply(new DeleteCustomerAddressResponseDTO { Successful = ok, Message = message, UserMessage = message });
        });
        handlers[Ops.GeographicLocation.GetAllStates] = call => new Reply(call.Store.Data.States.OrderBy(s => s.Name).Select(State).ToList());
        handlers[Ops.GeographicLocation.GetCitiesByStateId] = call =>
        {
            var stateId = call.Read<Guid>();
            return new Reply(call.Store.Data.Cities.Where(c => c.StateId == stateId).OrderBy(c => c.Name).Select(City).ToList());
        };
        handlers[Ops.GeographicLocation.GetAllNeighborhoodsByCityId] = call =>
        {
            var cityId = call.Read<NeighborhoodComboElementRequestDTO>().CityId;
            return new Reply(new NeighborhoodComboElementCollectionResponseDTO
            {
                Successful = true,
                EntityCollection = call.Store.Data.Neighborhoods.Where(n => n.CityId == cityId).OrderBy(n => n.Name)
                    .Select(n => new NeighborhoodComboElementDTO { Id = n.Id, CityId = n.CityId, Code = n.Code, Name = n.Name }).ToList()
            });
        };
        handlers[Ops.Settings.GetStreetTypes] = call => new Reply(new SignUpAddressComponentResponseDTO
        {
            Successful = true,
            StreetTypes = call.Store.Data.StreetTypes.Select(t => new RoadTypeSelectionItemDTO { Id = t.Id, Name = t.Name, Extra1 = t.Code, RequiresNomenclature = t.RequiresNomenclature }).ToList()
        });
        handlers[Ops.Admin.GetBranchOffices] = call => new Reply(call.Store.Data.BranchOffices
            .Select(b => new BranchOfficeDTO { Id = b.Id, Name = b.Name, Description = b.Description, Identification = b.Code, AlternativeName = b.AlternativeName }).ToList());
    }

    // ---- mapping ---------------------------------------------------------------------------------

    internal static StateDTO State(StateRecord s) => new() { Id = s.Id, Code = s.Code, Name = s.Name };
    internal static CityDTO City(CityRecord c) => new() { Id = c.Id, StateId = c.StateId, Code = c.Code, Name = c.Name };

    /// <summary>An address as the address lists show it and the address form edits it (state, city and neighbourhood with their ids and codes); contact data is the user's.</summary>
    internal static CustomerAddressDTO ToDTO(Store store, UserRecord user, CustomerRecord customer, AddressRecord a)
    {
        var city = store.Data.Cities.FirstOrDefault(c => c.Name == a.City);
        var state = store.Data.States.FirstOrDefault(s => s.Name == a.State);
        var neighborhood = store.Data.Neighborhoods.FirstOrDefault(n => n.CityId == city?.Id && n.Name == a.Neighborhood);
        return new CustomerAddressDTO
        {
            Id = a.Id, ReferenceCode = a.ReferenceCode, Name = a.Name, Description = $"{a.Street}, {a.Neighborhood}", Address = a.Street,
            PhoneNumber = user.PhoneNumber, MobileNumber = user.PhoneNumber, Email = user.Email, CustomerId = customer.Id, BranchOfficeId = a.BranchOfficeId,
            BranchOfficeName = store.Data.BranchOffices.FirstOrDefault(b => b.Id == a.BranchOfficeId)?.Name, IsMain = a.IsDefault, IsEditable = true,
            HasCredit = customer.CreditLimit > 0, CustomerGroup = customer.CustomerGroup, IsLocked = customer.Blocked, PositiveBalance = customer.PositiveBalance,
            State = state is null ? new StateDTO { Name = a.State } : State(state), StateCode = state?.Code,
            City = city is null ? new CityDTO { Name = a.City } : City(city), CityCode = city?.Code,
            Neighborhood = new NeighborhoodDTO { Id = neighborhood?.Id ?? Guid.Empty, CityId = city?.Id ?? Guid.Empty, Code = neighborhood?.Code, Name = a.Neighborhood },
            NeighborhoodId = neighborhood?.Id ?? Guid.Empty, NeighborhoodCode = neighborhood?.Code
        };
    }

    private static AddressRecord? Own(Store store, CustomerRecord customer, Guid id) =>
        store.Data.Addresses.FirstOrDefault(a => a.Id == id && a.CustomerId == customer.Id);

    // ---- Mi Cuenta -------------------------------------------------------------------------------

    /// <summary>The quota of the address's customer: its credit limit, and what is left after its orders on credit (CRE) that did not fail.</summary>
    private static Reply Route(Call call, CustomerRecord customer)
    {
        var address = Own(call.Store, customer, call.Read<Guid>());
        if (address is null) return new Reply(new CustomerRouteDTO(), "ADDRESS_NOT_FOUND", NotYours);
        var used = call.Store.Data.Orders.Where(o => o.CustomerId == customer.Id && o.PaymentMethod == "CRE" && !o.Status.Contains("Error")).Sum(o => o.Total);
        var available = Math.Max(customer.CreditLimit - used, 0);
        return new Reply(new CustomerRouteDTO
        {
            Id = StableId("Route:" + address.Id), CustomerId = customer.Id, CustomerAddressId = address.Id, CustomerAddressReferenceCode = address.ReferenceCode,
            Quota = customer.CreditLimit, QuotaFormatted = Money(customer.CreditLimit), AvailableQuota = available, AvailableQuotaFormatted = Money(available),
            IsLocked = customer.Blocked, PositiveBalance = customer.PositiveBalance
        });
    }

    /// <summary>The customer's positive balance (the request's Id is one of its addresses).</summary>
    private static PositiveBalanceReponseDTO PositiveBalance(Call call, CustomerRecord customer)
    {
        var addressId = call.Read<PositiveBalanceRequestDTO>().Id;
        if (addressId != Guid.Empty && Own(call.Store, customer, addressId) is null)
            return Failed<PositiveBalanceReponseDTO>("ADDRESS_NOT_FOUND", NotYours);
        return new PositiveBalanceReponseDTO
        {
            Successful = true, CustomerId = customer.Id.ToString(), Amount = customer.PositiveBalance, AmountFormatted = Money(customer.PositiveBalance)
        };
    }

    /// <summary>Accepting the terms (kept with its date, read back as BasicInformation.TermsAndConditions) or the promotions choice.</summary>
    private static Reply Consent(Call call, UserRecord user, CustomerRecord customer, bool terms)
    {
        var request = call.Read<UserAccountRequestDTO>();
        if (request.CustomerId != Guid.Empty && request.CustomerId != customer.Id)
            return new Reply(new UserAccountResponseDTO { ErrorCode = "CUSTOMER_NOT_ALLOWED", Message = "Solo puedes cambiar tus propias autorizaciones." });
        string message;
        if (terms)
        {
            user.TermsAcceptedAt ??= DateTime.Now;
            message = $"Aceptaste los términos y condiciones el {user.TermsAcceptedAt:dd/MM/yyyy}.";
        }
        else
        {
            user.ReceivePromotionalCommunications = request.ReceivePromotionalCommunications;
            message = request.ReceivePromotionalCommunications ? "Te enviaremos nuestras promociones." : "Ya no te enviaremos comunicaciones promocionales.";
        }
        return new Reply(new UserAccountResponseDTO { Successful = true, Message = message });
    }

    // ---- Mis Direcciones -------------------------------------------------------------------------

    /// <summary>The caller's addresses, with the edit and delete commands of the module asked for (ShowIn).</summary>
    private static GetAddressCollectionResponseDTO Addresses(Call call, UserRecord user, CustomerRecord customer)
    {
        var request = call.Read<GetAddressRequestDTO>();
        if (request.CustomerId != Guid.Empty && request.CustomerId != customer.Id)
            return Failed<GetAddressCollectionResponseDTO>("CUSTOMER_NOT_ALLOWED", "Solo puedes consultar tus propias direcciones.");
        return new GetAddressCollectionResponseDTO
        {
            Successful = true,
            EntityCollection = call.Store.Data.Addresses.Where(a => a.CustomerId == customer.Id).Select(a => ToDTO(call.Store, user, customer, a)).ToList(),
            AvailableCommandByUIModules = string.IsNullOrEmpty(request.ShowIn) ? new() :
            [
                new() { Module = request.ShowIn + "_Edit", Secuence = 1, TextMessage = "Editar" },
                new() { Module = request.ShowIn + "_Delete", Secuence = 2, TextMessage = "Eliminar" }
            ]
        };
    }

    /// <summary>
    /// Creates (Id empty) or updates one of the caller's addresses. The city (by id, else code) and the address are
    /// required; the neighbourhood is the city's one sent, else the name typed. The address comes as the form writes it,
    /// "street @city @complement". The office is the one of the city; a main address makes the others non-main.
    /// </summary>
    internal static CustomerAddressResponseDTO Save(Store store, UserRecord user, CustomerRecord customer, CustomerAddressRequestDTO request)
    {
        var address = request.Id == Guid.Empty ? null : Own(store, customer, request.Id);
        if (request.Id != Guid.Empty && address is null)
            return Failed<CustomerAddressResponseDTO>("ADDRESS_NOT_FOUND", NotYours);
        var city = store.Data.Cities.FirstOrDefault(c => request.CityId != Guid.Empty && c.Id == request.CityId)
                   ?? store.Data.Cities.FirstOrDefault(c => !string.IsNullOrWhiteSpace(request.City) && c.Code == request.City.Trim());
        if (city is null)
            return Failed<CustomerAddressResponseDTO>("ADDRESS_CITY_REQUIRED", "Debes seleccionar el departamento y la ciudad de la dirección.");
        var parts = (request.Address ?? "").Split('@', StringSplitOptions.TrimEntries);
        if (parts[0].Length == 0)
            return Failed<CustomerAddressResponseDTO>("ADDRESS_REQUIRED", "Debes escribir la dirección.");
        var neighborhood = store.Data.Neighborhoods.FirstOrDefault(n => n.CityId == city.Id && (n.Id == request.NeighborhoodId || n.Code == request.Neighborhood))?.Name
                           ?? request.NeighborhoodName?.Trim();
        if (string.IsNullOrEmpty(neighborhood))
            return Failed<CustomerAddressResponseDTO>("ADDRESS_NEIGHBORHOOD_REQUIRED", "Debes seleccionar o escribir el barrio.");

        var own = store.Data.Addresses.Where(a => a.CustomerId == customer.Id).ToList();
        if (address is null)
        {
            var number = store.Data.Addresses.Select(a => int.TryParse(a.ReferenceCode.Replace("DIR-", ""), out var n) ? n : 0).DefaultIfEmpty(5000).Max() + 1;
            address = new AddressRecord { Id = Guid.NewGuid(), CustomerId = customer.Id, ReferenceCode = $"DIR-{number}", Name = $"Dirección {own.Count + 1}" };
            store.Data.Addresses.Add(address);
            if (own.Count == 0) // the cart kept while the customer had no address becomes the first address's
                store.Data.Carts.Where(c => c.CustomerId == customer.Id && c.AddressId == Guid.Empty).ToList().ForEach(c => c.AddressId = address.Id);
        }
        var office = store.Data.BranchOffices.FirstOrDefault(b => b.City == city.Name)?.Id ?? customer.BranchOfficeId;
        if (address.ZoneId == Guid.Empty || address.BranchOfficeId != office)
            address.ZoneId = store.Data.Zones.FirstOrDefault(z => z.BranchOfficeId == office)?.Id ?? Guid.Empty;
        address.BranchOfficeId = office;
        address.Street = string.Join(", ", new[] { parts[0], parts.Length > 2 ? parts[2] : "" }.Where(p => p.Length > 0));
        address.Neighborhood = neighborhood;
        address.City = city.Name;
        address.State = store.Data.States.FirstOrDefault(s => s.Id == city.StateId)?.Name ?? "";
        if (!string.IsNullOrWhiteSpace(request.AddressName)) address.Name = request.AddressName.Trim();
        var main = request.IsMain || !own.Any(a => a != address && a.IsDefault);
        if (main) own.ForEach(a => a.IsDefault = false);
        address.IsDefault = main;

        var message = $"Guardamos tu dirección {address.Name}.";
        return new CustomerAddressResponseDTO { Successful = true, Message = message, UserMessage = message, Entity = ToDTO(store, user, customer, address) };
    }

    /// <summary>Deletes one of the caller's addresses, never the last one; the main one passes to the first left. Its kept cart goes with it.</summary>
    private static (bool Ok, string Message) Delete(Store store, CustomerRecord customer, Guid id)
    {
        var address = Own(store, customer, id);
        if (address is null) return (false, NotYours);
        var own = store.Data.Addresses.Where(a => a.CustomerId == customer.Id && a != address).ToList();
        if (own.Count == 0) return (false, "No puedes eliminar tu única dirección; agrega otra antes de eliminar esta.");
        store.Data.Addresses.Remove(address);
        store.Data.Carts.RemoveAll(c => c.AddressId == address.Id);
        if (address.IsDefault) own[0].IsDefault = true;
        return (true, $"La dirección {address.Name} fue eliminada.");
    }
}
