/*
 * A MAUI sign-up view that relays input from its entries, combo box, list picker and autocomplete
 * fields to the hosting page through plain events. It also keeps the state, city and neighborhood
 * fields consistent as a cascade: a new or cleared state empties the city, and a new or cleared
 * city empties the neighborhood. The list-view selection handlers copy the chosen DTO's name into
 * the matching autocomplete, hide its suggestions, and then call the same suggestion-selected
 * handler that a direct pick would trigger. On iOS the constructor swaps in suggestion templates
 * taken from the view's resources.
 */
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Controls;
using Telerik.Maui.Controls;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using System.Collections.Specialized;
using Telerik.Maui.Controls.AutoComplete;
using System;
using Evmeria.Core.Extensions;

namespace TalvoDex.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignUpBasicInformationAndAddressControl : ContentView
    {
        #region Constants
        /// <summary>
        /// These keys must match x:Key entries in this view's XAML resources, or the lookup in the
        /// constructor fails.
        /// </summary>
        const string StateSuggestionViewDataTemplateKey = "StateSuggestionViewDataTemplate";
        const string CitySuggestionViewDataTemplateKey = "CitySuggestionViewDataTemplate";
        const string NeighborhoodRadAutoCompleteViewKey = "NeighborhoodSuggestionViewDataTemplate";
        #endregion

        #region Events
        /// <summary>
        /// Every event carries an empty EventArgs. The sender varies: IdentificationChanged and
        /// EmailChanged pass the entry, IdentificationTypeChanged and IdentificationFocused pass
        /// the original sender, and the rest pass the inner event-args object.
        /// </summary>
        public event EventHandler? IdentificationCompleted;
        public event EventHandler? IdentificationChanged;
        public event EventHandler? IdentificationTypeChanged;
        public event EventHandler? PasswordChanged;
        public event EventHandler? EmailChanged;
        public event EventHandler? ViewPasswordImageTap;
        public event EventHandler? CityChanged;
        public event EventHandler? StateChanged;
        public event EventHandler? NeighborhoodChanged;
        public event EventHandler? IdentificationFocused;
        #endregion

        #region Constructor/Destructor/Finalizer
        public SignUpBasicInformationAndAddressControl()
        {
            // InitializeComponent must run first, so that the named controls and Resources exist
            // before templates are assigned.
            InitializeComponent();

            // Only iOS gets the resource templates; the other platforms keep whatever the XAML
            // sets.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                UxStateRadAutoCompleteView.SuggestionViewTemplate = (DataTemplate)Resources[StateSuggestionViewDataTemplateKey];
                UxCityRadAutoCompleteView.SuggestionViewTemplate = (DataTemplate)Resources[CitySuggestionViewDataTemplateKey];
                UxNeighborhoodRadAutoCompleteView.SuggestionViewTemplate = (DataTemplate)Resources[NeighborhoodRadAutoCompleteViewKey];
            }
        }
        #endregion

        #region Event Handlers
        void uxIdentificationRadEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // Fires once when focus leaves the field, not on each keystroke.
            IdentificationCompleted?.Invoke(e, new EventArgs());
        }
        void uxIdentificationRadEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            IdentificationChanged?.Invoke(uxIdentificationRadEntry, new EventArgs());
        }
        void uxPasswordRadEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            PasswordChanged?.Invoke(e, new EventArgs());
        }
        /// <summary>
        /// Email is reported on focus loss, so listeners see the finished address rather than each
        /// keystroke.
        /// </summary>
        void uxEmailRadEntry_Unfocused(object sender, FocusEventArgs e)
        {
            EmailChanged?.Invoke(uxEmailRadEntry, new EventArgs());
        }
        void PasswordImageTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            uxPasswordRadEntry.Focus();
        }
        void ViewPasswordImageTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Listeners run before masking flips, so reading IsPassword inside a handler returns
            // the old value.
            ViewPasswordImageTap?.Invoke(e, new EventArgs());

            // Toggles masking: hidden text becomes visible, and visible text becomes hidden again.
            if (uxPasswordRadEntry.IsPassword)
            {
                uxPasswordRadEntry.IsPassword = false;
            }
            else
            {
                uxPasswordRadEntry.IsPassword = true;
            }
        }
        void UxStateListView_SelectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // NewStartingIndex is -1 when the change has no positioned new item, such as a removal
            // or reset, so only real selections go on.
            if (e.NewStartingIndex < 0)
            {
                return;
            }
            // The city text is cleared before the state selection is applied; the state suggestion
            // handler clears it once more.
            UxCityRadAutoCompleteView.Text = string.Empty;

            SelectionChanged(UxStateRadAutoCompleteView, e, UxStateRadAutoCompleteView_SuggestionItemSelected);
        }

        void UxCityListView_SelectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewStartingIndex < 0)
            {
                return;
            }

            SelectionChanged(UxCityRadAutoCompleteView, e, UxCityRadAutoCompleteView_SuggestionItemSelected);
        }
        void SelectionChanged(RadAutoComplete sender, NotifyCollectionChangedEventArgs e, Action<object, SuggestionItemSelectedEventArgs> suggestionItemSelectedEvent)
        {
            var selectedItem = e.NewItems[e.NewStartingIndex];

            if (selectedItem == null)
            {
                return;
            }
            string? newText;
            // The check is on the exact type, and everything else is cast to CityDTO, so callers
            // pass only state or city items.
            if (selectedItem.GetType() == typeof(StateDTO))
            {
                newText = ((StateDTO)selectedItem).Name;
            }
            else
            {
                newText = ((CityDTO)selectedItem).Name;
            }

            sender.Text = newText;
            sender.HideSuggestions();

            // Routing through the autocomplete's own handler lets a list pick and a suggestion
            // pick run the same cascade and raise the same event.
            suggestionItemSelectedEvent.Invoke(sender, new SuggestionItemSelectedEventArgs(selectedItem));
        }
        void UxNeighborHoodListView_SelectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewStartingIndex < 0)
            {
                return;
            }
            // The `as` cast gives null for any other item type. The text is then left unchanged,
            // but the selected handler still runs with a null item.
            var neighborhoodSelectItemDTO = e.NewItems[e.NewStartingIndex] as NeighborhoodComboElementDTO;
            if (neighborhoodSelectItemDTO != null)
            {
                UxNeighborhoodRadAutoCompleteView.Text = neighborhoodSelectItemDTO.Name;
            }
            UxNeighborhoodRadAutoCompleteView_SuggestionItemSelected(UxNeighborhoodRadAutoCompleteView, new SuggestionItemSelectedEventArgs(neighborhoodSelectItemDTO));
            UxNeighborhoodRadAutoCompleteView.HideSuggestions();

        }
        void UxStateRadAutoCompleteView_SuggestionItemSelected(object sender, SuggestionItemSelectedEventArgs e)
        {
            // A new state invalidates any city chosen under the old one.
            UxCityRadAutoCompleteView.Text = string.Empty;

            StateChanged?.Invoke(e, new EventArgs());
        }
        void UxCityRadAutoCompleteView_SuggestionItemSelected(object sender, SuggestionItemSelectedEventArgs e)
        {
            // A new city invalidates any neighborhood chosen under the old one.
            UxNeighborhoodRadAutoCompleteView.Text = string.Empty;
            CityChanged?.Invoke(e, new EventArgs());
        }
        void UxNeighborhoodRadAutoCompleteView_SuggestionItemSelected(object sender, SuggestionItemSelectedEventArgs e)
        {
            ((VisualElement)UxNeighborhoodRadAutoCompleteView).Unfocus();

            // Focus leaves the field before listeners are told of the choice.
            NeighborhoodChanged?.Invoke(e, new EventArgs());
        }
        void TypeIdentificationImageTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Tapping the icon next to the combo box moves focus into it.
            uxIdentificationTypeComboBox.Focus();
        }
        void uxIdentificationTypeComboBox_SelectionChanged(object sender, EventArgs e)
        {
            IdentificationTypeChanged?.Invoke(sender, new EventArgs());
        }
        void UxStateRadAutoCompleteView_TextChanged(object sender, TextChangedEventArgs e)
        {
            // StateChanged fires on every text edit as well as on suggestion picks.
            StateChanged?.Invoke(e, new EventArgs());
            // Only an empty state clears both dependents; a partial edit leaves city and
            // neighborhood alone.
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                UxCityRadAutoCompleteView.Text = string.Empty;
                UxNeighborhoodRadAutoCompleteView.Text = string.Empty;
            }
        }
        void uxIdentificationRadEntry_Focused(object sender, FocusEventArgs e)
        {
            IdentificationFocused?.Invoke(sender, new EventArgs());
        }
        void UxCityRadAutoCompleteView_TextChanged(object sender, TextChangedEventArgs e)
        {
            CityChanged?.Invoke(e, new EventArgs());
            
            // Only the neighborhood depends on the city, so only it is cleared.
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                UxNeighborhoodRadAutoCompleteView.Text = string.Empty;
            }

        }

        void uxStreetTypePicker_SelectionChanged(object? sender, EventArgs e)
        {
            // A null sender skips to the else branch, which disables the complement entry.
            var picker = (RadListPicker?)sender;
            if (picker != null)
            {
                // A null selection stays null and disables the complement. A non-null item of
                // another type makes this cast throw.
                var roadType = (RoadTypeSelectionItemDTO)picker.SelectedItem;

                // The complement is enabled only when the road type has both a Name and an Extra1.
                // For example, if Extra1 is empty or nothing is selected, the entry is disabled.
                if (roadType != null
                    && !roadType.Name.IsNullOrEmpty()
                    && !roadType.Extra1.IsNullOrEmpty())
                {
                    uxComplementRadEntry.IsEnabled = true;
                }
                else
                {
                    uxComplementRadEntry.IsEnabled = false;
                }
            }
            else
            {
                uxComplementRadEntry.IsEnabled = false;
            }
        }

        void UxNeighborhoodRadAutoCompleteView_TextChanged(object sender, TextChangedEventArgs e)
        {
            // NeighborhoodChanged fires on every text change, alongside the suggestion-selected
            // path.
            NeighborhoodChanged?.Invoke(e, new EventArgs());
        }
        #endregion
    }
}
