// Tests of the TalvoDex backend stand-in for this project (not the real backend): "Mis Direcciones" and the consents of
// "Mi Cuenta" and the contact means of "Mis Tarjetas", called the way AddressFormViewModel, AddressesViewModelBase,
// MyAccountViewModel and MyCreditCardsViewModel call them. They use
// the customer C-1006 (datos@talvodex.co), and C-1005 (compras@talvodex.co) only for refusals that change nothing.
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy;
using TalvoDex.Core.DTO;
using Xunit;
using Ops = TalvoDex.Core.Shared.OperationNames;

namespace TalvoDexServer.Tests;

public class AccountTests
{
    private static readonly Guid CarolinasStore = Guid.Parse("c0000002-0000-4000-8000-000000005001");
    private static readonly Guid Cafeteria = Guid.Parse("c0000002-0000-4000-8000-000000005005");
    private static readonly Guid Bogota = Guid.Parse("c0000021-0000-4000-8000-000000011001");
    private static readonly Guid Chapinero = Guid.Parse("c0000022-0000-4000-8000-000000000001");

    private static async Task<OperationProxy> LoggedInAsync(string user)
    {
        var security = await StandIn.NewSecurityServiceAsync();
        await security.AuthenticateAsync(ApiHelper.GetLoginRequest(user, "TalvoDex2026!"));
        return new OperationProxy(security);
    }

    private static async Task<T> CallAsync<T>(OperationProxy proxy, string operation, object? request) where T : class
    {
        var response = await proxy.ExecuteOperationAsync<T>(ApiHelper.GetNewApiRequest(operation, request));
        Assert.Null(response.Data.Error);
        return response.Data.Payload;
    }

    private static async Task<CustomerActiveInformationDTO> FullInfoAsync(OperationProxy proxy) =>
        (await CallAsync<CustomerActiveInformationResponseDTO>(proxy, Ops.CustomerActiveInformation.GetFullInfo, new CustomerActiveInformationRequestDTO())).Entity;

    [Fact]
    public async Task AnAddressWithoutCity_IsRefused_AndAValidOneIsKeptAsTheMainAddressAndListed()
    {
        var proxy = await LoggedInAsync("datos@talvodex.co");
        var customerId = (await FullInfoAsync(proxy)).BasicInformation.Id;
        CustomerAddressRequestDTO Request(Guid cityId) => new()
        {
            CustomerId = customerId, CityId = cityId, NeighborhoodId = Chapinero, Address = "Calle 63 #9-40 @Bogotá @Oficina 201", AddressName = "Oficina", IsMain = true
        };

        var withoutCity = await CallAsync<CustomerAddressResponseDTO>(proxy, Ops.CustomerManaged.ManageCustomerAddress, Request(Guid.Empty));
        var saved = await CallAsync<CustomerAddressResponseDTO>(proxy, Ops.CustomerManaged.ManageCustomerAddress, Request(Bogota));
        var listed = await CallAsync<GetAddressCollectionResponseDTO>(proxy, Ops.CustomerAddressManager.GetAddressesByCustomerId,
            new GetAddressRequestDTO { CustomerId = customerId, ShowIn = "UIModules_MyAddress" });
        var fullInfo = await FullInfoAsync(proxy);

        Assert.Equal((false, "ADDRESS_CITY_REQUIRED"), (withoutCity.Successful, withoutCity.ErrorCode));
        Assert.Contains("ciudad", withoutCity.UserMessage);
        Assert.True(saved.Successful, saved.UserMessage);
        Assert.Equal([("Minimercado", false), ("Oficina", true)], listed.EntityCollection.Select(a => (a.Name, a.IsMain!.Value)));
        var office = Assert.Single(listed.EntityCollection, a => a.Id == saved.Entity.Id);
        Assert.Equal(("Calle 63 #9-40, Oficina 201", "Chapinero", "Bogotá", "Cundinamarca", "Bogotá"),
            (office.Address, office.Neighborhood.Name, office.City.Name, office.State.Name, office.BranchOfficeName));
        Assert.Equal(["UIModules_MyAddress_Edit", "UIModules_MyAddress_Delete"], listed.AvailableCommandByUIModules.Select(c => c.Module));
        Assert.Contains(fullInfo.Addresses, a => a.Id == office.Id && a.IsMain == true);

        var deleted = await CallAsync<DeleteCustomerAddressResponseDTO>(proxy, Ops.CustomerManaged.DeleteCustomerAddress, new CustomerAddressRequestDTO { Id = office.Id });
        Assert.True(deleted.Successful, deleted.UserMessage);
        Assert.True(Assert.Single((await FullInfoAsync(proxy)).Addresses).IsMain);
    }

    [Fact]
    public async Task DeletingAnotherCustomersAddress_OrTheLastOne_IsRefused()
    {
        var proxy = await LoggedInAsync("compras@talvodex.co");

        var others = await CallAsync<DeleteCustomerAddressResponseDTO>(proxy, Ops.CustomerManaged.DeleteCustomerAddress, new CustomerAddressRequestDTO { Id = CarolinasStore });
        var last = await CallAsync<CustomerFactoryResponseDTO>(proxy, Ops.CustomerAddressManager.DeleteAddress, new CustomerFactoryRequestDTO { CustomerAddressId = Cafeteria });

        Assert.Equal((false, "La dirección no existe o no es tuya."), (others.Successful, others.UserMessage));
        Assert.Equal((false, "ADDRESS_NOT_DELETED"), (last.Successful, last.ErrorCode));
        Assert.Contains("única dirección", last.UserMessage);
        Assert.Contains((await FullInfoAsync(proxy)).Addresses, a => a.Id == Cafeteria);
    }

    [Fact]
    public async Task TheConsentsSaved_AreReadBackAtTheNextLogin()
    {
        var proxy = await LoggedInAsync("datos@talvodex.co");
        var customerId = (await FullInfoAsync(proxy)).BasicInformation.Id;

        var terms = await CallAsync<UserAccountResponseDTO>(proxy, Ops.CustomerManaged.UpdateAcceptTerms, new UserAccountRequestDTO { CustomerId = customerId, ClientIpaddress = "[]" });
        var promotions = await CallAsync<UserAccountResponseDTO>(proxy, Ops.CustomerManaged.UpdateReceivePromotionalCommunications,
            new UserAccountRequestDTO { CustomerId = customerId, ReceivePromotionalCommunications = true });
        var again = (await FullInfoAsync(await LoggedInAsync("datos@talvodex.co"))).BasicInformation;

        Assert.True(terms.Successful && promotions.Successful, terms.Message + promotions.Message);
        Assert.Equal(DateTime.Today, again.TermsAndConditions?.Date);
        Assert.True(again.ReceivePromotionalCommunications);
    }

    [Fact]
    public async Task TheContactMeansSaved_AreReadBackInTheCustomersInformation_AndAnotherUsersEmailIsRefused()
    {
        var proxy = await LoggedInAsync("datos@talvodex.co");
        Task<CustomerActiveInformationContactMeansSaveChangesResponseDTO> SaveAsync(string email) =>
            CallAsync<CustomerActiveInformationContactMeansSaveChangesResponseDTO>(proxy, Ops.CustomerActiveInformation.UpdateContactMeans,
                new CustomerActiveInformationContactMeansSaveChangesRequestDTO { Email = email });

        var taken = await SaveAsync("cliente@talvodex.co");
        var saved = await SaveAsync("Lucia.Datos@talvodex.co");
        var email = (await FullInfoAsync(proxy)).BasicInformation.Email;
        await SaveAsync("datos@talvodex.co");

        Assert.False(taken.Successful);
        Assert.True(saved.Successful, saved.Message);
        Assert.Equal("lucia.datos@talvodex.co", email);
    }
}
