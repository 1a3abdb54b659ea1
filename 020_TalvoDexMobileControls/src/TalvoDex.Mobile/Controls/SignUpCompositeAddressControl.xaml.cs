/*
 * Stores a postal code picked in the sign-up address combo box on the registration model's
 * address, creating the address if absent. It then rebinds this view to a context built from that
 * address, with a progress bar shown during the work.
 */
using Evmeria.Core.Api;
using Evmeria.Core.IoC;
using Evmeria.Mobile.Core;
using Evmeria.Mobile.Core.Helpers;
using TalvoDex.Core.DTO.Models;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Models;
using Telerik.Maui.Controls.Compatibility.DataControls.DataForm;
using Telerik.Maui.Controls.Compatibility.DataControls.DataForm.Editors;

namespace TalvoDex.Mobile.Controls;

public partial class SignUpCompositeAddressControl : ContentView
{
    private sealed class AddressHelper
    {
        public AddressHelper()
        {
        }
    }

    private async void TelerikComboBoxPostalCode_SelectionChanged(object? sender, Telerik.Maui.Controls.Compatibility.DataControls.SelectionChangedEventArgs e)
    {
        // Only the first added item is used, and a selection with no added items leaves the model
        // and the progress bar untouched.
        if (e.AddedItems.Any())
        {
            // An item that is not a PostalCodeModel gives null, which is still stored as the
            // postal code.
            var postalCode = e.AddedItems.First() as PostalCodeModel;

            ToggleProgressBar(true);

            await Task.Delay(500);

            // Move Postal Code From Registration Model To Address Model.
            var signUpEditor = (this.Parent as DataFormExtended)?.EditorProvider as SignUpEditorProvider;
            // If the parent is not a DataFormExtended or its provider is not a
            // SignUpEditorProvider, model is null and only the progress bar toggles.
            var model = signUpEditor?.Model as RegistrationModel;

            if (model is not null)
            {
                if (model.Address is null)
                {
                    model.Address = new AddressModel();
                }

                model.Address.PostalCode = postalCode;

                SignUpCompositeAddressContext context = new(model.Address);

                BindingContext = context;

                model.Address = context.Address;
            }

            ToggleProgressBar(false);
        }
    }
}
