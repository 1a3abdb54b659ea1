/*
 * Runs a cascading state, city and neighborhood address form built on Telerik autocomplete views,
 * plus a street-type picker that switches the complement entry on or off. List selection handlers
 * copy the chosen item's name into the matching autocomplete, hide its suggestions and then call
 * the same suggestion-selected handler a direct pick uses. Each change clears the fields below it
 * in the cascade and raises StateChanged, CityChanged or NeighborhoodChanged, with the event args
 * passed as sender.
 */
using System.Collections.Specialized;
using Telerik.Maui.Controls;
using Telerik.Maui.Controls.AutoComplete;
using Evmeria.Core.Extensions;
using TalvoDex.Core.DTO;

namespace TalvoDex.Mobile.Controls;

public partial class CustomerAddressFormControl : ContentView
{
    private const string StateSuggestionViewDataTemplateKey = "StateSuggestionViewDataTemplate";
    private const string CitySuggestionViewDataTemplateKey = "CitySuggestionViewDataTemplate";
    private const string NeighborhoodRadAutoCompleteViewKey = "NeighborhoodSuggestionViewDataTemplate";

    public CustomerAddressFormControl()
    {
        InitializeComponent();

        // On iOS only, the suggestion templates are replaced with ones from this view's Resources,
        // so a missing key makes construction throw.
        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            UxStateRadAutoCompleteView.SuggestionViewTemplate = (DataTemplate)Resources[StateSuggestionViewDataTemplateKey];
            UxCityRadAutoCompleteView.SuggestionViewTemplate = (DataTemplate)Resources[CitySuggestionViewDataTemplateKey];
            UxNeighborhoodRadAutoCompleteView.SuggestionViewTemplate = (DataTemplate)Resources[NeighborhoodRadAutoCompleteViewKey];
        }
    }

    public event EventHandler CityChanged;
    public event EventHandler StateChanged;
    public event EventHandler NeighborhoodChanged;

    private void UxStateListView_SelectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // NewStartingIndex is -1 when the change carries no new items, such as a removal or reset,
        // so only additions go on.
        if (e.NewStartingIndex < 0)
        {
            return;
        }

        UxCityRadAutoCompleteView.Text = string.Empty;
        SelectionChanged(UxStateRadAutoCompleteView, e, UxStateRadAutoCompleteView_SuggestionItemSelected);
    }

    private void UxCityListView_SelectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.NewStartingIndex < 0)
        {
            return;
        }
        SelectionChanged(UxCityRadAutoCompleteView, e, UxCityRadAutoCompleteView_SuggestionItemSelected);
    }

    /// <summary>
    /// Shared by the state and city lists, and the type check is exact: any item that is not
    /// exactly a StateDTO is cast to CityDTO.
    /// </summary>
    private void SelectionChanged(RadAutoComplete sender, NotifyCollectionChangedEventArgs e, Action<object, SuggestionItemSelectedEventArgs> suggestionItemSelectedEvent)
    {
        var selectedItem = e.NewItems[e.NewStartingIndex];
        if (selectedItem == null)
        {
            return;
        }

        string nameSelectedItem;
        if (selectedItem.GetType() == typeof(StateDTO))
        {
            nameSelectedItem = ((StateDTO)selectedItem).Name;
        }
        else
        {
            nameSelectedItem = ((CityDTO)selectedItem).Name;
        }

        sender.Text = nameSelectedItem;

        // Suggestions are hidden before the handler runs; that handler clears the next field down
        // and raises the public event.
        sender.HideSuggestions();
        suggestionItemSelectedEvent(sender, new SuggestionItemSelectedEventArgs(selectedItem));
    }

    private void UxNeighborHoodListView_SelectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.NewStartingIndex < 0)
        {
            return;
        }

        // The as-cast gives null for other item types. The handler below still runs then, so
        // NeighborhoodChanged fires even when no name was set.
        var selectedItem = e.NewItems[e.NewStartingIndex] as NeighborhoodComboElementDTO;
        if (selectedItem != null)
        {
            UxNeighborhoodRadAutoCompleteView.Text = selectedItem.Name;
        }

        UxNeighborhoodRadAutoCompleteView_SuggestionItemSelected(UxNeighborhoodRadAutoCompleteView, new SuggestionItemSelectedEventArgs(selectedItem));

        UxNeighborhoodRadAutoCompleteView.HideSuggestions();
    }

    private void UxStateRadAutoCompleteView_SuggestionItemSelected(object sender, SuggestionItemSelectedEventArgs e)
    {
        UxCityRadAutoCompleteView.Text = string.Empty;

        // Subscribers receive the event args as sender, not this control, so they should not cast
        // sender to the view.
        StateChanged?.Invoke(e, new EventArgs());
    }
    private void UxCityRadAutoCompleteView_SuggestionItemSelected(object sender, SuggestionItemSelectedEventArgs e)
    {
        UxNeighborhoodRadAutoCompleteView.Text = string.Empty;

        CityChanged?.Invoke(e, new EventArgs());
    }

    private void UxNeighborhoodRadAutoCompleteView_SuggestionItemSelected(object sender, SuggestionItemSelectedEventArgs e)
    {
        // Removing focus ends editing once a neighborhood is chosen.
        UxNeighborhoodRadAutoCompleteView.Unfocus();

        NeighborhoodChanged?.Invoke(e, new EventArgs());
    }

    /// <summary>
    /// The complement entry is enabled only when the selected road type has both Name and Extra1
    /// non-empty. A null selection or either value empty disables it.
    /// </summary>
    private void uxStreetTypePicker_SelectionChanged(object sender, EventArgs e)
    {
        var picker = (RadListPicker)sender;
        if (picker != null)
        {
            var selectedItem = (RoadTypeSelectionItemDTO)picker.SelectedItem;
            if (selectedItem != null && !selectedItem.Name.IsNullOrEmpty() && !selectedItem.Extra1.IsNullOrEmpty())
            {
                uxComplementRadEntry.IsEnabled = true;
                return;
            }
        }

        uxComplementRadEntry.IsEnabled = false;
    }
    /// <summary>
    /// Fires on every keystroke. When the text becomes empty, for example after deleting a whole
    /// state name, city and neighborhood are blanked so no stale child value remains.
    /// </summary>
    private void UxStateRadAutoCompleteView_TextChanged(object sender, TextChangedEventArgs e)
    {
        StateChanged?.Invoke(e, new EventArgs());

        if (string.IsNullOrEmpty(e.NewTextValue))
        {
            UxCityRadAutoCompleteView.Text = string.Empty;
            UxNeighborhoodRadAutoCompleteView.Text = string.Empty;
        };
    }
    /// <summary>
    /// Same rule one level down: emptying the city blanks the neighborhood.
    /// </summary>
    private void UxCityRadAutoCompleteView_TextChanged(object sender, TextChangedEventArgs e)
    {
        CityChanged?.Invoke(e, new EventArgs());

        if (string.IsNullOrEmpty(e.NewTextValue))
        {
            UxNeighborhoodRadAutoCompleteView.Text = string.Empty;
        };
    }
    /// <summary>
    /// The neighborhood is the last level, so it only reports its change.
    /// </summary>
    private void UxNeighborhoodRadAutoCompleteView_TextChanged(object sender, TextChangedEventArgs e)
    {
        NeighborhoodChanged?.Invoke(e, new EventArgs());
    }
}
