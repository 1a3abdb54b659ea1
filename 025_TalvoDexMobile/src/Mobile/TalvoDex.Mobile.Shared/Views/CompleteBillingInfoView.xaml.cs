/*
 * Code-behind for a sign-up billing page that sends input events from two composite controls into
 * one shared view model, which it takes from the binding context. Both controls feed the same
 * state, city and neighborhood handling: choosing a state loads its cities, choosing a city loads
 * its neighborhoods, and clearing the text resets the choice to an empty object. The
 * basic-information control also reports identification, password and email input, which is
 * filtered, scored or checked as it arrives. A customer check runs once after each change to the
 * identification value, when entry completes or the identification type changes.
 */
using Evmeria.Core.Extensions;
using TalvoDex.Mobile.Shared.ViewModels;
using System;
using System.Text.RegularExpressions;
using System.ComponentModel;
using Evmeria.Mobile.Core;


namespace TalvoDex.Mobile.Shared.Views
{
    public partial class CompleteBillingInfoView : Evmeria.Mobile.Core.ContentPage
    {
        /// <summary>
        /// Set in OnBindingContextChanged, so the handlers assume the binding context has been
        /// assigned before any control raises an event.
        /// </summary>
        private CompleteBillingInfoViewModel _viewModel;
        /// <summary>
        /// True after the view model reports an Identification change, and reset once
        /// ValidateCustomerCommand runs, so the customer check runs at most once per new
        /// identification value.
        /// </summary>
        private bool _isValidateIdentification;
        /// <summary>
        /// Compared with PropertyChangedEventArgs.PropertyName to spot changes to the
        /// Identification property.
        /// </summary>
        private const string IdentificationPropertyName = "Identification";

        public CompleteBillingInfoView()
        {
            InitializeComponent();
            // The billing control raises only location events; the basic-information control below
            // adds identification, password and email events on top of the same location handling.
            uxSignUpCompleteBillingInfoControl.StateChanged += SignUpCompleteBillingInfoControl_StateChanged;
            uxSignUpCompleteBillingInfoControl.CityChanged += SignUpCompleteBillingInfoControl_CityChanged;
            uxSignUpCompleteBillingInfoControl.NeighborhoodChanged += SignUpCompleteBillingInfoControl_NeighborhoodChanged;


            uxSignUpBasicInformationAndAddressControl.ViewPasswordImageTap += SignUpBasicInformationAndAddressControl_ViewPasswordImageTap;
            uxSignUpBasicInformationAndAddressControl.IdentificationCompleted += SignUpBasicInformationAndAddressControl_IdentificationCompleted;
            uxSignUpBasicInformationAndAddressControl.IdentificationTypeChanged += SignUpBasicInformationAndAddressControl_IdentificationTypeChanged;
            uxSignUpBasicInformationAndAddressControl.PasswordChanged += SignUpBasicInformationAndAddressControl_PasswordChanged;
            uxSignUpBasicInformationAndAddressControl.EmailChanged += SignUpBasicInformationAndAddressControl_EmailChanged;
            uxSignUpBasicInformationAndAddressControl.StateChanged += SignUpBasicInformationAndAddressControl_StateChanged;
            uxSignUpBasicInformationAndAddressControl.CityChanged += SignUpBasicInformationAndAddressControl_CityChanged;
            uxSignUpBasicInformationAndAddressControl.NeighborhoodChanged += SignUpBasicInformationAndAddressControl_NeighborhoodChanged;
            uxSignUpBasicInformationAndAddressControl.IdentificationChanged += SignUpBasicInformationAndAddressControl_IdentificationChanged;
            uxSignUpBasicInformationAndAddressControl.IdentificationFocused += SignUpBasicInformationAndAddressControl_IdentificationFocused;
        }

        private async void SignUpBasicInformationAndAddressControl_IdentificationFocused(object sender, EventArgs e)
        {
            // Runs the view model's state-and-city check whenever the identification field gets
            // focus.
            await _viewModel.ValidateStateAndCitySelected();            
        }

        private void SignUpBasicInformationAndAddressControl_IdentificationChanged(object sender, EventArgs e)
        {
            if (sender is Microsoft.Maui.Controls.Entry entry)
            {
                // The entry's current text is matched against the view model's pattern; on a
                // mismatch only the last character is dropped, so if the pattern allowed digits
                // only, "12a" would become "12".
                var result = Regex.IsMatch(entry.Text, _viewModel.IdentificationRegex);
                // Leaves empty text alone, because Remove(Length - 1) would get -1 as its index.
                if (entry.Text.Length > 0)
                {
                    entry.Text = result ? entry.Text : entry.Text.Remove(entry.Text.Length - 1);
                }
            }
        }

        private void SignUpBasicInformationAndAddressControl_NeighborhoodChanged(object sender, EventArgs e)
        {
            // The sender is tested against two types: a suggestion-selection object carries the
            // picked item, and a text-change object carries the typed text.
            var selectedItem = sender as Telerik.Maui.Controls.AutoComplete.SuggestionItemSelectedEventArgs;
            var textChanged = sender as Microsoft.Maui.Controls.TextChangedEventArgs;
            // Text that equals the current neighborhood's name keeps the current selection in
            // place.
            if (textChanged is not null && textChanged.NewTextValue.Equals(_viewModel.Neighborhood.Name))
            {
                return;
            }

            // Any other text change resets the neighborhood to an empty object, so a free-typed
            // value is never kept as a valid selection.
            _viewModel.Neighborhood = selectedItem is null
                    ? new TalvoDex.Core.DTO.NeighborhoodComboElementDTO()
                    : selectedItem.DataItem as TalvoDex.Core.DTO.NeighborhoodComboElementDTO;             
        }

        private async void SignUpBasicInformationAndAddressControl_CityChanged(object sender, EventArgs e)
        {
            var selectedItem = sender as Telerik.Maui.Controls.AutoComplete.SuggestionItemSelectedEventArgs;
            var textChanged = sender as Microsoft.Maui.Controls.TextChangedEventArgs;
            if (selectedItem is not null)
            {
                var city = selectedItem.DataItem as TalvoDex.Core.DTO.CityDTO;
                // When the location is still the default and a different city is picked, the view
                // model must approve the change first; if it declines, the current city stays and
                // no neighborhoods are loaded.
                if (_viewModel.IsDefaultStateAndCity && !_viewModel.City.Equals(city))
                {
                    if (!await _viewModel.ValidateChangeStateAndCityDefault())
                    {
                        return;
                    }
                }
                _viewModel.City = city;
                // The neighborhood list depends on the city, so it is reloaded from the id of the
                // city just stored.
                await _viewModel.GetNeighborhoodsAsync(_viewModel.City.Id);
            }
            else if (textChanged.NewTextValue.IsNullOrEmpty())
            {
                // Clearing the city text stores an empty city object rather than null.
                _viewModel.City = new TalvoDex.Core.DTO.CityDTO();
            }
        }

        private async void SignUpBasicInformationAndAddressControl_StateChanged(object sender, EventArgs e)
        {
            var selectedItem = sender as Telerik.Maui.Controls.AutoComplete.SuggestionItemSelectedEventArgs;            
            var textChanged = sender as Microsoft.Maui.Controls.TextChangedEventArgs;
            if (selectedItem is not null)
            {
                var state = selectedItem.DataItem as TalvoDex.Core.DTO.StateDTO;
                // Same guard as for cities: moving away from a default state needs the view
                // model's approval, and a refusal leaves state and cities untouched.
                if (_viewModel.IsDefaultStateAndCity && !_viewModel.State.Equals(state))
                {
                    if (!await _viewModel.ValidateChangeStateAndCityDefault())
                    {
                        return;
                    }
                }

                _viewModel.State = state;
                // Loads the cities of the newly stored state.
                await _viewModel.GetCitiesByStatesIdAsync(_viewModel.State.Id);
            }
            else if (textChanged.NewTextValue.IsNullOrEmpty())
            {
                // Clearing the state text stores an empty state object.
                _viewModel.State = new TalvoDex.Core.DTO.StateDTO();
            }
        }

        private void SignUpBasicInformationAndAddressControl_EmailChanged(object sender, EventArgs e)
        {
            var entry = sender as Microsoft.Maui.Controls.Entry;
            if (entry is not null)
            {
                // Re-evaluated on every change, so the invalid flag follows the text as it is
                // typed.
                _viewModel.EmailNotValid = !(entry.Text.IsAnEmail());
            }
        }

        private void SignUpBasicInformationAndAddressControl_PasswordChanged(object sender, EventArgs e)
        {
            var textChanged = sender as Microsoft.Maui.Controls.TextChangedEventArgs;
            if (textChanged is not null)
            {
                // The view model computes the password strength level from each new text value.
                _viewModel.SetStrongPasswordLevel(textChanged.NewTextValue);
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            _viewModel = GetViewModel<CompleteBillingInfoViewModel>();
            // Unsubscribing before subscribing keeps one handler attached when the binding context
            // is set more than once with the same view model.
            _viewModel.PropertyChanged -= _viewModel_PropertyChanged;
            _viewModel.PropertyChanged += _viewModel_PropertyChanged;
        }

        private void _viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(IdentificationPropertyName))
            {
                _isValidateIdentification = true;
            }
        }

        private void SignUpBasicInformationAndAddressControl_IdentificationTypeChanged(object sender, EventArgs e)
        {
            // Runs before the type is read, so a pending check uses the view model's current
            // IdentificationType.
            ValidateIdentification();

            var control = sender as Telerik.Maui.Controls.RadComboBox;

            if (control.SelectedItem is not null)
            {
                var identificationType = control.SelectedItem as TalvoDex.Core.DTO.IdentificationTypeDTO;

                // True only when the selected type has a ReferenceCode equal to
                // DefaultReferenceCodeNIT; a null ReferenceCode gives false.
                _viewModel.EnableCommercialField = identificationType.ReferenceCode != null && identificationType.ReferenceCode.Equals(_viewModel.DefaultReferenceCodeNIT);

                // Gives false when DisableFieldCifin is false, and otherwise the negation of
                // EnableCommercialField; for example, DisableFieldCifin true with an NIT type
                // gives false.
                _viewModel.DisableControlName = !_viewModel.DisableFieldCifin ? _viewModel.DisableFieldCifin : !_viewModel.EnableCommercialField;
            }
        }

        private void SignUpBasicInformationAndAddressControl_IdentificationCompleted(object sender, EventArgs e) => ValidateIdentification();

        /// <summary>
        /// Needs a non-empty identification, a selected type and an unchecked change; if any is
        /// missing the call does nothing and the flag stays set for a later try.
        /// </summary>
        private void ValidateIdentification()
        {
            if (!_viewModel.Identification.IsNullOrEmpty() && _viewModel.IdentificationType is not null && _isValidateIdentification)
            {
                _viewModel.ValidateCustomerCommand.Execute(null);
                // Cleared right after the command so repeated completion or type events on the
                // same value do not run the check again.
                _isValidateIdentification = false;

                // Applies the same DisableControlName rule as on a type change, using the flags as
                // they stand after the command runs.
                _viewModel.DisableControlName = !_viewModel.DisableFieldCifin ? _viewModel.DisableFieldCifin : !_viewModel.EnableCommercialField;
            }
        }

        private void SignUpBasicInformationAndAddressControl_ViewPasswordImageTap(object sender, EventArgs e)
        {
            // Each tap flips ShowPassword.
            if (_viewModel.ShowPassword)
            {
                _viewModel.ShowPassword = false;
                return;
            }
            _viewModel.ShowPassword = true;
        }

        private void SignUpCompleteBillingInfoControl_NeighborhoodChanged(object sender, EventArgs e)
        {
            var selectedItem = sender as Telerik.Maui.Controls.AutoComplete.SuggestionItemSelectedEventArgs;
            var textChanged = sender as Microsoft.Maui.Controls.TextChangedEventArgs;
            // Same neighborhood logic as the basic-information control, here for the billing
            // control's own events.
            if (textChanged is not null && textChanged.NewTextValue.Equals(_viewModel.Neighborhood.Name))
            {
                return;
            }

            _viewModel.Neighborhood = selectedItem is null
                    ? new TalvoDex.Core.DTO.NeighborhoodComboElementDTO()
                    : selectedItem.DataItem as TalvoDex.Core.DTO.NeighborhoodComboElementDTO;
        }

        private async void SignUpCompleteBillingInfoControl_CityChanged(object sender, EventArgs e)
        {
            var selectedItem = sender as Telerik.Maui.Controls.AutoComplete.SuggestionItemSelectedEventArgs;
            var textChanged = sender as Microsoft.Maui.Controls.TextChangedEventArgs;
            if (selectedItem is not null)
            {
                var city = selectedItem.DataItem as TalvoDex.Core.DTO.CityDTO;
                // Same default-location approval as the other city handler; a refusal keeps the
                // current city and skips loading neighborhoods.
                if (_viewModel.IsDefaultStateAndCity && !_viewModel.City.Equals(city))
                {
                    if (!await _viewModel.ValidateChangeStateAndCityDefault())
                    {
                        return;
                    }
                }
                _viewModel.City = city;
                await _viewModel.GetNeighborhoodsAsync(_viewModel.City.Id);
            }
            else if (textChanged.NewTextValue.IsNullOrEmpty())
            {
                _viewModel.City = new TalvoDex.Core.DTO.CityDTO();
            }
        }

        private async void SignUpCompleteBillingInfoControl_StateChanged(object sender, EventArgs e)
        {
            var selectedItem = sender as Telerik.Maui.Controls.AutoComplete.SuggestionItemSelectedEventArgs;
            var textChanged = sender as Microsoft.Maui.Controls.TextChangedEventArgs;
            if (selectedItem is not null)
            {
                var state = selectedItem.DataItem as TalvoDex.Core.DTO.StateDTO;
                // Same default-location approval as the other state handler; a refusal keeps the
                // current state and cities.
                if (_viewModel.IsDefaultStateAndCity && !_viewModel.State.Equals(state))
                {
                    if (!await _viewModel.ValidateChangeStateAndCityDefault())
                    {
                        return;
                    }
                }
                _viewModel.State = state;
                // Loads the cities of the newly stored state.
                await _viewModel.GetCitiesByStatesIdAsync(_viewModel.State.Id);
            }
            else if (textChanged.NewTextValue.IsNullOrEmpty())
            {
                _viewModel.State = new TalvoDex.Core.DTO.StateDTO();
            }
        }
    }
}
