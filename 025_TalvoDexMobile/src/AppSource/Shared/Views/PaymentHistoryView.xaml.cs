using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PaymentHistoryView : Evmeria.Mobile.Core.ContentPage
{
    public PaymentHistoryView()
    {
        InitializeComponent();
        PopupFilter.OutsideBackgroundColor = Color.FromRgba(128, 128, 128, 64);
    }
    #region Methods

    /// <summary>
    /// The uxFromImage tap gesture recognizer_ tapped handler.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="e">
    /// The e.
    /// </param>
    private void FromImageTapGestureRecognizer_Tapped(object sender, EventArgs e) =>
        (BindingContext as PaymentHistoryViewModel).ClearFromFilterSelectionAsync();

    /// <summary>
    /// The uxToImage tap gesture recognizer_ tapped handler.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="e">
    /// The e.
    /// </param>
    private void ToImageTapGestureRecognizer_Tapped(object sender, EventArgs e) =>
        (BindingContext as PaymentHistoryViewModel).ClearToFilterSelectionAsync();
    #endregion
}
