/*
 * Keeps the customer's selected delivery address and branch office in static fields backed by MAUI
 * Preferences as JSON, and raises events when either one changes. The address is stored under a
 * key built from the logged-in user's id, so with no account, address reads find nothing and
 * return a blank DTO. The branch office is stored under one fixed key; with an account, it is
 * checked against the account's own branch offices, and without one the stored value is used as it
 * is. The remaining pairs of methods save small objects under fixed keys, removing the key when
 * given null and returning null when nothing is stored.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.IoC;
using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Entity;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Storage;

namespace TalvoDex.Mobile.Services.Helpers;

/// <summary>
/// Handlers receive the branch office that was set and the source string the caller passed to the
/// setter.
/// </summary>
public delegate void BranchOfficeChangedEventHandler(BranchOfficeChangedArgs args);
public delegate void AddressChangedEventHandler(AddressChangedArgs args);
public delegate void AddressClearedEventHandler();

public static class CustomerHelper
{
    /// <summary>
    /// Preference key for the selected branch office JSON; it has no user part, so the same stored
    /// value is read whether or not an account is logged in.
    /// </summary>
    private const string _SETTINGSAPP = "EMOTION-SETTINGSAPP";
    /// <summary>
    /// Prefix for the address key; GetAddressCacheKeyAsync appends the user id, so each user keeps
    /// a separate stored address.
    /// </summary>
    private const string _ADDRESSSETTINGSAPP = "ADDRESSSETTINGSAPPKEY";
    private const string _UNREGISTEREDUSERLOCATIONSETTINGSAPP = "UNREGISTEREDUSERLOCATIONSETTINGSAPP";
    private const string _CONSULTINGUSERVALIDATESETTINGSAPP = "CONSULTINGUSERVALIDATESETTINGSAPP";
    private const string _UPDATECUSTOMERINFORMATIONSETTINGSAPP = "UPDATECUSTOMERINFORMATIONSETTINGSAPP";
    /// <summary>
    /// In-memory copy of the current address; while it is null, GetAddressAsync reloads the address
    /// from Preferences or the customer cache.
    /// </summary>
    private static CustomerAddressInformationDTO? _address = null;
    /// <summary>
    /// Last branch office persisted here; SetBranchOffice compares its Id to skip repeated writes
    /// and events.
    /// </summary>
    private static BranchOffice _backedBranchOffice = new BranchOffice();

    public static event BranchOfficeChangedEventHandler? BranchOfficeChanged;
    public static event AddressChangedEventHandler? AddressChanged;
    public static event AddressClearedEventHandler? AddressCleared;

    /// <summary>
    /// Only the in-memory copy is dropped and the stored JSON stays, so the next GetAddressAsync
    /// reloads it; AddressCleared is raised only when requiredEvent is true.
    /// </summary>
    public static void ClearAddress(bool requiredEvent = false)
    {
        _address = null;
        if (requiredEvent)
        {
            AddressCleared?.Invoke();
        }
    }

    /// <summary>
    /// Matches the stored address to the fresh customer data. If its Id is still among the
    /// customer's addresses, the customer's copy is saved and AddressChanged is raised. If not,
    /// only the in-memory copy is cleared, with no event. Nothing happens when nothing is stored or
    /// the customer has no addresses.
    /// </summary>
    public static async Task SyncAddressAsync(CustomerActiveInformationDTO customer)
    {
        var addressCacheKey = await GetAddressCacheKeyAsync();
        // With no logged-in account the key is empty, Preferences is not read, and the address
        // counts as absent.
        var customerAddressJson = !addressCacheKey.IsNullOrEmpty() ? Preferences.Get(addressCacheKey, string.Empty) : string.Empty;
        if (!customerAddressJson.IsNullOrEmpty()
            && customer.Addresses.Any())
        {
            var backedAddress = customerAddressJson.FromJSON<CustomerAddressInformationDTO>();
            // The match is by Id only, so the customer's current copy replaces whatever other
            // fields were stored.
            var customerAddress = customer.Addresses.Where(a => a.Id.Equals(backedAddress.Id)).FirstOrDefault();
            if (customerAddress is null)
            {
                ClearAddress();
            }
            else
            {
                await SetAddressAsync(customerAddress);
            }
        }
    }

    /// <summary>
    /// Returns the cached address, or else loads it. Stored JSON is used only if the cached
    /// customer still has an address with that Id. With nothing stored, it falls back to the
    /// customer's first address. Blank DTOs returned here do not set _address, so the next call
    /// tries again. Any exception is reported to App Center Crashes and gives a blank DTO.
    /// </summary>
    public static async Task<CustomerAddressInformationDTO> GetAddressAsync()
    {
        try
        {
            if (_address is null) //Get current address
            {
                var addressCacheKey = await GetAddressCacheKeyAsync();
                var customerAddressJson = !addressCacheKey.IsNullOrEmpty()? Preferences.Get(addressCacheKey, string.Empty):string.Empty;
                // The customer may be null; the null-conditional chain below leaves
                // customerAddress null in that case.
                var customer = DependencyLocator.GetInstance<ICustomerCacheService>().Get();
                var customerAddress = customer?.Addresses?.FirstOrDefault();
                if (customerAddressJson.IsNullOrEmpty())
                {
                    if (customerAddress is null)
                    {
                        return new CustomerAddressInformationDTO();
                    }

                    await SetAddressAsync(customerAddress);
                }
                else
                {
                    var backedAddress = customerAddressJson.FromJSON<CustomerAddressInformationDTO>();
                    // Unlike SyncAddressAsync, the stored copy is kept here, not the customer's
                    // version of the same Id.
                    if (customer.IsNotNull() && customer.Addresses.IsNotNull() && customer.Addresses.Any(a => a.Id.Equals(backedAddress.Id)))
                    {
                        customerAddress = backedAddress;
                    }
                    else
                    {
                        // Removes the stale entry so the next call falls back to the customer's
                        // first address.
                        Preferences.Remove(addressCacheKey);
                        return new CustomerAddressInformationDTO();
                    }

                    // Loading also rewrites the same JSON and raises AddressChanged.
                    await SetAddressAsync(customerAddress);
                }
            }
            return _address;
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex, new Dictionary<string, string>{{
                    "CustomerHelper", "GetAddressAsync" }
                 });
            return new CustomerAddressInformationDTO();
        }
    }

    /// <summary>
    /// A null address is ignored. Otherwise the JSON is written under the current account's key,
    /// the field is updated, and AddressChanged is raised on every call, even for an unchanged
    /// address.
    /// </summary>
    public static async Task SetAddressAsync(CustomerAddressInformationDTO address, string source = "")
    {
        if (address is null)
        {
            return;
        }
        var custommerAddressJson = address.ToJSON();
        Preferences.Set(await GetAddressCacheKeyAsync(), custommerAddressJson);
        _address = address;
        AddressChanged?.Invoke(new AddressChangedArgs { Address = address, Source = source });
    }

    /// <summary>
    /// With no account, the list holds at most the single stored branch office. With an account, it
    /// is the user's list, or an empty one if that is null.
    /// </summary>
    public static async Task<BranchOfficeCollection> GetBranchOfficesAsync()
    {
        var account = await DependencyLocator.GetInstance<ISecurityService>().GetAccountAsync();

        BranchOfficeCollection branchOffices = new();
        if (account == null)
        {
            var selectedBranchOfficeJson = Preferences.Get(_SETTINGSAPP, string.Empty);
            if (selectedBranchOfficeJson.IsNullOrEmpty())
            {
                return new BranchOfficeCollection();
            }
            var selectedBranchOfficeBackup = selectedBranchOfficeJson.FromJSON<BranchOffice>();
            branchOffices.Add(selectedBranchOfficeBackup);
            return branchOffices;
        }
        branchOffices = account.User.BranchOffices ?? new BranchOfficeCollection();
        return branchOffices;
    }

    /// <summary>
    /// With no account, the stored office is returned without checks. With an account, an empty
    /// store or a stored Id missing from the account's list falls back to the account's first
    /// office, which is then persisted. A stored office whose account copy serializes differently
    /// is replaced by that copy. Errors go to Crashes and Trace and give a blank office.
    /// </summary>
    public static async Task<BranchOffice> GetBranchOfficeAsync()
    {
        try
        {
            var account = await DependencyLocator.GetInstance<ISecurityService>().GetAccountAsync();
            if (account == null)
            {
                var savedBranchOfficeJson = Preferences.Get(_SETTINGSAPP, string.Empty);
                if (savedBranchOfficeJson.IsNullOrEmpty())
                {
                    return new BranchOffice();
                }

                return savedBranchOfficeJson.FromJSON<BranchOffice>();
            }
            BranchOfficeCollection branchOffices = account.User.BranchOffices ?? new BranchOfficeCollection();
            var selectedBranchOffice = new BranchOffice();
            var backedBranchOfficeJson = Preferences.Get(_SETTINGSAPP, string.Empty);
            if (backedBranchOfficeJson.IsNullOrEmpty())
            {
                selectedBranchOffice = branchOffices.FirstOrDefault() ?? new BranchOffice();
                // If the account has no offices this passes a blank office, which SetBranchOffice
                // treats as a request to remove the stored key.
                SetBranchOffice(selectedBranchOffice);
                return selectedBranchOffice;
            }

            selectedBranchOffice = backedBranchOfficeJson.FromJSON<BranchOffice>();
            var backedBranchOffice = branchOffices.FirstOrDefault(bo => bo.Id.Equals(selectedBranchOffice.Id));
            if (backedBranchOffice is null)
            {
                selectedBranchOffice = branchOffices.FirstOrDefault() ?? new BranchOffice();
                SetBranchOffice(selectedBranchOffice);
            }
            else if (!backedBranchOffice.ToJSON().Equals(backedBranchOfficeJson))
            {
                selectedBranchOffice=backedBranchOffice;
                SetBranchOffice(backedBranchOffice);
            }

            // Also covers the path where the stored JSON already matched and no setter ran,
            // keeping the Id comparison in SetBranchOffice accurate.
            _backedBranchOffice = selectedBranchOffice;
            return selectedBranchOffice;
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex, new Dictionary<string, string>{{
                    "CustomerHelper", "GetBranchOfficeAsync" }
                 });
            System.Diagnostics.Trace.WriteLine("CustomerHelper : " + ex.Message);
            return new BranchOffice();
        }
    }

    /// <summary>
    /// Looks the office up by the text GetBranchOfficeDescription builds, so strings from
    /// GetBranchOfficeDescriptionsAsync match. No match passes null, which removes the stored
    /// office; an empty description does nothing.
    /// </summary>
    public static async Task SetBranchOfficeAsync(string branchOfficeDescription, string source = "")
    {
        if (branchOfficeDescription.IsNullOrEmpty())
        {
            return;
        }
        var account = await DependencyLocator.GetInstance<ISecurityService>().GetAccountAsync();
        var branchOffices = account is null ? await GetBranchOfficesAsync() : account.User.BranchOffices;
        var branchOffice = branchOffices?.FirstOrDefault(bo => branchOfficeDescription.Equals(GetBranchOfficeDescription(bo)));
        SetBranchOffice(branchOffice, source);
    }

    /// <summary>
    /// A null office or one with Guid.Empty as Id clears the stored office without an event. An
    /// office with the same Id as the current one is neither written nor announced, even if other
    /// fields differ. Otherwise it is persisted, remembered, and BranchOfficeChanged is raised.
    /// </summary>
    public static void SetBranchOffice(BranchOffice branchOffice, string source = "")
    {
        if (branchOffice is null || branchOffice.Id.Equals(Guid.Empty))
        {
            Preferences.Remove(_SETTINGSAPP);
            _backedBranchOffice = new BranchOffice();
            return;
        }

        if (_backedBranchOffice.Id.Equals(branchOffice.Id))
        {
            return;
        }

        Preferences.Set(_SETTINGSAPP, branchOffice.ToJSON());
        _backedBranchOffice = branchOffice;
        BranchOfficeChanged?.Invoke(new BranchOfficeChangedArgs { BranchOffice = branchOffice, Source = source });
    }

    public static async Task<ObservableList<string>> GetBranchOfficeDescriptionsAsync()
    {
        var branchOffices = await GetBranchOfficesAsync();
        // The order follows GetBranchOfficesAsync, so these strings are the ones
        // SetBranchOfficeAsync matches against.
        var branchOfficeDescriptions = branchOffices.Select(bo => GetBranchOfficeDescription(bo));
        return new ObservableList<string>(branchOfficeDescriptions);
    }

    public static async Task<string> GetBranchOfficeDescriptionAsync()
    {
        var branchOffice = await GetBranchOfficeAsync();
        return GetBranchOfficeDescription(branchOffice);
    }

    /// <summary>
    /// AlternativeName wins when set; otherwise Name "North" and Description "Main" give
    /// "North-Main". Null gives an empty string, which SetBranchOfficeAsync ignores.
    /// </summary>
    private static string GetBranchOfficeDescription(BranchOffice? branchOffice)
    {
        if (branchOffice is null)
        {
            return string.Empty;
        }
        if (!branchOffice.AlternativeName.IsNullOrEmpty())
        {
            return branchOffice.AlternativeName;
        }

        return $"{branchOffice.Name}-{branchOffice.Description}";
    }

    /// <summary>
    /// Null removes the key; GetUnregisteredUserLocation then returns null because the stored
    /// string is empty.
    /// </summary>
    public static void SetUnregisteredUserLocation(UnregisteredUserLocation unregisteredUserLocation)
    {
        if (unregisteredUserLocation is null) 
        {
            Preferences.Remove(_UNREGISTEREDUSERLOCATIONSETTINGSAPP);
            return;
        }

        Preferences.Set(_UNREGISTEREDUSERLOCATIONSETTINGSAPP, unregisteredUserLocation.ToJSON());
    }

    public static UnregisteredUserLocation GetUnregisteredUserLocation()
    {
        string unregisteredUserLocation = Preferences.Get(_UNREGISTEREDUSERLOCATIONSETTINGSAPP, string.Empty);
        if (unregisteredUserLocation.IsNullOrEmpty()) 
        {
            return null;
        }
        return unregisteredUserLocation.FromJSON<UnregisteredUserLocation>();
    }

    /// <summary>
    /// Same store-or-remove pattern as the location above, under its own key.
    /// </summary>
    public static void SetConsultingUserValidate(ConsultingUserValidate consultingUserValidate)
    {
        if (consultingUserValidate is null)
        {
            Preferences.Remove(_CONSULTINGUSERVALIDATESETTINGSAPP);
            return;
        }
        Preferences.Set(_CONSULTINGUSERVALIDATESETTINGSAPP, consultingUserValidate.ToJSON());
    }

    public static ConsultingUserValidate GetConsultingUserValidate()
    {
        var seargValidate = Preferences.Get(_CONSULTINGUSERVALIDATESETTINGSAPP, string.Empty);
        if (seargValidate.IsNullOrEmpty())
        {
            return null;
        }
        return seargValidate.FromJSON<ConsultingUserValidate>();
    }

    /// <summary>
    /// Null removes the stored request, so GetUpdateCustomerInformationRequest then returns null.
    /// </summary>
    public static void SetUpdateCustomerInformationRequest(UpdateCustomerInformationRequest updateCustomerInformation)
    {
        if (updateCustomerInformation is null)
        {
            Preferences.Remove(_UPDATECUSTOMERINFORMATIONSETTINGSAPP);
            return;
        }
        Preferences.Set(_UPDATECUSTOMERINFORMATIONSETTINGSAPP, updateCustomerInformation.ToJSON());
    }

    public static UpdateCustomerInformationRequest GetUpdateCustomerInformationRequest()
    {
        var updateCustomerInformation = Preferences.Get(_UPDATECUSTOMERINFORMATIONSETTINGSAPP, string.Empty);
        if (updateCustomerInformation.IsNullOrEmpty())
        {
            return null;
        }
        return updateCustomerInformation.FromJSON<UpdateCustomerInformationRequest>();
    }

    /// <summary>
    /// Sets both values together. An invalid office clears the stored office and leaves the address
    /// untouched. When the Id equals the current one, only the address is set through
    /// SetAddressAsync. Otherwise both are written before BranchOfficeChanged and then
    /// AddressChanged are raised.
    /// </summary>
    public static async Task SetBranchOfficeAndAddressAsync(BranchOffice branchOffice, CustomerAddressInformationDTO address, string source = "")
    {
        if (branchOffice is null || branchOffice.Id.Equals(Guid.Empty))
        {
            Preferences.Remove(_SETTINGSAPP);
            _backedBranchOffice = new BranchOffice();
            return;
        }

        if (_backedBranchOffice.Id.Equals(branchOffice.Id))
        {
            await SetAddressAsync(address, source);
            return;
        }

        var custommerAddressJson = address.ToJSON();
        var addressCacheKey = await GetAddressCacheKeyAsync();
        Preferences.Set(_SETTINGSAPP, branchOffice.ToJSON());
        Preferences.Set(addressCacheKey, custommerAddressJson);
        _address = address;
        _backedBranchOffice = branchOffice;

        BranchOfficeChanged?.Invoke(new BranchOfficeChangedArgs { BranchOffice = branchOffice, Source = source });
        AddressChanged?.Invoke(new AddressChangedArgs { Address = address, Source = source });
    }

    /// <summary>
    /// Reads storage directly, bypassing _address and without checking the Id against the
    /// customer's addresses; gives a blank DTO when nothing is stored or no account is logged in.
    /// </summary>
    public static async Task<CustomerAddressInformationDTO> GetAddressFromPreferencesAsync()
    {
        var addressCacheKey = await GetAddressCacheKeyAsync();
        var customerAddressJson = !addressCacheKey.IsNullOrEmpty() ? Preferences.Get(addressCacheKey, string.Empty) : string.Empty;
        return customerAddressJson.IsNullOrEmpty() ? new CustomerAddressInformationDTO() : customerAddressJson.FromJSON<CustomerAddressInformationDTO>();
    }
    /// <summary>
    /// Returns an empty string when there is no account or user, and callers check for it before
    /// reading Preferences; otherwise the key is the prefix followed by the user's Id.
    /// </summary>
    private static async Task<string> GetAddressCacheKeyAsync()
    {
        var account = await DependencyLocator.GetInstance<ISecurityService>().GetAccountAsync();
        if (account is null || account.User is null)
        { return string.Empty; }
        return $"{_ADDRESSSETTINGSAPP}{account.User.Id}";
    }
}
