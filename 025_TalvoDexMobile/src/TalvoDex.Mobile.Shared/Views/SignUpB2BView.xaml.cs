using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Controls;
using TalvoDex.Mobile.Shared.ViewModels;
using System.Text.RegularExpressions;
using Telerik.Maui.Controls.AutoComplete;

namespace TalvoDex.Mobile.Shared.Views
{
    /// <summary>
    /// Vista del registro B2B
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignUpB2BView : Evmeria.Mobile.Core.ContentPage
    {
        #region Miembros
        private bool _isValidateIdentification = false;
        private SignUpB2BViewModel _viewModel;
        private const string IdentificationPropertyName = nameof(SignUpB2BViewModel.Identification);
        private const string IdentificationTypePropertyName = nameof(SignUpB2BViewModel.IdentificationType);
        #endregion


        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public SignUpB2BView()
        {
            InitializeComponent();

            var items = uxSignUpWizardRadSlideView.ItemsSource as IList<ContentView>;

            var addressControl = items[0] as SignUpCompositeAddressControl;
            var basicInformationControl = items[1] as SignUpBasicInformationControl;
            var comercialInformationControl = items[2] as SignUpComercialInformationB2BControl;
            var credentialControl = items[3] as SignUpCredentialB2BControl;

            #region addressControl events
            addressControl.StateChanged += CompositeAddressSignUpControl_StateChanged;
            addressControl.CityChanged += CompositeAddressSignUpControl_CityChanged;
            addressControl.NeighborhoodChanged += CompositeAddressSugnUpControl_NeighborhoodChanged;
            #endregion

            #region basicInformationControl events
            basicInformationControl.IdentificationCompleted += BasicInformationControl_IdentificationCompleted;
            basicInformationControl.IdentificationTypeChanged += BasicInformationControl_IdentificationTypeChanged;
            basicInformationControl.BirthdateChanged += BasicInformationControl_BirthdateChanged;
            basicInformationControl.IdentificationChanged += BasicInformationControl_IdentificationChanged;
            basicInformationControl.BusinessNameChanged += BasicInformationControl_BusinessNameChanged;
            basicInformationControl.FirstNameChanged += BasicInformationControl_FirstNameChanged;
            basicInformationControl.SecondNameChanged += BasicInformationControl_SecondNameChanged;
            basicInformationControl.SurnameChanged += BasicInformationControl_SurnameChanged;
            basicInformationControl.SecondSurnameChanged += BasicInformationControl_SecondSurnameChanged;
            #endregion

            #region credentialControl events
            credentialControl.PasswordChanged += CredentialSignUpControl_PasswordChanged;
            credentialControl.EmailChanged += CredentialSignUpControl_EmailChanged;
            credentialControl.ConfirmEmailChanged += CredentialSignUpControl_ConfirmEmailChanged;
            #endregion

            #region comercialInformationControl events
            comercialInformationControl.EstablishmentNameChanged += ComercialInformationControl_EstablishmentNameChanged;
            comercialInformationControl.PhotoTaked += ComercialInformationControl_PhotoTaked;
            comercialInformationControl.SetParent(this);
            #endregion
        }

        /// <summary>
        /// Evento para capturar foto
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComercialInformationControl_PhotoTaked(object sender, EventArgs e)
        {
            var photoStream = sender as Stream;

            if (photoStream != null)
            {
                var viewModel = BindingContext as SignUpB2BViewModel;
                viewModel.ProcessTakePhoto(photoStream);
            }
        }

        #region Events
        /// <summary>
        /// Process the business name textbox typed event
        /// </summary>
        /// <param name="sender">event's sender</param>
        /// <param name="e">event's data arguments</param>
        private void BasicInformationControl_BusinessNameChanged(object sender, EventArgs e)
        {
            (sender as Entry).Text = (sender as Entry).Text.ToUpperInvariant();
        }

        private void ComercialInformationControl_EstablishmentNameChanged(object sender, EventArgs e)
        {
            (sender as Entry).Text = (sender as Entry).Text.ToUpperInvariant();
        }
        /// <summary>
        /// Process the secondSurname textbox typed event
        /// </summary>
        /// <param name="sender">event's sender</param>
        /// <param name="e">event's data arguments</param>
        private void BasicInformationControl_SecondSurnameChanged(object sender, EventArgs e)
        {
            (sender as Entry).Text = (sender as Entry).Text.ToUpperInvariant();
        }
        /// <summary>
        /// Process the surname textbox typed event
        /// </summary>
        /// <param name="sender">event's sender</param>
        /// <param name="e">event's data arguments</param>
        private void BasicInformationControl_SurnameChanged(object sender, EventArgs e)
        {
            (sender as Entry).Text = (sender as Entry).Text.ToUpperInvariant();
        }
        /// <summary>
        /// Process the secondName textbox typed event
        /// </summary>
        /// <param name="sender">event's sender</param>
        /// <param name="e">event's data arguments</param>
        private void BasicInformationControl_SecondNameChanged(object sender, EventArgs e)
        {
            (sender as Entry).Text = (sender as Entry).Text.ToUpperInvariant();
        }
        /// <summary>
        /// Process the name textbox typed event
        /// </summary>
        /// <param name="sender">event's sender</param>
        /// <param name="e">event's data arguments</param>
        private void BasicInformationControl_FirstNameChanged(object sender, EventArgs e)
        {
            (sender as Entry).Text = (sender as Entry).Text.ToUpperInvariant();
        }
       
        /// <summary>
        /// Process identification textbox
        /// </summary>
        /// <param name="sender">event's sender</param>
        /// <param name="e">event's data arguments</param>
        private void BasicInformationControl_IdentificationChanged(object sender, EventArgs e)
        {
            var entry = sender as Entry;

            if (entry is not null)
            {
                var isValid = Regex.IsMatch(entry.Text, _viewModel.IdentificationRegex);

                if (entry.Text.Length > 0)
                {
                    entry.Text = isValid ? entry.Text : entry.Text.Remove(entry.Text.Length - 1);
                }
            }
        }
        /// <summary>
        /// Process the birthdate selection event
        /// </summary>
        /// <param name="sender">event's sender</param>
        /// <param name="e">event's data arguments</param>
        private void BasicInformationControl_BirthdateChanged(object sender, EventArgs e)
        {
            if (sender is null)
            {
                return;
            }

            DateTime? birthdate = sender as DateTime?;

            if (birthdate != null && !birthdate.Equals(DateTime.MinValue))
            {
                _viewModel.Birthdate = birthdate;
            }
        }
        /// <summary>
        /// Process the confirmed email textbox text changed event
        /// </summary>
        /// <param name="sender">event's sender</param>
        /// <param name="e">event's data arguments</param>
        private void CredentialSignUpControl_ConfirmEmailChanged(object sender, EventArgs e)
        {
            bool emailConfirmationError = (bool)sender;
            var viewModel = BindingContext as SignUpB2BViewModel;
            viewModel.ConfirmEmailNotValid = emailConfirmationError;
        }
        /// <summary>
        /// Process the email textbox text changed event
        /// </summary>
        /// <param name="sender">event's sender</param>
        /// <param name="e">event's data arguments</param>
        private void CredentialSignUpControl_EmailChanged(object sender, EventArgs e)
        {
            var entry = sender as Entry;

            if (entry is not null)
            {
                var viewModel = BindingContext as SignUpB2BViewModel;
                viewModel.EmailNotValid = !entry.Text.IsAnEmail();
            }
        }
        /// <summary>
        /// Ocurre cuando el ContentPAge tiene cambio de VM
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            _viewModel = GetViewModel<SignUpB2BViewModel>();
            _viewModel.PropertyChanged -= _viewModel_PropertyChanged;
            _viewModel.PropertyChanged += _viewModel_PropertyChanged;
        }

        private void _viewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(IdentificationPropertyName) || e.PropertyName.Equals(IdentificationTypePropertyName))
            {
                _isValidateIdentification = true;
            }
        }
        /// <summary>
        /// Evento de control de tipo de identificacion
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BasicInformationControl_IdentificationTypeChanged(object sender, EventArgs e)
        {
            ValidateIdentification();
            var picker = sender as Telerik.Maui.Controls.RadListPicker;

            if (picker.SelectedItem != null)
            {
                var item = picker.SelectedItem as IdentificationTypeDTO;
                _viewModel.EnableCommercialField = item.ReferenceCode != null && item.ReferenceCode.Equals(_viewModel.DefaultReferenceCodeNIT);
                _viewModel.DisableControlName = (_viewModel.DisableFieldCifin) ? ((!_viewModel.EnableCommercialField) ? true : false) : _viewModel.DisableFieldCifin;
            }

        }
        /// <summary>
        /// Evento para detectar que se completo el numero de identificacion.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BasicInformationControl_IdentificationCompleted(object sender, EventArgs e)
        {
            _viewModel.SetDefaultValuesCifin();
            ValidateIdentification();
        }
        /// <summary>
        /// hace la validacion 
        /// </summary>
        private void ValidateIdentification()
        {
            if (!_viewModel.Identification.IsNullOrEmpty() && _viewModel.IdentificationType is not null && _isValidateIdentification)
            {
                _viewModel.ValidateCustomerCommand.Execute(null);
                _isValidateIdentification = false;
                _viewModel.DisableControlName = (_viewModel.DisableFieldCifin) ? ((!_viewModel.EnableCommercialField) ? true : false) : _viewModel.DisableFieldCifin;
            }
        }

        /// <summary>
        /// Process the state autocomplete textbox select item event
        /// </summary>
        /// <param name="sender">event's sender</param>
        /// <param name="e">event's data arguments</param>
        private async void CompositeAddressSignUpControl_StateChanged(object sender, EventArgs e)
        {
            var selectionObject = sender as SuggestionItemSelectedEventArgs;
            var text = sender as TextChangedEventArgs;
            var viewModel = BindingContext as SignUpB2BViewModel;

            if (selectionObject is not null)
            {
                viewModel.State = selectionObject.DataItem as StateDTO;
                await viewModel.GetCitiesByStatesIdAsync(viewModel.State.Id);
            }
            else if (text.NewTextValue.IsNullOrEmpty())
            {
                viewModel.State = new StateDTO();
            }
        }
        /// <summary>
        /// Process the city autocomplete  textbox select items event
        /// </summary>
        /// <param name="sender">event's sender</param>
        /// <param name="e">event's data arguments</param>
        private async void CompositeAddressSignUpControl_CityChanged(object sender, EventArgs e)
        {
            var selectionObject = sender as SuggestionItemSelectedEventArgs;
            var text = sender as TextChangedEventArgs;
            var viewModel = BindingContext as SignUpB2BViewModel;

            if (selectionObject is not null)
            {
                viewModel.City = selectionObject.DataItem as CityDTO;
                await viewModel.GetNeighborhoodsAsync(viewModel.City.Id);
            }
            else if (text.NewTextValue.IsNullOrEmpty())
            {
                viewModel.City = new CityDTO();
            }
        }
        /// <summary>
        /// Process the neighborhood autocomplete textbox select items event
        /// </summary>
        /// <param name="sender">event's sender</param>
        /// <param name="e">event's data arguments</param>
        private void CompositeAddressSugnUpControl_NeighborhoodChanged(object sender, EventArgs e)
        {
            var viewModel = GetViewModel<SignUpB2BViewModel>();
            var selectionObject = sender as SuggestionItemSelectedEventArgs;
            var text = sender as TextChangedEventArgs;

            if (text != null && text.NewTextValue.Equals(viewModel.Neighborhood.Name))
            {
                return;
            }

            viewModel.Neighborhood = selectionObject == null ? new NeighborhoodComboElementDTO() : selectionObject.DataItem as NeighborhoodComboElementDTO;
        }
        /// <summary>
        /// Process the password textbox typed event
        /// </summary>
        /// <param name="sender">event's sender</param>
        /// <param name="e">event's data arguments</param>
        private void CredentialSignUpControl_PasswordChanged(object sender, EventArgs e)
        {
            var text = sender as TextChangedEventArgs;

            if (text != null)
            {
                var viewModel = BindingContext as SignUpB2BViewModel;
                viewModel.SetStrongPasswordLevel(text.NewTextValue);
            }
        }
        /// <summary>
        /// Process the previous button clicked event
        /// </summary>
        /// <param name="sender">event's sender</param>
        /// <param name="e">event's data arguments</param>
        private async void uxPreviousButton_Clicked(object sender, EventArgs e)
        {
            var viewModel = GetViewModel<SignUpB2BViewModel>();
            viewModel.NameNextButton = "Continuar";

            if (!_viewModel.IsComercialInformation && uxSignUpWizardRadSlideView.CurrentIndex == 3)
            {
                uxSignUpWizardRadSlideView.CurrentIndex -= 2;
            }
            else
            {
                uxSignUpWizardRadSlideView.CurrentIndex--;
            }

            if (uxSignUpWizardRadSlideView.CurrentIndex == 0)
            {
                viewModel.BackButton = false;
            }

            await uxScrollView.ScrollToAsync(0, 0, false);
        }
        /// <summary>
        /// Process the next button clicked event
        /// </summary>
        /// <param name="sender">event's sender</param>
        /// <param name="e">event's data arguments</param>
        private async void uxNextButton_Clicked(object sender, EventArgs e)
        {
            var context = GetViewModel<SignUpB2BViewModel>();

            if (!await context.SlidingToIndexAsync(uxSignUpWizardRadSlideView.CurrentIndex))
            {
                if (!_viewModel.IsComercialInformation && uxSignUpWizardRadSlideView.CurrentIndex == 1)
                {
                    uxSignUpWizardRadSlideView.CurrentIndex += 2;
                }
                else
                {
                    uxSignUpWizardRadSlideView.CurrentIndex++;
                }

                await uxScrollView.ScrollToAsync(0, 0, false);
            }

            context.BackButton = uxSignUpWizardRadSlideView.CurrentIndex > 0;
        }
        #endregion
    }
}
