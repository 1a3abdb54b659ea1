/*
 * Code-behind for a page whose XAML-built controls include a cities combo box; tapping the cities
 * area moves input focus onto that combo box.
 */
using System;
using Evmeria.Mobile.Core;
using Telerik.Maui.Controls;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Mobile.Controls;

namespace TalvoDex.Mobile.Shared.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ManageAddressesView : Evmeria.Mobile.Core.ContentPage {

    public ManageAddressesView() {
        InitializeComponent();
    }

    private void CitiesTapGestureRecognizer_Tapped(object sender, EventArgs e) {
        // Relies on InitializeComponent having already created the combo box.
        uxCitiesComboBox.Focus();
    }
}
