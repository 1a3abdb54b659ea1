/*
 * Code-behind for a sign-up page that checks identification, email and password input and drives
 * address lookups. The constructor routes events from the embedded uxSignUpSummarizedControl to
 * handlers that write into SignUpB2CViewModel. That view model is only resolved in
 * OnBindingContextChanged, so every handler relies on the binding context being set before the
 * control raises events. A private flag, set whenever the view model reports an Identification
 * change, decides whether a completed identification is sent to ValidateCustomerCommand. Picking a
 * state or city loads the next level of address data.
 */
using Evmeria.Core.Extensions;
using Evmeria.Mobile.Core;
using ContentPage = Evmeria.Mobile.Core.ContentPage;
using Evmeria.Mobile.Core.Controls;
using Evmeria.Mobile.Core.Enums;
using Evmeria.Mobile.Core.Interfaces;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Controls;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Shared.ViewModels;
using Telerik.Maui.Controls.AutoComplete;
using Color = Microsoft.Maui.Graphics.Color;
using System.Text.RegularExpressions;
using Entry = Microsoft.Maui.Controls.Entry;
using TextChangedEventArgs = Microsoft.Maui.Controls.TextChangedEventArgs;

namespace TalvoDex.Mobile.Shared.Views;

public partial class SignUpB2CView : ContentPage
{
    private readonly IDeviceCommunicatorService _deviceCommunicatorService;
    /// <summary>
    /// Null until OnBindingContextChanged runs; every handler below dereferences it without a
    /// check.
    /// </summary>
    private SignUpB2CViewModel SignUpB2CViewModel;
    /// <summary>
    /// Becomes true when the view model raises PropertyChanged for Identification and false again
    /// after ValidateCustomerCommand runs, so a number that has not changed is not validated a
    /// second time.
    /// </summary>
    private bool _isValidateIdentification = false;
    private const string IdentificationPropertyName = "Identification";
        
    public SignUpB2CView(IDeviceCommunicatorService deviceCommunicatorService)
	{
        InitializeComponent();
        _deviceCommunicatorService=deviceCommunicatorService;

        uxSignUpSummarizedControl.ViewPasswordImageTap += SignUpSummarizedControl_ViewPasswordImageTap;
        uxSignUpSummarizedControl.IdentificationCompleted += SignUpSummarizedControl_IdentificationCompleted;
        uxSignUpSummarizedControl.PasswordChanged += SignUpSummarizedControl_PasswordChanged;
        uxSignUpSummarizedControl.EmailChanged += SignUpBasicInformationAndAddressControl_EmailChanged;
        uxSignUpSummarizedControl.StateChanged += SignUpBasicInformationAndAddressControl_StateChanged;
        uxSignUpSummarizedControl.CityChanged += SignUpBasicInformationAndAddressControl_CityChanged;
        uxSignUpSummarizedControl.IdentificationChanged += SignUpBasicInformationAndAddressControl_IdentificationChanged;
        uxSignUpSummarizedControl.IdentificationFocused += SignUpBasicInformationAndAddressControl_IdentificationFocused;
    }
    /// <summary>
    /// Flips ShowPassword, so each tap alternates between showing and hiding the password.
    /// </summary>
    private void SignUpSummarizedControl_ViewPasswordImageTap(object sender, EventArgs e)
    {
        if (SignUpB2CViewModel.ShowPassword)
            SignUpB2CViewModel.ShowPassword = false;
        else
            SignUpB2CViewModel.ShowPassword = true;
    }

    private void SignUpSummarizedControl_IdentificationCompleted(object sender, EventArgs e)
    {
        ValidateIdentification();
    }

    private void SignUpBasicInformationAndAddressControl_IdentificationChanged(object sender, EventArgs e)
    {
        // Works as an input filter: after each change the whole text is tested against
        // IdentificationRegex, and only the last character is dropped if it fails. For example, if
        // the pattern accepts only digits, "12a" becomes "12".
        if (sender is Entry Identification)
        {
            bool isValid = Regex.IsMatch(Identification.Text, SignUpB2CViewModel.IdentificationRegex);
            // Guards Remove against an index of -1 when the text is empty.
            if (Identification.Text.Length > 0)
            {
                Identification.Text = isValid ? Identification.Text : Identification.Text.Remove(Identification.Text.Length - 1);
            }
        }
    }
    /// <summary>
    /// Checks run in order: state and city codes first, then a non-empty identification, a type
    /// with a ReferenceCode and a pending change. The second failure also clears the entered
    /// identification.
    /// </summary>
    private void ValidateIdentification()
    {
        if (SignUpB2CViewModel.State.Code == null || SignUpB2CViewModel.City.Code == null)
        {
            _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "No olvides seleccionar el Departamento y la Ciudad.");
            return;
        }
        if (SignUpB2CViewModel.Identification.IsNullOrEmpty() || SignUpB2CViewModel.IdentificationType == null || SignUpB2CViewModel.IdentificationType.ReferenceCode == null || !_isValidateIdentification)
        {
            _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "No olvides seleccionar el Tipo de Documento e ingresar el Número de Identificación");
            SignUpB2CViewModel.Identification = string.Empty;
            return;
        }
        SignUpB2CViewModel.ValidateCustomerCommand.Execute(null);
        // Reset after the command runs, so a later Completed event without a new edit goes to the
        // warning branch.
        _isValidateIdentification = false;
    }
    /// <summary>
    /// Only warns when state or city is missing; focus is not blocked and nothing is cleared.
    /// </summary>
    private void SignUpBasicInformationAndAddressControl_IdentificationFocused(object sender, EventArgs e)
    {
        if (SignUpB2CViewModel.State.Code == null || SignUpB2CViewModel.City.Code == null)
        {
            _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "No olvides seleccionar el Departamento y la Ciudad.");
            return;
        }
    }

    private void SignUpBasicInformationAndAddressControl_EmailChanged(object sender, EventArgs e)
    {
        if (sender is Entry Email)
        {
            // Empty text skips the check and leaves IsEmailValid at its previous value.
            if (Email.Text.Length > 0)
            {
                if (!Email.Text.IsAnEmail())
                {
                    SignUpB2CViewModel.IsEmailValid = false;
                    _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "El correo ingresado no es valido, verificalo e intenta nuevamente.");
                    return;
                }
                SignUpB2CViewModel.IsEmailValid = true;
            }
        }
    }
    private void SignUpSummarizedControl_PasswordChanged(object sender, EventArgs e)
    {
        // The control passes the TextChangedEventArgs as the sender, so the new text is read from
        // it.
        if (sender is TextChangedEventArgs textChanged)
        {
            SetStrongPasswordLevel(textChanged.NewTextValue);
        }
    }

    /// <summary>
    /// Maps the helper's score to a colour, fill and label: 5 gives green and "Fuerte", 4 blue and
    /// "Buena", 2–3 orange and "Medio", 1 red and "Debil", and anything lower red and "Muy debil".
    /// </summary>
    public void SetStrongPasswordLevel(string password)
    {
        int security = PasswordSecurityCheckHelper.GetPasswordStrength(password);

        SignUpB2CViewModel.StrongBarPasswordColor = security == 5 ? Colors.Green :
                                     security == 4 ? Colors.Blue :
                                     security > 1 ? Colors.Orange : Colors.Red;

        // The score is scaled to 0–1 for the bar: 4 × 20 / 100 = 0.8, and 5 gives 1.0.
        SignUpB2CViewModel.StrongPasswordLevel = (((decimal)security) * 20) / 100;
        SignUpB2CViewModel.StrongPasswordLabel = security == 5 ? "Fuerte" :
                                 security == 4 ? "Buena" :
                                 security > 1 ? "Medio" : security > 0 ? "Debil" : "Muy debil";
    }

    private async void SignUpBasicInformationAndAddressControl_StateChanged(object sender, EventArgs e)
    {
        // A chosen suggestion stores the state and loads its cities by Id. If the text is cleared
        // instead, State is replaced with an empty StateDTO.
        if (sender is SuggestionItemSelectedEventArgs suggestionSelected)
        {
            SignUpB2CViewModel.State = suggestionSelected.DataItem as StateDTO;
            await SignUpB2CViewModel.GetCitiesByStatesIdAsync(SignUpB2CViewModel.State.Id);
        }
        else
        {
            if (sender is TextChangedEventArgs suggestions)
            {
                if (suggestions.NewTextValue.IsNullOrEmpty())
                    SignUpB2CViewModel.State = new StateDTO();
            }
        }
    }

    private async void SignUpBasicInformationAndAddressControl_CityChanged(object sender, EventArgs e)
    {
        // Same pattern as the state handler, one level down: a chosen city loads its
        // neighborhoods, and clearing the text resets City to an empty CityDTO.
        if (sender is SuggestionItemSelectedEventArgs suggestionSelected)
        {
            SignUpB2CViewModel.City = suggestionSelected.DataItem as CityDTO;
            await SignUpB2CViewModel.GetNeighborhoodsAsync(SignUpB2CViewModel.City.Id);
        }
        else
        {
            if (sender is TextChangedEventArgs suggestions)
            {
                if (suggestions.NewTextValue.IsNullOrEmpty())
                    SignUpB2CViewModel.City = new CityDTO();
            }
        }
    }

    private void _viewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Any change to Identification counts, including programmatic ones such as the reset in
        // ValidateIdentification.
        if (e.PropertyName.Equals(IdentificationPropertyName))
        {
            _isValidateIdentification = true;
        }
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        SignUpB2CViewModel = GetViewModel<SignUpB2CViewModel>();
        // Removing before adding keeps a single subscription when the binding context is set again
        // to the same view model.
        SignUpB2CViewModel.PropertyChanged -= _viewModel_PropertyChanged;
        SignUpB2CViewModel.PropertyChanged += _viewModel_PropertyChanged;
    }
}
