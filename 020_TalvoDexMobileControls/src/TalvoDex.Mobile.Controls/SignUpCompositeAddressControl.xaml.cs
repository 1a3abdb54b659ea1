/*
 * Holds the reference lists and field values for an address section of a sign-up form, and exposes
 * the chosen continent, country and province as domain objects. ProductionServiceChanged fills the
 * continent, country and province lists from the geographical service unless seed mode is on. The
 * selection getters match the combo boxes' selected text against those lists, and each setter
 * pushes a name into its combo box. Province lookup depends on the country resolved from the
 * country combo box. The address text and primary-address flag forward straight to their controls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Camera.MAUI;

using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core.Primitives;

using FFImageLoading.Maui;

using Evmeria.Core.Api;
using Evmeria.Core.Domain;
using Evmeria.Core.Extensions;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Services;

using Telerik.Maui.Controls;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpCompositeAddressControl : ContentView {
	#region Database Implementation
	// Injections
	private readonly GeographicalProductionService _geographicalProductionService;
	private readonly LoggingService _loggingService;
	private readonly GenericProductionService _genericProductionService;

	/// <summary>
	/// These are the lists the selection getters search; ProductionServiceChanged and the list
	/// property setters fill them.
	/// </summary>
	private IList<Continent> _continents;
	private IList<Country> _countries;
	private IList<Province> _provinces;

	/// <summary>
	/// In seed mode nothing is fetched and the locals stay null until the copy step. Otherwise the
	/// three loads run one after another, and then the service's loaded collections are read and
	/// passed through DeepCopy into the fields.
	/// </summary>
	private async Task ProductionServiceChanged(bool isInSeedMode) {
		IList<Continent> continents = null;
		IList<Country> countries = null;
		IList<Province> provinces = null;

		if (isInSeedMode) {		
			// Live data doesn't work in the very first page
			// So we just deactivate it
		} else {
			await this._geographicalProductionService.LoadContinentsAsync().ConfigureAwait(false);
			await this._geographicalProductionService.LoadCountriesAsync().ConfigureAwait(false);
			await this._geographicalProductionService.LoadProvincesAsync().ConfigureAwait(false);				

			continents = this._geographicalProductionService.Continents;
			countries = this._geographicalProductionService.Countries;
			provinces = this._geographicalProductionService.Provinces;
		}

		this._continents = continents.DeepCopy();
		this._countries = countries.DeepCopy();
		this._provinces = provinces.DeepCopy();
	}
	#endregion

	#region APIs
    public IList<Continent> Continents  {
    	get => this._continents.DeepCopy();
    	set => this._continents = value.DeepCopy();
    }

    public Continent Continent {
        get {
            // Index 0 counts as no selection, so it yields null even if the first item has a
            // matching name. Otherwise the first continent whose name equals the selected text is
            // returned, or null when none matches.
            if (this.cbContinent.SelectedIndex == 0 || this._continents is null) {
                return default;
            } else {
                return this._continents.Where(c => c.ContinentName == this.cbContinent.SelectedItem as string).FirstOrDefault();
            }
        }
        set {
            if (value is null || this.cbContinent is null) {
                // Null clears the combo box by setting an empty string. The returned task is
                // discarded, so the setter does not wait for the value to be applied.
                _ = this.cbContinent.SetValueAsync(string.Empty);
            } else {
                _ = this.cbContinent.SetValueAsync(value.ContinentName);
            }

            return;
        }
    }

    public IList<Country> Countries {
        get => this._countries.DeepCopy();
        set => this._countries = value.DeepCopy();
    }
		
    public Country Country {
    	get {
            // The province list is required as well as the country list, so a missing province
            // list also makes this return null.
            if (this.cbCountry.SelectedIndex == 0 || this._countries is null || this._provinces is null) {
                return default;
            } else {
                // When the selected text names no country, the getter returns the country whose
                // Code equals Country.DefaultAmericanCountryCode. For example, a selected text
                // absent from the list still yields that default entry if it exists.
                var selectCountry = this._countries.Where(c => c.CountryName == this.cbCountry.SelectedItem as string).FirstOrDefault() ??
                                     this._countries.Where(c => c.Code == Country.DefaultAmericanCountryCode).FirstOrDefault();

                return selectCountry;
            }
        }
        set {
            if (value is null || this.cbCountry is null) {
                _ = this.cbCountry.SetValueAsync(string.Empty);
            } else {
                _ = this.cbCountry.SetValueAsync(value.CountryName);
            }

            return;
        }
    }

    public IList<Province> Provinces {
        get => this._provinces.DeepCopy();
        set => this._provinces = value.DeepCopy();
    }
		
    public Province Province {
    	get {
            if (this.cbProvince.SelectedIndex == 0 || this._countries is null || this._provinces is null) {
                return default;
            } else {
                // The country is resolved exactly as the Country getter does it, including the
                // fallback to the default code.
                var selectCountry = this._countries.Where(c => c.CountryName == this.cbCountry.SelectedItem as string).FirstOrDefault() ??
                                     this._countries.Where(c => c.Code == Country.DefaultAmericanCountryCode).FirstOrDefault();

                // Matching on CountryId as well as name keeps provinces with the same name in
                // different countries apart. This reads through the Provinces property, which
                // passes the list through DeepCopy.
                var selectProvince = this.Provinces.Where(p => p.CountryId == selectCountry.CountryId && (p.ProvinceName == this.cbProvince.SelectedItem as string)).FirstOrDefault();
                return selectProvince;
            }
    	}        
        set {
            if (value is null || this.cbProvince is null) {
                _ = this.cbProvince.SetValueAsync(string.Empty);
            } else {
                _ = this.cbProvince.SetValueAsync(value.ProvinceName);
            }

            return;
        }
    }

    /// <summary>
    /// The address text properties forward straight to their entry controls, with no validation or
    /// trimming.
    /// </summary>
    public string Address1 {
		get => this.AddressLine1.Text;
		set => this.AddressLine1.Text = value;
	}

    public string Address2 {
		get => this.AddressLine2.Text;
		set => this.AddressLine2.Text = value;
	}

	public string City {
		get => this.AddressCity.Text;
		set => this.AddressCity.Text = value;
	}

	public string PostalCode {
		get => this.AddressPostalCode.Text;
		set => this.AddressPostalCode.Text = value;
	}

	public bool AllowMakingPrimaryAddress {
		get => this.cbAllowChangingPrimaryAddress.Value;
		set => this.cbAllowChangingPrimaryAddress.Value = value;
	}
	#endregion

	#region Events
	public event EventHandler ContinentSelectionChanged;
	#endregion
}
