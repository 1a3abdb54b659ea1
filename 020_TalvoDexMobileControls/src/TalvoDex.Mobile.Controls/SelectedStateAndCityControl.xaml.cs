/*
 * Shows the current branch office description as a tappable label and opens a popup for choosing a
 * state and city. The label text comes from CustomerHelper. It loads when SetParentAsync supplies
 * the page the popup is placed on, and again whenever CustomerHelper raises BranchOfficeChanged.
 * The city picker stays disabled until the state picker holds a StateDTO. Tapping either picker's
 * image moves focus to that picker.
 */
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Services.Helpers;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SelectedStateAndCityControl : ContentView
{
    public SelectedStateAndCityControl()
    {
        InitializeComponent();

        this.PopupAddress.OutsideBackgroundColor = Color.FromRgba(128, 128, 128, 64);
        // Cities stay unavailable until a state is chosen in the state picker.
        this.UxCitiesPicker.IsEnabled = false;

        CustomerHelper.BranchOfficeChanged += CustomerHelper_BranchOfficeChanged;
    }

    #region Handlers
    private async void CustomerHelper_BranchOfficeChanged(BranchOfficeChangedArgs branchOfficeChangedArgs)
    {
        await SetCustomerAddressAsync();
    }
    #endregion

    #region Public

    public async Task SetParentAsync(ContentPage parentPage)
    {
        this.PopupAddress.PlacementTarget = parentPage;

        await SetCustomerAddressAsync();
    }

    public void CloseControl()
    {
        if (PopupAddress.IsOpen)
        {
            PopupAddress.IsOpen = false;
        }
    }
    #endregion

    #region Private 

    private async Task SetCustomerAddressAsync()
    {
        var addressText = await CustomerHelper.GetBranchOfficeDescriptionAsync();

        SetCustomerAddress(addressText);
    }

    private void SetCustomerAddress(string address)
    {
        // For example, the description "Centro" is displayed as "Centro >".
        this.UxSelectedAddressDisplayName.Text = $"{address} >";
    }

    #endregion


    private void ClickGestureRecognizer_Clicked(object sender, EventArgs e)
    {
        PopupAddress.IsOpen = true;
    }

    private void UxStatesListPicker_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.UxCitiesPicker.IsEnabled = false;
        var selectedItem = this.UxStatesListPicker?.SelectedItem;
        if (selectedItem == null)
        {
            return;
        }
     
        // The exact runtime type is compared, so an item of a type derived from StateDTO leaves
        // the city picker disabled.
        if (selectedItem.GetType() == typeof(StateDTO))
        {
            this.UxCitiesPicker.IsEnabled = true;
        } else
        {
            this.UxCitiesPicker.IsEnabled = false;
        }
    }

    private void StatesListPickerImageTapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        if (this.UxStatesListPicker.IsFocused)
        {
            this.UxStatesListPicker.Unfocus();
        }

        // Unfocusing first lets Focus take effect again when the picker already had focus.
        this.UxStatesListPicker.Focus();
    }

    private void CitiesListPickerImageTapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
      
        if (this.UxCitiesPicker.IsEnabled)
        {
            if (this.UxCitiesPicker.IsFocused)
            {
                this.UxCitiesPicker.Unfocus();
            }

            this.UxCitiesPicker.Focus();
        }
    }
}
