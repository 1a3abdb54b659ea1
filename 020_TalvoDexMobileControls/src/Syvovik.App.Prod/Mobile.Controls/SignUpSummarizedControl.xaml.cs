/*
 * Code-behind for a sign-up form view that forwards input activity from its entries, state and
 * city autocompletes, and tap gestures to the hosting page as public events. The identification,
 * password and email fields raise events when they gain focus, change text or lose focus. The
 * view-password tap toggles masking on the password entry. State and city list selections go
 * through one shared helper that fills the autocomplete, hides its suggestions and calls the
 * matching suggestion-selected handler, so both paths raise the same events. Changing or clearing
 * the state empties the city text.
 */
using Evmeria.Core.Extensions;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services;
using Telerik.Maui.Controls;
using Telerik.Maui.Controls.AutoComplete;

namespace TalvoDex.Mobile.Controls;

public partial class SignUpSummarizedControl : ContentView
{
    public SignUpSummarizedControl()
    {
        InitializeComponent();

        // The templates are read from this view's Resources by key, so this must run after
        // InitializeComponent has loaded them. Other platforms keep their existing suggestion
        // templates.
        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            UxStateRadAutoCompleteView.SuggestionViewTemplate = (DataTemplate)Resources[StateSuggestionViewDataTemplateKey];
            UxCityRadAutoCompleteView.SuggestionViewTemplate = (DataTemplate)Resources[CitySuggestionViewDataTemplateKey];
        }
    }

    #region Identification

    /// <summary>
    /// Event that will throw Identification information on unfocused
    /// </summary>
    public event EventHandler IdentificationCompleted;

    private void uxIdentificationRadEntry_Unfocused(object sender, FocusEventArgs e)
    {
        // The focus event args are passed as the sender, not the entry.
        IdentificationCompleted?.Invoke(e, new EventArgs());
    }

    /// <summary>
    /// Event that will trigger when the identification field has been changed
    /// </summary>
    public event EventHandler IdentificationChanged;

    private void uxIdentificationRadEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        // The entry itself is the sender, so subscribers can read its current text from it.
        IdentificationChanged?.Invoke(uxIdentificationRadEntry, new EventArgs());
    }

    #endregion

    #region Password

    /// <summary>
    /// Event that will trigger when the Password has been changed
    /// </summary>
    public event EventHandler PasswordChanged;
    private void uxPasswordRadEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        PasswordChanged?.Invoke(e, new EventArgs());
    }

    #endregion

    #region Email

    /// <summary>
    /// Event that will trigger when the email field has lost focus
    /// </summary>
    public event EventHandler EmailChanged;
    
    private void uxEmailRadEntry_Unfocused(object sender, FocusEventArgs e)
    {
        // Despite the event's name, this fires on losing focus, not on each keystroke.
        EmailChanged?.Invoke(uxEmailRadEntry, new EventArgs());
    }

    #endregion

    #region Password Image Controls
    private void PasswordImageTapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        uxPasswordRadEntry.Focus();
    }

    #endregion

    #region View Password Image Controls

    /// <summary>
    /// Event that will trigger when the View password image has been tapped 
    /// </summary>
    public event EventHandler ViewPasswordImageTap;
    
    private void ViewPasswordImageTapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        // The event is raised before masking flips, so a synchronous subscriber still sees the
        // previous IsPassword value.
        ViewPasswordImageTap?.Invoke(e, new EventArgs());

        if (uxPasswordRadEntry.IsPassword)
        {
            uxPasswordRadEntry.IsPassword = false;
        }
        else
        {
            uxPasswordRadEntry.IsPassword = true;
        }
    }
    #endregion

    #region Filter
    public event EventHandler CityChanged;
    public event EventHandler StateChanged;

    private const string StateSuggestionViewDataTemplateKey = "StateSuggestionViewDataTemplate";
    private const string CitySuggestionViewDataTemplateKey = "CitySuggestionViewDataTemplate";

    private void UxStateListView_SelectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        // A negative index (for example -1 on removals or resets) means no newly selected item, so
        // the notification is ignored.
        if (e.NewStartingIndex < 0)
        {
            return;
        }
        // The city is cleared before the new state is applied, so an old city does not remain
        // under a different state.
        UxCityRadAutoCompleteView.Text = string.Empty;
        SelectionChanged(UxStateRadAutoCompleteView, e, UxStateRadAutoCompleteView_SuggestionItemSelected);
    }
    private void UxCityListView_SelectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        if (e.NewStartingIndex < 0)
        {
            return;
        }
        SelectionChanged(UxCityRadAutoCompleteView, e, UxCityRadAutoCompleteView_SuggestionItemSelected);
    }

    private void SelectionChanged(RadAutoComplete sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e, Action<object, SuggestionItemSelectedEventArgs> suggestionItemSelectedEvent)
    {
        object value = e.NewItems[e.NewStartingIndex];
        if (value == null)
        {
            return;
        }

        string displayName;
        // This is an exact type check. Any item that is not a StateDTO is cast to CityDTO, which
        // throws InvalidCastException for any other type.
        if (value.GetType() == typeof(StateDTO))
        {
            displayName = ((StateDTO)value).Name;
        }
        else
        {
            displayName = ((CityDTO)value).Name;
        }

        sender.Text = displayName;
        sender.HideSuggestions();
        // Invoking the handler directly makes a list selection raise StateChanged or CityChanged,
        // just like a suggestion pick.
        suggestionItemSelectedEvent.Invoke(sender, new SuggestionItemSelectedEventArgs(value));
    }

    private void UxStateRadAutoCompleteView_SuggestionItemSelected(object sender, SuggestionItemSelectedEventArgs e)
    {
        UxCityRadAutoCompleteView.Text = string.Empty;
        // The selection args, which wrap the chosen item, are passed as the sender.
        StateChanged?.Invoke(e, new EventArgs());
    }

    private void UxCityRadAutoCompleteView_SuggestionItemSelected(object sender, SuggestionItemSelectedEventArgs e)
    {
        CityChanged?.Invoke(e, new EventArgs());
    }

    private void TypeIdentificationImageTapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        uxIdentificationTypeComboBox.Focus();
    }

    private void UxStateRadAutoCompleteView_TextChanged(object sender, TextChangedEventArgs e)
    {
        // StateChanged fires on every text change. When the state is emptied, for example "Ohio"
        // becomes "", the city text is cleared too.
        StateChanged?.Invoke(e, new EventArgs());
        if (string.IsNullOrEmpty(e.NewTextValue))
        {
            UxCityRadAutoCompleteView.Text = string.Empty;
        }
    }

    public event EventHandler IdentificationFocused;

    private void uxIdentificationRadEntry_Focused(object sender, FocusEventArgs e)
    {
        // Unlike the other identification events, this forwards the original sender.
        IdentificationFocused?.Invoke(sender, new EventArgs());
    }

    private void UxCityRadAutoCompleteView_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Every text change raises CityChanged, with the change args as the sender.
        CityChanged?.Invoke(e, new EventArgs());
    }
    #endregion
}
