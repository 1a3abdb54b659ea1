/*
 * Builds the address form view and prepares its country picker, showing the picker's search bar
 * and loading the full cached country list from the settings service into it.
 */
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Resources.i18n;
using Evmeria.Mobile.Core.Controls;
using Evmeria.Core.Extensions;
using TalvoDex.Core.Shared;
using TalvoDex.Core.FrontOffice.Interfaces;
using Evmeria.Core.Api;
using Evmeria.Core.IoC;
using System.ComponentModel;
using TalvoDex.Mobile.Services.Interfaces;
namespace TalvoDex.Mobile.Controls;

public partial class CustomerAddressFormControl : ContentView
{
    public CustomerAddressFormControl()
    {
		// Must run first, because CountryControl and the elements inside it only exist once the
		// XAML is loaded.
		InitializeComponent();

		var settingsService =  _evmeria.Container.Resolve<ISettings>();

		// Initialiser le contrôle pour la recherche dynamique
		if (CountryControl != null)
		{
			// Rendre le SearchBar visible
			var searchBar = CountryControl.FindByName<SearchBar>("CountrySearchBar");
			// FindByName gives null when no element has that name, so a missing search bar is
			// skipped rather than failing.
			if (searchBar != null)
			{
				searchBar.IsVisible = true;
			}
				
			// Initialiser la source de données complète
			CountryControl.UpdateItemsSource(settingsService.GetAllCountriesCache);
		}
	}
}
