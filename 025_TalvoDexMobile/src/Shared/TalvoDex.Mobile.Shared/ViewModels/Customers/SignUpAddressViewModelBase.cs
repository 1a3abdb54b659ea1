/*
 * Holds the shared address and sign-up form state for the mobile view models. It loads lookup
 * lists (identification types, states, street types, Ciiu codes, fiscal responsibilities, tributes
 * and informative labels) from the injected services, and loads cities and neighborhoods for a
 * chosen state or city. It rebuilds a readable address preview after each edit of an address part.
 * The PopulateList methods fill the lists a given form needs. ValidAddressFields and
 * ValidNeighborhoodFields check the entered data, and SetAddressFormatted turns it into the
 * Address string.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Shared.Helpers;

namespace TalvoDex.Mobile.Shared.ViewModels;

/// <inheritdoc />
internal class SignUpAddressViewModelBase : PlatformViewModelBase
{
    #region Fields

    /// <summary>
    /// Services are assigned once in the constructor and are protected so derived view models can
    /// reuse them.
    /// </summary>
    protected readonly ICustomerService _customerService;
    protected readonly IGeographicLocationService _geographicLocationService;
    protected readonly ICustomerSignUpService _customerSignUpService;
    protected readonly ISettingsPublicService _settingsPublicService;

    /// <summary>
    /// Starts as null until a type is picked; _streetType does too, which is why SetAddressText
    /// checks StreetType for null.
    /// </summary>
    private IdentificationTypeDTO _identificationType;
    private RoadTypeSelectionItemDTO _streetType;

    private bool _isProcessingNeighborhoods;

    private string _complementInformativeLabel;
    private string _neighborhoodInformativeLabel;
    private string _neighborhoodNewName;
    private string _address;

    #endregion Fields

    #region Private backed properties
    /// <summary>
    /// State, City and Neighborhood start as empty DTOs rather than null, so their getters can be
    /// read before any selection. ValidNeighborhoodFields relies on this and reads Neighborhood.Id
    /// directly, where an empty Guid means nothing was picked.
    /// </summary>
    private StateDTO _state = new StateDTO();

    private CityDTO _city = new CityDTO();

    private NeighborhoodComboElementDTO _neighborhood = new NeighborhoodComboElementDTO();

    /// <summary>
    /// Address parts start as empty strings, so SetAddressText and the validators can run their
    /// string checks before the user types anything.
    /// </summary>
    private string _streetNumber = string.Empty;

    private string _sideLine = string.Empty;

    private string _sideLineNumber = string.Empty;

    private string _complement = string.Empty;

    private string _addressText = string.Empty;

    #endregion Private backed properties

    #region Constructors

    public SignUpAddressViewModelBase(
        ICustomerService customerService,
        IGeographicLocationService geographicLocationService,
        ICustomerSignUpService customerSignUpService,
        ISettingsPublicService settingsPublicService)
    {
        _customerService = customerService;
        _geographicLocationService = geographicLocationService;
        _customerSignUpService = customerSignUpService;
        _settingsPublicService = settingsPublicService;
    }

    #endregion Constructors

    #region Methods

    #region Protected methods

    /// <summary>
    /// Populates the list asynchronous.
    /// </summary>
    protected async Task PopulateListSignUpB2BAsync()
    {
        // The loads run one after another. If one throws, the remaining ones do not run, and
        // ExcecuteFuncAsync passes the exception to HandleConnectionException.
        await base.ExcecuteFuncAsync(async () =>
        {
            await GetIdentificationTypesAsync();
            await GetCiiuCodesAsync();
            await GetFiscalResponsabilities();
            await GetTributesAsync();
            await GetStatesAsync();
            await GetStreetTypesAsync();
            await GetInformativeLabels();
        }, ExceptionHandlerHelper.HandleConnectionException);
    }

    /// <summary>
    /// Populates the list asynchronous.
    /// </summary>
    protected async Task PopulateListSignUpB2CAsync()
    {
        // The B2C sign-up form only needs identification types and states, so street types, labels
        // and the tax lists are not fetched.
        await base.ExcecuteFuncAsync(async () =>
        {
            await GetIdentificationTypesAsync();
            await GetStatesAsync();
        }, ExceptionHandlerHelper.HandleConnectionException);
    }

    /// <summary>
    /// Populates the list asynchronous.
    /// </summary>
    protected async Task PopulateListBillingInfoB2CAsync()
    {
        await base.ExcecuteFuncAsync(async () =>
        {
            await GetIdentificationTypesAsync();
            await GetStatesAsync();
            await GetStreetTypesAsync();
            await GetInformativeLabels();
        }, ExceptionHandlerHelper.HandleConnectionException);
    }

    /// <summary>
    /// Populates the list asynchronous.
    /// </summary>
    protected async Task PopulateListAddressAsync()
    {
        await base.ExcecuteFuncAsync(async () =>
        {
            await GetStatesAsync();
            await GetStreetTypesAsync();
            await GetInformativeLabels();
        }, ExceptionHandlerHelper.HandleConnectionException);
    }

    /// <summary>
    /// Populates the list of identification types asynchronous.
    /// </summary>
    protected async Task GetIdentificationTypesAsync()
    {
        var identificationTypes = await _customerService.GetIdentificationTypesAsync();

        // The list is filled only while it is empty, so later populate calls keep the first loaded
        // list even though the service is called again.
        if (IdentificationTypes.Count.Equals(0))
        {
            IdentificationTypes.Clear();
            IdentificationTypes.AddRange(identificationTypes);
        }
    }

    /// <summary>
    /// Gets all States.
    /// </summary>
    protected async Task GetStatesAsync()
    {
        var states = await _geographicLocationService.GetAllStates();

        // Same rule as identification types: states are loaded into the list only once.
        if (States.Count.Equals(0))
        {
            States.Clear();
            States.AddRange(states);
        }
    }

    /// <summary>
    /// Gets all street types.
    /// </summary>
    protected async Task GetStreetTypesAsync()
    {
        var response = await _customerSignUpService.GetStreetTypesAsync(new SignUpSelectionItemsRequestDTO());
        // Unlike identification types and states, street types are replaced on every call. An
        // invalid response leaves the current list untouched.
        if (response.IsValidResponse())
        {
            StreetTypes.Clear();
            StreetTypes.AddRange(response.Data.Payload.StreetTypes);
        }
    }

    /// <summary>
    /// Gets all Cities by states id asynchronous.
    /// </summary>
    /// <param name="stateId">State id.</param>
    public async Task GetCitiesByStatesIdAsync(Guid stateId)
    {
        await base.ExcecuteFuncAsync(async () =>
        {
            // The city list is replaced for each state chosen, so it only ever holds the cities of
            // the last requested state.
            var cities = await _geographicLocationService.GetCitiesByStateIdAsync(stateId);

            Cities.Clear();
            Cities.AddRange(cities);
        }, ExceptionHandlerHelper.HandleConnectionException);
    }

    /// <summary>
    /// Gets all Neighborhoods by city id asynchronous.
    /// </summary>
    /// <param name="cityId">City id.</param>
    public async Task GetNeighborhoodsAsync(Guid cityId)
    {
        await base.ExcecuteFuncAsync(async () =>
        {
            var response = await _geographicLocationService.GetAllNeighborhoodsByCityIdAsync(new NeighborhoodComboElementRequestDTO { CityId = cityId });

            // The current pick is kept aside and the selection is reset before the list is
            // rebuilt. The pick comes back only if its Id is in the new city's list. Example: with
            // neighborhood Id A selected, loading a city whose list lacks A leaves Neighborhood as
            // an empty DTO, and ValidNeighborhoodFields then requires NeighborhoodNewName.
            var backedSelectedNeigborhood = Neighborhood is not null ? Neighborhood : new NeighborhoodComboElementDTO();
            Neighborhood = new NeighborhoodComboElementDTO();

            Neighborhoods.Clear();
            // On an invalid response the list stays empty and the selection stays reset.
            if (response.IsValidResponse())
            {
                if (response.Data.Payload.EntityCollection.Any(n => n.Id.Equals(backedSelectedNeigborhood.Id)))
                {
                    Neighborhood = backedSelectedNeigborhood;
                }

                Neighborhoods.AddRange(response.Data.Payload.EntityCollection);
            }
        }, ExceptionHandlerHelper.HandleConnectionException);
    }

    /// <summary>
    /// Gets all Ciiu codes.
    /// </summary>
    protected async Task GetCiiuCodesAsync()
    {
        var response = await _customerSignUpService.GetAllCiiuCodeAsync();
        if (response.IsValidResponse())
        {
            CiiuCodes.Clear();

            var ciiuCodeCollection = response.Data.Payload.CiiuCodeCollection;
            // A placeholder with an empty Code is inserted at index 0 of the response collection
            // itself, so it is the first item shown and no real code is preselected.
            ciiuCodeCollection.Insert(0, new CiiuCodeDTO { Code = string.Empty, Name = "Selecciona una opción" });

            CiiuCodes.AddRange(ciiuCodeCollection);
        }
    }

    /// <summary>
    /// Gets all FiscalResponsabilities.
    /// </summary>
    protected async Task GetFiscalResponsabilities()
    {
        var response = await _customerSignUpService.GetAllFiscalResponsabilityAsync();
        if (response.IsValidResponse())
        {
            FiscalResponsabilities.Clear();

            var fiscalResponsabilityCollection = response.Data.Payload.FiscalResponsabilityCollection;
            // Same placeholder pattern as the Ciiu codes: empty Code, first position.
            fiscalResponsabilityCollection.Insert(0, new FiscalResponsabilityDTO { Code = string.Empty, Name = "Selecciona una opción" });

            FiscalResponsabilities.AddRange(fiscalResponsabilityCollection);
        }
    }

    /// <summary>
    /// Gets all Tributes.
    /// </summary>
    protected async Task GetTributesAsync()
    {
        var response = await _customerSignUpService.GetAllTributeAsync();
        if (response.IsValidResponse())
        {
            Tributes.Clear();

            var tributeCollection = response.Data.Payload.TributeCollection;
            // Same placeholder pattern again for tributes.
            tributeCollection.Insert(0, new TributeDTO { Code = string.Empty, Name = "Selecciona una opción" });

            Tributes.AddRange(tributeCollection);
        }
    }

    /// <summary>
    /// Gets all informative labels.
    /// </summary>
    protected async Task GetInformativeLabels()
    {
        // The two labels are fetched independently. An invalid first response does not stop the
        // second request; it only leaves ComplementInformativeLabel unchanged.
        var addressComplementlabelResponse = await _settingsPublicService.CreateAddressComplementLabelAsync(new CreateAddressComplementLabelRequestDTO());
        if (addressComplementlabelResponse.IsValidResponse())
        {
            ComplementInformativeLabel = addressComplementlabelResponse.Data.Payload.Entity.Value;
        }

        var neighborhoodlabelResponse = await _settingsPublicService.CreateAddressNeighborhoodComplementLabelAsync(new CreateAddressNeighborhoodComplementLabelRequestDTO());
        if (neighborhoodlabelResponse.IsValidResponse())
        {
            NeighborhoodInformativeLabel = neighborhoodlabelResponse.Data.Payload.Entity.Value;
        }
    }

    /// <summary>
    /// Sets the address text.
    /// </summary>
    protected void SetAddressText()
    {
        // Example: Extra1 "Calle", StreetNumber "10", SideLine "5", SideLineNumber "20",
        // Complement "Apto 3" gives "Dirección: Calle 10 #5-20 Apto 3". When the street type does
        // not require nomenclature, only Complement contributes.
        string prefix = string.Empty;
        string number = string.Empty;
        string sideline = string.Empty;
        string sidelineNumber = string.Empty;

        if (StreetType is not null)
        {
            if (StreetType.RequiresNomenclature)
            {
                prefix = StreetType.Extra1;
                number = StreetNumber;
                sideline = SideLine;
                sidelineNumber = SideLineNumber;
            }
        }

        string firstPart = $"{prefix} {number}".Trim();
        // The "#side-number" part appears only when both SideLine and SideLineNumber are filled.
        // If either one is empty, the part is dropped entirely.
        string secondPart = !sideline.IsNullOrEmpty() && !sidelineNumber.IsNullOrEmpty() ? $"#{sideline}-{sidelineNumber}" : string.Empty;

        // AddressText is cleared when nothing has been entered. Otherwise only the outer ends are
        // trimmed, so empty middle parts leave extra inner spaces.
        AddressText = (firstPart.Trim().IsNullOrEmpty() && secondPart.Trim().IsNullOrEmpty() && Complement.IsNullOrEmpty()) ? string.Empty : $"Dirección: {firstPart.Trim()} {secondPart.Trim()} {Complement}".Trim();
    }

    /// <summary>
    /// Sets the formatted address.
    /// </summary>
    protected void SetAddressFormatted()
    {
        string prefix = string.Empty;
        string number = string.Empty;
        string sideline = string.Empty;
        string sidelineNumber = string.Empty;

        // StreetType is dereferenced without a null check here, so it must be set when this runs;
        // ValidAddressFields returning true guarantees that.
        if (StreetType.RequiresNomenclature)
        {
            prefix = StreetType.Extra1;
            number = StreetNumber;
            sideline = SideLine;
            sidelineNumber = SideLineNumber;
        }

        // Example with City "X": the same inputs as in SetAddressText give "Calle 10 #5-20 @X
        // @Apto 3". With both side-line fields empty, Complement "Km 4" and no nomenclature, the
        // result is "Km 4 @X @".
        string[] collection = [prefix, number, (sideline.IsNullOrEmpty() && sidelineNumber.IsNullOrEmpty()) ? Complement : $"#{sideline}-{sidelineNumber}", $"@{City!.Name}", (sideline.IsNullOrEmpty() && sidelineNumber.IsNullOrEmpty()) ? "@" : $"@{Complement}"];

        // Only entries that are exactly empty are removed. Whitespace-only values are kept.
        Address = string.Join(" ", collection.Where(x => x != string.Empty).ToArray());
    }

    /// <summary>
    /// Validates the activity of the fields.
    /// </summary>
    protected bool ValidAddressFields()
    {
        // A street type with an empty Extra1 counts as no selection, because Extra1 is the prefix
        // used in both address strings.
        if ((StreetType is null) || (StreetType.Extra1.IsNullOrEmpty()))
        {
            return false;
        }

        // Street types that require nomenclature need the number and both side-line fields. Any
        // other street type needs only Complement.
        if (StreetType.RequiresNomenclature)
        {
            if (StreetNumber.IsNullOrWhiteSpace() ||SideLine.IsNullOrWhiteSpace() || SideLineNumber.IsNullOrWhiteSpace())
            {
                return false;
            }
        }
        else
        {
            if (Complement.IsNullOrWhiteSpace())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Validates the activity of the fields.
    /// </summary>
    protected bool ValidNeighborhoodFields()
    {
        // A new neighborhood name is required when no neighborhood is selected (empty Id) or when
        // the selected one is flagged to be defined by the user.
        if (Neighborhood.Id.Equals(Guid.Empty) || Neighborhood.RequiresUserDefinition)
        {
            if (NeighborhoodNewName.IsNullOrWhiteSpace())
            {
                return false;
            }
        }

        return true;
    }

    #endregion Protected methods

    #region Public properties

    /// <summary>
    /// Every lookup list starts empty; the Get methods above fill or replace them.
    /// </summary>
    public ObservableList<IdentificationTypeDTO> IdentificationTypes { get; set; } = [];

    public IdentificationTypeDTO IdentificationType
    {
        get => _identificationType;
        set => SetProperty(ref _identificationType, value);
    }

    public ObservableList<StateDTO> States { get; set; } = [];

    public ObservableList<CityDTO> Cities { get; set; } = [];

    public ObservableList<RoadTypeSelectionItemDTO> StreetTypes { get; set; } = [];

    public ObservableList<NeighborhoodComboElementDTO> Neighborhoods { get; set; } = [];

    public ObservableList<CiiuCodeDTO> CiiuCodes { get; set; } = [];

    public ObservableList<FiscalResponsabilityDTO> FiscalResponsabilities { get; set; } = [];

    public ObservableList<TributeDTO> Tributes { get; set; } = [];

    public StateDTO State
    {
        get => _state;
        set
        {
            // The value is always stored, but a change is announced only for a non-empty Id.
            // Resetting to new StateDTO() therefore happens silently.
            _state = value;
            if (_state.Id.Equals(Guid.Empty))
            {
                return;
            }

            OnPropertyChanged();
        }
    }

    public CityDTO City
    {
        get => _city;
        set
        {
            // Same rule as State: a city with an empty Id is stored without a change notification.
            _city = value;
            if (_city.Id.Equals(Guid.Empty))
            {
                return;
            }

            OnPropertyChanged();
        }
    }

    public RoadTypeSelectionItemDTO StreetType
    {
        get => _streetType;
        // Each address-part setter re-runs SetAddressText after storing the value, so AddressText
        // stays in step whatever order the fields are edited in.
        set { SetProperty(ref _streetType, value); SetAddressText(); }
    }

    public NeighborhoodComboElementDTO Neighborhood
    {
        get => _neighborhood;
        set => SetProperty(ref _neighborhood, value);
    }

    public string StreetNumber
    {
        get => _streetNumber;
        set { SetProperty(ref _streetNumber, value); SetAddressText(); }
    }

    public string SideLine
    {
        get => _sideLine;
        set { SetProperty(ref _sideLine, value); SetAddressText(); }
    }

    public string SideLineNumber
    {
        get => _sideLineNumber;
        set { SetProperty(ref _sideLineNumber, value); SetAddressText(); }
    }

    public string Complement
    {
        get => _complement;
        set { SetProperty(ref _complement, value); SetAddressText(); }
    }

    /// <summary>
    /// The preview text, written only by SetAddressText within this class.
    /// </summary>
    public string AddressText
    {
        get => _addressText;
        set => SetProperty(ref _addressText, value);
    }

    public bool IsProcessingNeighborhoods
    {
        get => _isProcessingNeighborhoods;
        set => SetProperty(ref _isProcessingNeighborhoods, value);
    }

    public string ComplementInformativeLabel
    {
        get => _complementInformativeLabel;
        set => SetProperty(ref _complementInformativeLabel, value);
    }

    public string NeighborhoodInformativeLabel
    {
        get => _neighborhoodInformativeLabel;
        set => SetProperty(ref _neighborhoodInformativeLabel, value);
    }

    public string NeighborhoodNewName
    {
        get => _neighborhoodNewName;
        set => SetProperty(ref _neighborhoodNewName, value);
    }

    /// <summary>
    /// The joined address string, written only by SetAddressFormatted within this class.
    /// </summary>
    public string Address
    {
        get => _address;
        set => SetProperty(ref _address, value);
    }

    #endregion Public properties

    #endregion Methods
}
