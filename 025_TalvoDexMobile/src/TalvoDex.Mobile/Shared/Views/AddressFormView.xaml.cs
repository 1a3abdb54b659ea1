/*
 * Code-behind for an address page that connects an address form control's state, city and
 * neighborhood change events to the bound AddressFormViewModel. Picking a state loads its cities,
 * and picking a city loads its neighborhoods. Clearing the text resets that level to an empty DTO.
 * Each handler treats the sender itself as the event arguments, whether a suggestion selection or
 * a text change.
 */
using Evmeria.Mobile.Core;
using Evmeria.Core.Extensions;
using Telerik.Maui.Controls.AutoComplete;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

public partial class AddressFormView : Evmeria.Mobile.Core.ContentPage
{
    public AddressFormView()
    {
        InitializeComponent();
        uxCustomerAddressFormControl.StateChanged += CustomerAddressFormControl_StateChanged;
        uxCustomerAddressFormControl.CityChanged += CustomerAddressFormControl_CityChanged;
        uxCustomerAddressFormControl.NeighborhoodChanged += CustomerAddressFormControl_NeighborhoodChanged;
    }

    private void CustomerAddressFormControl_NeighborhoodChanged(object? sender, EventArgs e)
    {
        var viewModel = GetViewModel<AddressFormViewModel>();
        SuggestionItemSelectedEventArgs? args = sender as SuggestionItemSelectedEventArgs;
        TextChangedEventArgs? texteArgs = sender as TextChangedEventArgs;
        // Typed text equal to the current neighborhood's name is ignored, so a selected
        // neighborhood is kept.
        if (texteArgs is not null && texteArgs.NewTextValue.Equals(viewModel.Neighborhood.Name))
        {
            return;
        }

        // Any other text change resets the neighborhood to an empty DTO. A DataItem of another
        // type yields null.
        viewModel.Neighborhood = args is null ? new NeighborhoodComboElementDTO() : args.DataItem as NeighborhoodComboElementDTO;
    }

    private async void CustomerAddressFormControl_CityChanged(object? sender, EventArgs e)
    {
        SuggestionItemSelectedEventArgs? args = sender as SuggestionItemSelectedEventArgs;
        TextChangedEventArgs? texteArgs = sender as TextChangedEventArgs;
        var viewModel = (BindingContext as AddressFormViewModel)!;
        if (args is not null)
        {
            viewModel.City = args.DataItem as CityDTO;
            // The chosen city's Id drives the neighborhood lookup. Typing without selecting loads
            // nothing.
            await viewModel.GetNeighborhoodsAsync(viewModel.City!.Id);
        } else if (texteArgs!.NewTextValue.IsNullOrEmpty())
        {
            // Only empty text resets the city; other typed text keeps the previous city.
            viewModel.City = new CityDTO();
        }
    }
    

    private async void CustomerAddressFormControl_StateChanged(object? sender, EventArgs e)
    {
        SuggestionItemSelectedEventArgs? args = sender as SuggestionItemSelectedEventArgs;
        TextChangedEventArgs? texteArgs = sender as TextChangedEventArgs;

        var viewModel = (BindingContext as AddressFormViewModel)!;

        if (args is not null)
        {
            viewModel.State = args.DataItem as StateDTO;
            // The cities list is refreshed only when a state is picked from the suggestions.
            await viewModel.GetCitiesByStatesIdAsync(viewModel.State!.Id);

        } else if (texteArgs!.NewTextValue.IsNullOrEmpty())
        {
            viewModel.State = new StateDTO();
        }
    }
}
