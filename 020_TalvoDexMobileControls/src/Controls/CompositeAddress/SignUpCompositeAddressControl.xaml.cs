/*
 * Address entry control that chains state, city and neighborhood autocomplete fields and reports
 * edits through the StateChanged, CityChanged and NeighborhoodChanged events. Choosing or clearing
 * a state empties the city field, and clearing a state or city also empties the neighborhood
 * field. The list-view selection handlers copy the picked item's name into the matching
 * autocomplete, hide its suggestions and then call the same suggestion-selected handler, so both
 * ways of picking run the same clearing and raise the same event. The three events pass the event
 * args, not this control, as their sender.
 */
using Evmeria.Core.Extensions;
using TalvoDex.Core.DTO;
using Telerik.Maui.Controls;

namespace TalvoDex.Mobile.Controls;

public partial class SignUpCompositeAddressControl : ContentView
{
    const string StateSuggestionViewDataTemplateKey = "StateSuggestionViewDataTemplate";
    const string CitySuggestionViewDataTemplateKey = "CitySuggestionViewDataTemplate";
    const string NeighborhoodRadAutoCompleteViewKey = "NeighborhoodSuggestionViewDataTemplate";

    public event EventHandler NeighborhoodChanged;
    public event EventHandler CityChanged;
    public event EventHandler StateChanged;

    public SignUpCompositeAddressControl()
    {
        InitializeComponent();
        // Only on iOS are the suggestion templates replaced with the ones stored in this control's
        // resources; other platforms keep the templates set in XAML.
        if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
        {
            UxStateRadAutoCompleteView.SuggestionViewTemplate = (DataTemplate)Resources[StateSuggestionViewDataTemplateKey];
            UxCityRadAutoCompleteView.SuggestionViewTemplate = (DataTemplate)Resources[CitySuggestionViewDataTemplateKey];
            UxNeighborhoodRadAutoCompleteView.SuggestionViewTemplate = (DataTemplate)Resources[NeighborhoodRadAutoCompleteViewKey];
        }
    }

    private void UxCityRadAutoCompleteView_SuggestionItemSelected(object sender, Telerik.Maui.Controls.AutoComplete.SuggestionItemSelectedEventArgs e)
    {
        UxNeighborhoodRadAutoCompleteView.Text = string.Empty;
        CityChanged?.Invoke(e, new EventArgs());
    }

    private void UxStateRadAutoCompleteView_SuggestionItemSelected(object sender, Telerik.Maui.Controls.AutoComplete.SuggestionItemSelectedEventArgs e)
    {
        UxCityRadAutoCompleteView.Text = string.Empty;
        StateChanged?.Invoke(e, new EventArgs());
    }

    private void UxStateListView_SelectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        // A negative starting index means the change carries no added item to read, so the handler
        // does nothing.
        if (e.NewStartingIndex < 0) return;
        // The city field is cleared here and again in the state suggestion handler reached through
        // SelectionChanged.
        UxCityRadAutoCompleteView.Text = string.Empty;
        SelectionChanged(UxStateRadAutoCompleteView, e, UxStateRadAutoCompleteView_SuggestionItemSelected);
    }

    private void UxCityListView_SelectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        if (e.NewStartingIndex < 0) return;
        SelectionChanged(UxCityRadAutoCompleteView, e, UxCityRadAutoCompleteView_SuggestionItemSelected);
    }

    private void SelectionChanged(Telerik.Maui.Controls.RadAutoComplete sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e, Action<object, Telerik.Maui.Controls.AutoComplete.SuggestionItemSelectedEventArgs> suggestionItemSelectedEvent)
    {
        var selectedItem = e.NewItems[e.NewStartingIndex];
        if (selectedItem == null) return;

        // Any item that is not a StateDTO is cast to CityDTO, so this method only suits the state
        // and city lists; another item type would throw here.
        var smallName = selectedItem.GetType() == typeof(StateDTO) ? ((StateDTO)selectedItem).Name : ((CityDTO)selectedItem).Name;
        sender.Text = smallName;
        sender.HideSuggestions();
        // The handler is called directly, not through the autocomplete's own event, so the
        // clearing and the change event run just as for a tapped suggestion.
        suggestionItemSelectedEvent.Invoke(sender, new Telerik.Maui.Controls.AutoComplete.SuggestionItemSelectedEventArgs(selectedItem));
    }

    private void UxNeighborhoodRadAutoCompleteView_SuggestionItemSelected(object sender, Telerik.Maui.Controls.AutoComplete.SuggestionItemSelectedEventArgs e)
    {
        NeighborhoodChanged?.Invoke(e, new EventArgs());
    }

    private void UxNeighborhoodRadAutoCompleteView_TextChanged(object? sender, TextChangedEventArgs e)
    {
        NeighborhoodChanged?.Invoke(e, new EventArgs());
    }

    private void UxNeighborHoodListView_SelectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        if (e.NewStartingIndex < 0) return;

        var selectedItem = e.NewItems[e.NewStartingIndex] as NeighborhoodComboElementDTO;
        if (selectedItem != null)
        {
            UxNeighborhoodRadAutoCompleteView.Text = selectedItem.Name;
        }
        // This runs even when the item is null or not a NeighborhoodComboElementDTO, so
        // NeighborhoodChanged still fires and the text is left as it was.
        UxNeighborhoodRadAutoCompleteView_SuggestionItemSelected(UxNeighborhoodRadAutoCompleteView, new Telerik.Maui.Controls.AutoComplete.SuggestionItemSelectedEventArgs(selectedItem));
        UxNeighborhoodRadAutoCompleteView.HideSuggestions();
    }

    private void UxStateRadAutoCompleteView_TextChanged(object sender, TextChangedEventArgs e)
    {
        // StateChanged is raised for every text change, including typing and clearing, before the
        // dependent fields are emptied.
        StateChanged?.Invoke(e, new EventArgs());
        if (string.IsNullOrEmpty(e.NewTextValue))
        {
            UxCityRadAutoCompleteView.Text = string.Empty;
            UxNeighborhoodRadAutoCompleteView.Text = string.Empty;
        }
    }

    private void UxCityRadAutoCompleteView_TextChanged(object? sender, TextChangedEventArgs e)
    {
        CityChanged?.Invoke(e, new EventArgs());
        if (string.IsNullOrEmpty(e.NewTextValue))
        {
            UxNeighborhoodRadAutoCompleteView.Text = string.Empty;
        }
    }

    private void uxStreetTypePicker_SelectionChanged(object sender, EventArgs e)
    {
        var picker = (RadListPicker)sender;

        // The cast above lets null through but throws for any other type, so only a null sender
        // reaches this branch.
        if (picker == null)
        {
            uxComplementRadEntry.IsEnabled = false;
            return;
        }

        var selectedItem = (RoadTypeSelectionItemDTO)picker.SelectedItem;

        // The complement entry is enabled only when a road type is selected and both its Name and
        // Extra1 are non-empty; otherwise it is disabled.
        if (selectedItem != null && !selectedItem.Name.IsNullOrEmpty() && !selectedItem.Extra1.IsNullOrEmpty())
        {
            uxComplementRadEntry.IsEnabled = true;
        }
        else
        {
            uxComplementRadEntry.IsEnabled = false;
        }
    }
}
