/*
 * Runs the billing-address part of a sign-up form. It covers linked state, city and neighborhood
 * autocomplete fields, a street-type picker that turns a complement entry on or off, and a name
 * entry that gets focus when an image is tapped. When an item is picked from a suggestion list,
 * its Name is written into the field and the matching SuggestionItemSelected handler runs. Editing
 * or picking a value at one level clears the fields below it and raises StateChanged, CityChanged
 * or NeighborhoodChanged so the host page can reload or check data.
 */
using Evmeria.Core.Extensions;
using TalvoDex.Core.DTO;
using System.Collections.Specialized;
using Telerik.Maui.Controls;
using Telerik.Maui.Controls.AutoComplete;

namespace TalvoDex.Mobile.Controls;

public partial class SignUpCompleteBillingInfoControl : ContentView
{
    /// <summary>
    /// These keys must match entries in this control's Resources dictionary, because the
    /// constructor looks them up and casts them to DataTemplate.
    /// </summary>
    private const string StateSuggestionViewDataTemplateKey = "StateSuggestionViewDataTemplate";
    private const string CitySuggestionViewDataTemplateKey = "CitySuggestionViewDataTemplate";
    private const string NeighborhoodRadAutoCompleteViewKey = "NeighborhoodSuggestionViewDataTemplate";

    /// <summary>
    /// Each event is raised with the triggering event args as its sender, not this control, and
    /// with an empty EventArgs payload.
    /// </summary>
    public event EventHandler CityChanged;
    public event EventHandler StateChanged;
    public event EventHandler NeighborhoodChanged;

    public SignUpCompleteBillingInfoControl()
    {
        InitializeComponent();
        #region Template iOS
        // Only on iOS are the custom suggestion templates assigned; other platforms keep the
        // autocomplete's default suggestion view.
        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            UxStateRadAutoCompleteView.SuggestionViewTemplate = (DataTemplate)Resources[StateSuggestionViewDataTemplateKey];

            UxCityRadAutoCompleteView.SuggestionViewTemplate = (DataTemplate)Resources[CitySuggestionViewDataTemplateKey];

            UxNeighborhoodRadAutoCompleteView.SuggestionViewTemplate = (DataTemplate)Resources[NeighborhoodRadAutoCompleteViewKey];
        }
        #endregion
    }


    private void UxStateListView_SelectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // A negative NewStartingIndex means the change has no new item position, as with a
        // removal, so there is nothing to select.
        if (e.NewStartingIndex < 0) return;
        UxCityRadAutoCompleteView.Text = string.Empty;
        setSelectedItem(UxStateRadAutoCompleteView, e, UxStateRadAutoCompleteView_SuggestionItemSelected);

    }
    private void UxCityListView_SelectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.NewStartingIndex < 0) return;
        setSelectedItem(UxCityRadAutoCompleteView, e, UxCityRadAutoCompleteView_SuggestionItemSelected);
    }

    private void setSelectedItem(object sender, NotifyCollectionChangedEventArgs e, Action<object, SuggestionItemSelectedEventArgs> suggestionItemSelectedEvent)
    {
        // The item is taken from NewItems at NewStartingIndex, and a null item stops the method
        // before the field text changes.
        var item = e.NewItems[e.NewStartingIndex];

        if (item == null)
            return;

        string name;
        // The check is an exact type match, so any item that is not a StateDTO is cast as a
        // CityDTO.
        if (item.GetType() == typeof(StateDTO))
        {
            var state = (StateDTO)item;
            name = state.Name;
        }
        else
        {
            var city = (CityDTO)item;
            name = city.Name;
        }

        // The sender is always passed as one of the autocomplete fields, so the cast result is
        // used without a null check.
        var element = sender as RadAutoComplete;
        element.Text = name;
        element.HideSuggestions();
        suggestionItemSelectedEvent(sender, new SuggestionItemSelectedEventArgs(item));

    }

    private void UxNeighborHoodListView_SelectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.NewStartingIndex < 0) return;
        var item = e.NewItems[e.NewStartingIndex];


        // If the item is not a NeighborhoodComboElementDTO, the text stays as it is, but the
        // selection handler still runs with a null item.
        NeighborhoodComboElementDTO neighborhood = item as NeighborhoodComboElementDTO;
        if (neighborhood != null)
            UxNeighborhoodRadAutoCompleteView.Text = neighborhood.Name;

        UxNeighborhoodRadAutoCompleteView_SuggestionItemSelected(UxNeighborhoodRadAutoCompleteView, new SuggestionItemSelectedEventArgs(neighborhood));
        UxNeighborhoodRadAutoCompleteView.HideSuggestions();

    }
    private void UxStateRadAutoCompleteView_SuggestionItemSelected(object? sender, SuggestionItemSelectedEventArgs e)
    {
        // A new state makes the current city text out of date, so it is cleared.
        UxCityRadAutoCompleteView.Text = string.Empty;
        StateChanged?.Invoke(e, new EventArgs());
    }

    private void UxCityRadAutoCompleteView_SuggestionItemSelected(object sender, SuggestionItemSelectedEventArgs e)
    {
        UxNeighborhoodRadAutoCompleteView.Text = string.Empty;
        CityChanged?.Invoke(e, new EventArgs());
    }

    private void UxNeighborhoodRadAutoCompleteView_SuggestionItemSelected(object? sender, SuggestionItemSelectedEventArgs e)
    {
        UxNeighborhoodRadAutoCompleteView.Unfocus();
        NeighborhoodChanged?.Invoke(e, new EventArgs());

    }

    private void NameImageTapGestureRecognizer_Tapped(object? sender, EventArgs e)
    {
        uxNameRadEntry.Focus();
    }

    /// <summary>
    /// The event is raised on every text edit. Emptying the state also empties city and
    /// neighborhood, since neither means anything without it.
    /// </summary>
    private void UxStateRadAutoCompleteView_TextChanged(object? sender, TextChangedEventArgs e)
    {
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

    private void uxStreetTypePicker_SelectionChanged(object? sender, EventArgs e)
    {
        var item = sender as Telerik.Maui.Controls.RadListPicker;

        if (item != null)
        {

            var elementDTO = (RoadTypeSelectionItemDTO)item.SelectedItem;
            // The complement entry is turned on only when the selected road type has both a
            // non-empty Name and Extra1. A missing picker or selection falls through and turns it
            // off.
            if (elementDTO != null && !elementDTO.Name.IsNullOrEmpty() && !elementDTO.Extra1.IsNullOrEmpty())
            {
                uxComplementRadEntry.IsEnabled = true;
                return;
            }

        }

        uxComplementRadEntry.IsEnabled = false;
    }

    private void UxNeighborhoodRadAutoCompleteView_TextChanged(object? sender, TextChangedEventArgs e)
    {
        NeighborhoodChanged?.Invoke(e, new EventArgs());
    }
}
