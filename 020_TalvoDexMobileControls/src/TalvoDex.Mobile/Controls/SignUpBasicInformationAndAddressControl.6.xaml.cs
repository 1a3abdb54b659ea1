/*
 * Drives an address autocomplete where typed text filters the dropdown's places and a chosen place
 * is copied into the SignUpViewModel in the control's binding context. Filtering happens only from
 * three characters and only once _foundPlaces is set.
 */
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Core.DTO.CommunityUser;
using TalvoDex.Mobile.Views.GetStarted.ViewModels;
using Telerik.Maui.Controls.Compatibility;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpBasicInformationAndAddressControl : ContentView
{
    private ObservableCollection<Place> _foundPlaces;
    private ObservableCollection<Place> _originalPlaces;
    
    public SignUpBasicInformationAndAddressControl()
    {
        InitializeComponent();

        _placesAutoCompleteView.SelectionChanged += (object? sender, SelectionChangedEventArgs e) =>
        {
            // A null NewValue casts to null, so clearing the selection leaves CurrentLocation
            // unchanged.
            var location = (Place)e.NewValue;
            var singUpVM = _placesAutoCompleteView.BindingContext as SignUpViewModel;
            if (singUpVM != null && location != null)
            {
                singUpVM.CurrentLocation = location;
            }
        };
    }
    
    private void OnTextChange(object? sender, string e)
    {
        var text = ((AutoCompleteView)sender!).Text;
        // For example, "ab" closes the dropdown while "abc" filters; ItemsSource keeps its
        // previous list.
        if (text == null || text.Length < 3)
        {
            _placesAutoCompleteView.IsDropDownOpen = false;
        }
        else if (_foundPlaces != null)
        {
            var listing = Filter(text);
            if (listing.Count == 0)
            {
                // When nothing matches, one fixed placeholder place is shown instead of an empty
                // dropdown.
                _placesAutoCompleteView.ItemsSource = new ObservableCollection<Place>
                    { new() { Name = "Centre inconnu", Latitude = 0.1688, Longitude = 42.6987 } };
                _placesAutoCompleteView.IsDropDownOpen = true;
            }
            else
            {
                _placesAutoCompleteView.ItemsSource = listing;
                _placesAutoCompleteView.IsDropDownOpen = true;
            }
        }
    }
}
