/*
 * Title bar for modal pages with a close button. The click handler pops the current modal through
 * the app's navigation service. Once UseCommand is set to true, the button instead runs a
 * CloseModalViewCommand bound from its binding context.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace Evmeria.Mobile.Core.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ModalViewBarTitle : ContentView
{
    /// <summary>
    /// Defaults to the shared resource primary color, with two-way binding as the default mode.
    /// </summary>
    public static readonly BindableProperty PrimaryColorProperty =BindableProperty.Create("PrimaryColor", typeof(Color), typeof(ModalViewBarTitle), Helpers.ResourceHelper.PrimaryColor, BindingMode.TwoWay);

    private bool _isClicking;
    private bool _useCommand;

    public bool UseCommand
    {
        private get
        {
            return _useCommand;
        }
        set
        {
            // Setting false later does not remove a binding made here.
            if (value.Equals(true))
            {
                uxCloseModalButton.SetBinding(Button.CommandProperty, "CloseModalViewCommand");
            }

            _useCommand = value;
        }
    }

    public Color PrimaryColor
    {
        get { return (Color)GetValue(PrimaryColorProperty); }
        set
        {
            SetValue(PrimaryColorProperty, value);            
        }
    }

    public ModalViewBarTitle()
    {
        InitializeComponent();
    }

    private async void Button_Clicked(object sender, EventArgs e)
    {
        // Ignores repeated taps while a pop is still awaited. The flag resets in finally, so a
        // failed pop does not lock the button.
        if (_isClicking)
        {
            return;
        }

        _isClicking = true;

        try
        {
            // When the bound command handles closing, this handler skips the pop, so the modal is
            // not closed twice.
            if (_useCommand.Equals(false))
            {
                await Application.NavigationService.PopModalAsync(null);
            }
        }
        finally
        {
            _isClicking = false;
        }
    }
}
