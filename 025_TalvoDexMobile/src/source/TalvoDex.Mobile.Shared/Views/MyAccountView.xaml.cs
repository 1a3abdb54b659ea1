/*
 * Builds, in code, the account-details block of the page as one vertical stack of entries,
 * pickers, labels, check boxes and buttons. No binding sets a Source, so each one resolves against
 * the binding context the returned layout inherits from its parent; nameof only supplies the
 * property-name strings. The address picker writes its chosen item to SelectedAddress, and the
 * four entries bind through that path, so picking another address re-targets them and their edits
 * are written back into that item.
 */
using TalvoDex.Mobile.Shared.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using System.Windows.Input;
using TalvoDex.Core.DTO;
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Shared.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MyAccountView : Evmeria.Mobile.Core.ContentPage
{
    /// <summary>
    /// Creates fresh controls on every call and returns them unattached; the caller must place the
    /// result in a tree whose binding context exposes the bound properties.
    /// </summary>
    private View CreateAccountDetails()
    {
        var addressEntry = new Entry();
        // The path goes through SelectedAddress, so this entry follows whichever item
        // addressPicker selects rather than one fixed address.
        addressEntry.SetBinding(Entry.TextProperty, "SelectedAddress.Address", BindingMode.TwoWay);

        // The telephone keyboard only changes the on-screen keyboard; it does not limit what text
        // can be entered.
        var phoneEntry = new Entry { Keyboard = Keyboard.Telephone };
        phoneEntry.SetBinding(Entry.TextProperty, "SelectedAddress.PhoneNumber", BindingMode.TwoWay);

        var mobileEntry = new Entry { Keyboard = Keyboard.Telephone };
        mobileEntry.SetBinding(Entry.TextProperty, "SelectedAddress.MobileNumber", BindingMode.TwoWay);

        var emailEntry = new Entry { Keyboard = Keyboard.Email };
        emailEntry.SetBinding(Entry.TextProperty, "SelectedAddress.Email", BindingMode.TwoWay);

        var branchOfficePicker = new Picker();
        branchOfficePicker.SetBinding(Picker.ItemsSourceProperty, nameof(MyAccountViewModel.BranchOffices));
        branchOfficePicker.SetBinding(Picker.SelectedItemProperty, nameof(MyAccountViewModel.SelectedBranchOffice), BindingMode.TwoWay);

        // ItemDisplayBinding shows each item's Address property as its row text in the picker
        // list, instead of the item's ToString.
        var addressPicker = new Picker { ItemDisplayBinding = new Binding(nameof(CustomerAddressDTO.Address)) };
        addressPicker.SetBinding(Picker.ItemsSourceProperty, nameof(MyAccountViewModel.Addresses));
        // Two-way, so a pick here sets SelectedAddress and, through it, the values the entries
        // above display and edit.
        addressPicker.SetBinding(Picker.SelectedItemProperty, nameof(MyAccountViewModel.SelectedAddress), BindingMode.TwoWay);

        var customerQuotaLabel = new Label();
        customerQuotaLabel.SetBinding(Label.TextProperty, nameof(MyAccountViewModel.CustomerQuota));

        var availableQuotaLabel = new Label();
        availableQuotaLabel.SetBinding(Label.TextProperty, nameof(MyAccountViewModel.AvailableQuota));

        var quotaLayout = new VerticalStackLayout { customerQuotaLabel, availableQuotaLabel };
        // One binding on the container hides or shows both quota labels together, using the nested
        // Customer.BasicInformation.HasQuota path.
        quotaLayout.SetBinding(VisualElement.IsVisibleProperty, "Customer.BasicInformation.HasQuota");

        var positiveBalanceLabel = new Label();
        positiveBalanceLabel.SetBinding(Label.TextProperty, nameof(MyAccountViewModel.PositiveBalance));
        // Text and visibility are bound separately, so the label can hold a value while staying
        // hidden.
        positiveBalanceLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(MyAccountViewModel.ShowPositiveBalance));

        var giftBonusLabel = new Label();
        giftBonusLabel.SetBinding(Label.TextProperty, nameof(MyAccountViewModel.GiftBonusAmount));
        giftBonusLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(MyAccountViewModel.ShowGiftBonusAmount));

        var promotionalCheckBox = new CheckBox();
        promotionalCheckBox.SetBinding(CheckBox.IsCheckedProperty, nameof(MyAccountViewModel.ReceivePromotionalCommunications), BindingMode.TwoWay);

        var acceptTermsCheckBox = new CheckBox();
        acceptTermsCheckBox.SetBinding(CheckBox.IsCheckedProperty, nameof(MyAccountViewModel.AcceptTerms), BindingMode.TwoWay);

        var habeasDataButton = new Button { Text = "Habeas data" };
        // Binding Command also ties the button's enabled state to that command's CanExecute.
        habeasDataButton.SetBinding(Button.CommandProperty, nameof(MyAccountViewModel.HabeasDataCommand));

        var privacyPolicyButton = new Button { Text = "Privacy policy" };
        privacyPolicyButton.SetBinding(Button.CommandProperty, nameof(MyAccountViewModel.PrivacyPolicyCommand));

        var termsConditionsButton = new Button { Text = "Terms and conditions" };
        termsConditionsButton.SetBinding(Button.CommandProperty, nameof(MyAccountViewModel.TermsConditionsCommand));

        // Child order here is the top-to-bottom order on screen, and quotaLayout counts as a
        // single child.
        return new VerticalStackLayout
        {
            addressEntry,
            phoneEntry,
            mobileEntry,
            emailEntry,
            branchOfficePicker,
            addressPicker,
            quotaLayout,
            positiveBalanceLabel,
            giftBonusLabel,
            promotionalCheckBox,
            acceptTermsCheckBox,
            habeasDataButton,
            privacyPolicyButton,
            termsConditionsButton
        };
    }
}
