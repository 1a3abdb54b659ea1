/*
 * Runs account journeys of the app end to end through the Phone's text commands. A test starts at
 * the welcome view or logs in as a named user, then types into and taps controls found by x:Name,
 * visible text, bound view model member or command name. It checks the text a command returns for
 * the app's messages. Codes, user names and temporary passwords are not known beforehand: Sent
 * reads them from the server's outbox file, so a step that reads one must come after the step that
 * makes the server send it. Several tests try a wrong value first, tap uxAcceptButton to close the
 * refusal, then try the right one.
 */
using System.Text.RegularExpressions;
using Evmeria.Core.IoC;
using Xunit;

namespace TalvoDex.Mobile.App.Tests;

/// <summary>Log in with the phone, two-factor check, account help (activation, recovery), change and delete: codes are read from the server's outbox.</summary>
public partial class AppJobsTests
{
    /// <summary>
    /// Mobile login. The send tap must return the sent-code notice, a made-up code must be refused,
    /// and then the code the server sent to 3114440000 must open the store.
    /// </summary>
    [Fact]
    public async Task LoginByMobile_RefusesAWrongCode_AndTheCodeSentToThePhoneOpensTheStore()
    {
        await StartAtWelcomeAsync();
        await RunAsync("tap Tengo una cuenta");
        await WaitForPageAsync("LoginView");
        await RunAsync("tap uxSignUpByMobileButton");
        await RunAsync("type uxMobileNumberEntry 3114440000");
        // The notice must be in what the send tap returns; uxAcceptButton closes it before the
        // code is typed.
        Assert.Contains("Hemos enviado el código", await RunAsync("tap uxSendVerificationCodeButton"));
        await RunAsync("tap uxAcceptButton");
        await RunAsync("type uxValidationCodeEntry 000000");
        Assert.Contains("El código de verificación es incorrecto", await RunAsync("tap uxLoginUserByMobileButton"));
        await RunAsync("tap uxAcceptButton");
        // The pattern takes a run of exactly six digits standing alone. If the outbox line holds
        // several, Sent returns the last one. If no line names this number or nothing matches,
        // Sent throws and the test fails.
        await RunAsync("type uxValidationCodeEntry " + Sent("3114440000", @"\b\d{6}\b"));
        Assert.Contains("Bienvenido a la Tienda", await RunAsync("tap uxLoginUserByMobileButton"));
        await RunAsync("tap uxAcceptButton");
        await WaitForPageAsync("CategoriesView");
    }

    [Fact]
    public async Task TwoFactorUser_RefusesAWrongCode_AndTheCodeSentByMailOpensTheStore()
    {
        // This user gets the two-factor view after login. The code goes by mail, so the outbox is
        // searched by the prefix dosfactores@, which is contained in the full address typed below.
        await LogInAsync("dosfactores@talvodex.co");
        await WaitForPageAsync("VerifyAccountConsultingUserTypeView");
        await RunAsync("type uxEmailEntry dosfactores@talvodex.co");
        await RunAsync("tap uxSendByMailButton");
        await WaitForPageAsync("VerifyAccountConsultingUserTypeCompletedView");
        await RunAsync("type uxValidationCodeEntry 000000");
        Assert.Contains("El código que ingresaste es incorrecto", await RunAsync("tap uxVerifyButton"));
        await RunAsync("tap uxAcceptButton");
        await RunAsync("type uxValidationCodeEntry " + Sent("dosfactores@", @"\b\d{6}\b"));
        Assert.Contains("El código se ha validado satisfactoriamente", await RunAsync("tap uxVerifyButton"));
        await RunAsync("tap uxAcceptButton");
        await WaitForPageAsync("CategoriesView");
    }

    [Fact]
    public async Task ActivateAccount_OfAnInactiveUsersLogin_RefusesAWrongCode_AndTheSentOneLetsTheUserLogIn()
    {
        await LogInAsync("nuevo@talvodex.co");
        // Si is found by its button text and answers the prompt shown after the inactive user's
        // login.
        await RunAsync("tap Si");
        await WaitForPageAsync("ActivateAccountView");
        await RunAsync("type uxEmailRadEntry nuevo@talvodex.co");
        // No x:Name is used here. Find falls back to the page's view model property of this name
        // and taps the button or tapped view whose command is that same object.
        await RunAsync("tap SendVerificationCodeCommand");
        await WaitForPageAsync("ActivateAccountNewJourneyView");
        await RunAsync("tap uxSendVerificationCodeByMailButton");
        await WaitForPageAsync("SignUpCompletedNewJourneyView");
        await RunAsync("type uxValidationCodeEntry 000000");
        Assert.Contains("El código no es válido o expiró", await RunAsync("tap uxActivateAccountButton"));
        await RunAsync("tap uxAcceptButton");
        await RunAsync("type uxValidationCodeEntry " + Sent("nuevo@", @"\b\d{6}\b"));
        Assert.Contains("tu cuenta se ha activado", await RunAsync("tap uxActivateAccountButton"));
        await RunAsync("tap uxAcceptButton");
        // After activation the app returns to login, and the password typed here must now be
        // accepted, which shows the activation took effect.
        await WaitForPageAsync("LoginView");
        await RunAsync("type uxUsernameRadEntry nuevo@talvodex.co");
        await RunAsync("type uxPasswordRadEntry TalvoDex2026!");
        await RunAsync("tap uxLoginButton");
        await WaitForPageAsync("CategoriesView");
    }

    [Fact]
    public async Task RememberUserAndPassword_RefuseAnUnknownUser_SendTheUserName_AndATemporaryPasswordThatMustBeChanged()
    {
        await OpenAccountHelpAsync("Recordar mi usuario");
        await RunAsync("type uxMobileNumberEntry 3000000000");
        await RunAsync("tap uxAcceptTermsSwitch");
        // An unknown mobile number must be refused before a known one gets the user name by
        // message.
        Assert.Contains("No hay una cuenta con el celular 3000000000", await RunAsync("tap uxSendUserButton"));
        await RunAsync("tap uxAcceptButton");
        await RunAsync("type uxMobileNumberEntry 3136660000");
        Assert.Contains("Te enviamos tu usuario", await RunAsync("tap uxSendUserButton"));
        Assert.Equal("olvido@talvodex.co", Sent("3136660000", @"(?<=Tu usuario TalvoDex es )\S+"));
        // uxSignInButton leaves the remember-user result; the second half starts over from the
        // welcome view.
        await RunAsync("tap uxSignInButton");

        await OpenAccountHelpAsync("Recordar mi contraseña");
        await RunAsync("type uxUsernameEntry nadie@talvodex.co");
        Assert.Contains("el usuario que ingresaste no existe", await RunAsync("tap uxSendPasswordButton"));
        await RunAsync("tap uxAcceptButton");
        await RunAsync("type uxUsernameEntry olvido@talvodex.co");
        await RunAsync("tap uxSendPasswordButton");
        await WaitForPageAsync("RememberMyPwdNewJourneyView");
        Assert.Contains("Acabamos de enviar la contraseña a tu Correo", await RunAsync("tap uxSendByMailButton"));
        await RunAsync("tap uxAcceptButton");
        await WaitForPageAsync("LoginView");
        await RunAsync("type uxUsernameRadEntry olvido@talvodex.co");
        // The temporary password is whatever follows contraseña temporal in the last mail to
        // olvido@, up to the next space. Logging in with it must force a password change.
        await RunAsync("type uxPasswordRadEntry " + Sent("olvido@", @"(?<=contraseña temporal )\S+"));
        Assert.Contains("Por seguridad es necesario que cambies tu contraseña", await RunAsync("tap uxLoginButton"));
        await RunAsync("tap uxAcceptButton");
        await WaitForPageAsync("VerifyAccountChangePasswordView");
    }

    [Fact]
    public async Task ChangePassword_RefusesAWrongCurrentPassword()
    {
        await LogInAsync("cliente@talvodex.co");
        await WaitForPageAsync("CategoriesView");
        await RunAsync("tab Cuenta");
        await RunAsync("tap Cambiar Contraseña");
        await WaitForPageAsync("ChangePasswordView");
        await RunAsync("type UxCurrentPasswordRadEntry Equivocada1");
        await RunAsync("type UxNewPasswordRadEntry Nueva2026x");
        await RunAsync("type UxConfirmPasswordRadEntry Nueva2026x");
        await RunAsync("tap ChangePasswordCommand");
        // The refusal is read from the screen after the first uxAcceptButton tap, not after the
        // command tap; a second tap closes it.
        Assert.Contains("La contraseña actual es incorrecta", await RunAsync("tap uxAcceptButton"));
        await RunAsync("tap uxAcceptButton");
    }

    [Fact]
    public async Task ForcedPasswordChange_ChecksTheSecurityAnswerAndTheCode_RefusesAWeakPassword_AndOnlyTheNewOneLogsIn()
    {
        await LogInAsync("cambio@talvodex.co");
        await RunAsync("tap Aceptar");
        await WaitForPageAsync("VerifyAccountChangePasswordView");
        // AdditionalInformationCommand is tapped by command name and opens the security question.
        // Cali is tried first and must be refused before bogota is accepted.
        await RunAsync("tap AdditionalInformationCommand");
        await WaitForPageAsync("VerifyAccountChangePasswordSecurityQuestionView");
        await RunAsync("type uxUserAnswerEntry Cali");
        Assert.Contains("La respuesta no es correcta", await RunAsync("tap uxValidateUserAnswerButton"));
        await RunAsync("tap uxAcceptButton");
        await RunAsync("type uxUserAnswerEntry bogota");
        Assert.Contains("La información se ha validado exitosamente", await RunAsync("tap uxValidateUserAnswerButton"));
        await RunAsync("tap uxAcceptButton");
        // back returns to the verify page, where the verification code is still needed.
        await RunAsync("back");
        await WaitForPageAsync("VerifyAccountChangePasswordView");

        // Taps item 0 of the contact list, through its own tap gesture or radio button when it has
        // one and else by selecting it. This picks where the code is sent.
        await RunAsync("pick uxContactInformationList 0");
        await RunAsync("tap uxSendVerificationCodeButton");
        await WaitForPageAsync("VerifyAccountChangePasswordCompletedView");
        await RunAsync("type uxValidationCodeEntry " + Sent("cambio@", @"\b\d{6}\b"));
        await RunAsync("tap uxVerifyAccountButton");
        await WaitForPageAsync("ChangePasswordView");
        await RunAsync("type UxCurrentPasswordRadEntry TalvoDex2026!");
        // corta has five letters, under the eight-character minimum the message names, so this
        // attempt must fail. Nueva2026x, ten characters, is then typed into both fields.
        await RunAsync("type UxNewPasswordRadEntry corta");
        await RunAsync("type UxConfirmPasswordRadEntry corta");
        Assert.Contains("debe tener como mínimo 8 caracteres", await RunAsync("tap ChangePasswordCommand"));
        await RunAsync("tap uxAcceptButton");
        await RunAsync("type UxNewPasswordRadEntry Nueva2026x");
        await RunAsync("type UxConfirmPasswordRadEntry Nueva2026x");
        await RunAsync("tap ChangePasswordCommand");
        Assert.Contains("La contraseña se ha actualizado", await RunAsync("tap uxAcceptButton"));
        await RunAsync("tap uxAcceptButton");

        // The same login helper, run again after the change, must now be refused; only retyping
        // the password as Nueva2026x gets through.
        await LogInAsync("cambio@talvodex.co");
        Assert.Contains("No es posible autenticar el usuario", await RunAsync("show"));
        await RunAsync("tap uxAcceptButton");
        await RunAsync("type uxPasswordRadEntry Nueva2026x");
        await RunAsync("tap uxLoginButton");
        await WaitForPageAsync("CategoriesView");

        // The answered security question asked for the contact data: the store's notice leads to it until it is saved.
        Assert.Contains("(popup) [label] Actualiza tus datos de contacto", await RunAsync("show"));
        // The notice's button is found by its text; saving a new mobile number must clear the
        // notice.
        await RunAsync("tap Actualizar mis datos");
        await WaitForPageAsync("UpdateCustomerInformationView");
        await RunAsync("type uxMobileNumberRadEntry 3157654321");
        Assert.Contains("Actualizado exitoso.", await RunAsync("tap Guardar"));
        await RunAsync("tap Ok");
        await WaitForPageAsync("CategoriesView");
        // Leaving for Marcas and coming back to Tienda makes the store tab show again. The screen
        // returned then must no longer hold the notice, which shows the save was kept.
        await RunAsync("tab Marcas");
        Assert.DoesNotContain("Actualiza tus datos de contacto", await RunAsync("tab Tienda"));
    }

    [Fact]
    public async Task DeleteAccount_UnsubscribesIt_LogsOff_AndTheUserCanNoLongerLogIn()
    {
        // Deleting the account sends the user to the welcome view, and a later login as the same
        // user must be refused.
        await LogInAsync("baja@talvodex.co");
        await WaitForPageAsync("CategoriesView");
        await RunAsync("tab Cuenta");
        await RunAsync("tap Eliminar Cuenta");
        // An Editor is an InputView, so type fills it as it fills an entry, cut to its MaxLength.
        await RunAsync("type uxCommentsEditor Ya no lo uso");
        await RunAsync("tap uxDeleteAccountButton");
        Assert.Contains("Tu cuenta se ha eliminado con exito", await RunAsync("tap uxAcceptButton"));
        await RunAsync("tap uxAcceptButton");
        await WaitForPageAsync(Welcome);

        await LogInAsync("baja@talvodex.co");
        Assert.Contains("No es posible autenticar el usuario", await RunAsync("show"));
        await RunAsync("tap uxAcceptButton");
    }

    [Fact]
    public async Task SignUpB2C_RefusesARegisteredDocument_ThenCreatesAnInactiveCustomerThatTheSentCodeActivates()
    {
        await StartAtWelcomeAsync();
        // The welcome view of StartupView=Store opens SignUpB2CView this way; this app's MainView welcome opens SignUpB2BView.
        await OpenSignUpB2CAsync();
        await RunAsync("type uxIdentificationRadEntry 79555666");
        // No button is tapped: the message must show after the type command alone, which focuses
        // the entry, sets the text and unfocuses it.
        Assert.Contains("Ya te encuentras registrado en nuestra plataforma", await RunAsync("show"));
        await RunAsync("tap uxAcceptButton");
        await WaitForPageAsync("LoginView");

        await OpenSignUpB2CAsync();
        // Each tuple keeps a field's x:Name beside its text, so one type command per field is
        // sent, in this order.
        foreach (var (entry, text) in new[] { ("uxIdentificationRadEntry", "1012345678"), ("uxMobileNumberRadEntry", "3168880000"), ("uxEmailRadEntry", "nueva@talvodex.co"), ("uxPasswordRadEntry", "Nueva2026x") })
            await RunAsync($"type {entry} {text}");
        await RunAsync("tap uxAcceptTermsSwitch");
        await RunAsync("tap Registrarme");
        await WaitForPageAsync("ActivateAccountNewJourneyView");
        await RunAsync("tap uxSendVerificationCodeByMailButton");
        // No wrong code is tried here. The last six-digit number mailed to nueva@ activates the
        // account, and the app goes straight to the store instead of back to login.
        await RunAsync("type uxValidationCodeEntry " + Sent("nueva@", @"\b\d{6}\b"));
        Assert.Contains("tu cuenta se ha activado", await RunAsync("tap uxActivateAccountButton"));
        await RunAsync("tap uxAcceptButton");
        await WaitForPageAsync("CategoriesView");
    }

    private async Task OpenSignUpB2CAsync()
    {
        // The show command lets the screen settle before the picks. State item 1 is picked before
        // the city and the identification type.
        await OpenModalAsync("SignUpB2CView");
        await RunAsync("show");
        await RunAsync("pick UxStateRadAutoCompleteView 1");
        await RunAsync("pick UxCityRadAutoCompleteView 0");
        await RunAsync("pick uxIdentificationTypeComboBox 0");
    }

    [Fact]
    public async Task SignUpB2B_TakesTheAddressDataBusinessTypeAndPhotos_AndSendsTheRequestForReview()
    {
        await StartAtWelcomeAsync();
        await RunAsync("tap Crear una cuenta");
        await WaitForPageAsync("SignUpB2BView");
        // Each pick selects by index in the list the control shows: autocompletes take the
        // suggestion at that index, pickers take it as SelectedIndex.
        await RunAsync("pick UxStateRadAutoCompleteView 1");
        await RunAsync("pick UxCityRadAutoCompleteView 0");
        await RunAsync("pick UxNeighborhoodRadAutoCompleteView 0");
        await RunAsync("pick uxStreetTypePicker 0");
        foreach (var (entry, text) in new[] { ("uxStreetNumberRadEntry", "45"), ("uxSideLineRadEntry", "12"), ("uxSideLineNumberRadEntry", "30") })
            await RunAsync($"type {entry} {text}");
        await RunAsync("tap uxNextButton");
        await RunAsync("pick uxIdentificationTypePicker 0");
        foreach (var (entry, text) in new[] { ("uxIdentificationRadEntry", "1098765432"), ("uxMobileNumberRadEntry", "3159990000"), ("uxPhoneNumberRadEntry", "6015550000"),
                     ("uxBusinessNameRadEntry", "Tienda La Esquina"), ("uxFirstNameRadEntry", "Pedro"), ("uxSecondNameRadEntry", "José"), ("uxSurnameRadEntry", "Gil"), ("uxSecondSurnameRadEntry", "Mora") })
            await RunAsync($"type {entry} {text}");
        await RunAsync("tap uxNextButton");
        await RunAsync("pick uxBusinessTypePicker 0");
        await RunAsync("type uxEstablishmentNameRadEntry La Esquina");
        // The photo label is tapped through its own tap gesture or, failing that, through the
        // nearest parent that takes taps. Tomar foto then picks the option by its text.
        await RunAsync("tap uxEstablishmentPhotoLabel");
        await RunAsync("tap Tomar foto");
        // With only the establishment photo taken, next must be refused with the invoice reminder.
        // The loop then takes the invoice and identification photos the same way.
        Assert.Contains("No olvide tomar una foto de una factura", await RunAsync("tap uxNextButton"));
        await RunAsync("tap uxAcceptButton");
        foreach (var photo in new[] { "uxInvoicePhotoLabel", "uxIdentificationPhotoLabel" })
        {
            await RunAsync("tap " + photo);
            await RunAsync("tap Tomar foto");
        }
        await RunAsync("tap uxNextButton");
        // These are view model members, not x:Names. Find matches the entry whose Text binding
        // path ends in that member.
        foreach (var (member, text) in new[] { ("Email", "pedro@talvodex.co"), ("ConfirmEmail", "pedro@talvodex.co"), ("Password", "Pedro2026x"), ("ConfirmPassword", "Pedro2026x") })
            await RunAsync($"type {member} {text}");
        // AcceptTerms matches the first visible element that either runs a command of that name or
        // is a switch whose IsToggled is bound to it.
        await RunAsync("tap AcceptTerms");
        await RunAsync("tap uxNextButton");
        await RunAsync("tap uxAcceptButton");
        await WaitForPageAsync("SignUpCompletedB2BView");
        Assert.Contains("Su cuenta está en revisión", await RunAsync("show"));
        await RunAsync("tap uxCloseSignupCompletedButton");
        await WaitForPageAsync(Welcome);
    }

    [Fact]
    public async Task CartCheckout_OfACustomerWithoutAnAddress_CompletesTheBillingData_AndTheCartGoesOnToTheNewAddress()
    {
        // The cart sends this customer to CompleteBillingInfoView only when StartupView is CategoryList,
        // as `AppSettings__StartupView=CategoryList stubs/run.sh` runs it; the cart's view model reads it when it opens.
        var startup = Evmeria.Core.Configuration.ConfigurationManager.Configuration["AppSettings:StartupView"];
        // The override is set before logging in and put back in finally, so later tests see the
        // saved value even when a step throws.
        Evmeria.Core.Configuration.ConfigurationManager.Configuration["AppSettings:StartupView"] = "CategoryList";
        try
        {
            await LogInAsync("facturacion@talvodex.co");
            await WaitForPageAsync("CategoriesView");
            await RunAsync("pick UxCategoryCollectionView 0");
            // In product item 1, this taps the element whose x:Name, button text, label text or
            // command is Agregar, checked in that order.
            await RunAsync("pick UxProductCollection 1 Agregar");
            await RunAsync("type uxQuantityEntry 2");
            await RunAsync("tap Aceptar");
            await RunAsync("tap uxShoppingCartControl");
            // Checkout without an address must be refused; accepting the notice leads to
            // CompleteBillingInfoView.
            Assert.Contains("debes registrar una dirección de entrega", await RunAsync("tap ProcessToCheckoutCommand"));
            await RunAsync("tap uxAcceptButton");
            await WaitForPageAsync("CompleteBillingInfoView");
            // Each string holds a list name and an index, joined to pick in the same order as the
            // sign-up flows.
            foreach (var list in new[] { "UxStateRadAutoCompleteView 1", "UxCityRadAutoCompleteView 0", "UxNeighborhoodRadAutoCompleteView 0", "uxStreetTypePicker 0" })
                await RunAsync("pick " + list);
            foreach (var (entry, text) in new[] { ("uxNameRadEntry", "Julián"), ("uxSurnameRadEntry", "Castro"), ("uxStreetNumberRadEntry", "45"), ("uxSideLineRadEntry", "12"),
                         ("uxSideLineNumberRadEntry", "30"), ("uxAddressTypeRadEntry", "Tienda") })
                await RunAsync($"type {entry} {text}");
            // Saving before the terms switch is tapped must be refused; the switch is then tapped
            // and Guardar tried again.
            Assert.Contains("No olvides aceptar los Términos y Condiciones.", await RunAsync("tap Guardar"));
            await RunAsync("tap Ok");
            await RunAsync("tap uxAcceptTermsSwitch");
            await RunAsync("tap Guardar");
            Assert.Contains("Tu información ha sido guardada correctamente!", await RunAsync("tap Aceptar"));
            await RunAsync("tap Ok");
            await WaitForPageAsync("ShoppingCartView");
            await RunAsync("show"); // The cart reloads as it appears; the user waits until it shows.
            // A list prints as its x:Name and then its first item's texts. So this passes only if
            // the new address is the first item, with the 45, 12 and 30 typed above shown as 45
            // #12-30.
            Assert.Contains("#uxCheckoutAddressesAddressList Calle 45 #12-30 Chapinero Bogotá", await RunAsync("tap ProcessToCheckoutCommand"));
        }
        finally
        {
            // Puts back the value read before the override, so it does not carry into other tests.
            Evmeria.Core.Configuration.ConfigurationManager.Configuration["AppSettings:StartupView"] = startup;
        }
    }

    /// <summary>Opens a view as a modal page with the app's navigation service, as the app's own code does.</summary>
    private async Task OpenModalAsync(string view)
    {
        // Navigation runs on the phone's main thread, where the app runs. The lambda returns true
        // only to give Main.RunAsync a result.
        await _app.Phone.Main.RunAsync(async () =>
        {
            await DependencyLocator.GetInstance<Evmeria.Mobile.Core.Interfaces.INavigationService>().NavigateToModalAsync(view);
            return true;
        });
        // The caller sends commands only after the view's page is on top.
        await WaitForPageAsync(view);
    }

    /// <summary>From the welcome view, the login's "Registrarme" (SignUpManageView), then one of its links.</summary>
    private async Task OpenAccountHelpAsync(string link)
    {
        await StartAtWelcomeAsync();
        await RunAsync("tap Tengo una cuenta");
        await WaitForPageAsync("LoginView");
        await RunAsync("tap Registrarme");
        await WaitForPageAsync("SignUpManageView");
        // The link is found and tapped by its visible text.
        await RunAsync("tap " + link);
    }

    /// <summary>What the pattern finds in the last message the server sent to an address containing <paramref name="to"/>.</summary>
    private string Sent(string to, string pattern) =>
        Regex.Matches(File.ReadLines(_app.OutboxFile).Last(l => l.Contains(to)), pattern).Last().Value;
}
