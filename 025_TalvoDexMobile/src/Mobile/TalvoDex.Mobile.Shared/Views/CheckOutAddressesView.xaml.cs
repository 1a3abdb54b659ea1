using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Shared.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CheckOutAddressesView : Evmeria.Mobile.Core.ContentPage {
	public CheckOutAddressesView() {
        InitializeComponent();
    }

    private bool _selectingAddress;

    /// <summary>A checked address becomes the selected one (the others are unchecked, which comes back here while it runs).</summary>
    private void uxAddressRadioButton_CheckedChanged(object sender, CheckedChangedEventArgs e)
    {
        if (!e.Value || _selectingAddress || BindingContext is not ViewModels.CheckOutAddressesViewModel viewModel) return;
        _selectingAddress = true;
        viewModel.SetSelectedAddressCommand.Execute(((RadioButton)sender).BindingContext);
        _selectingAddress = false;
    }
}
