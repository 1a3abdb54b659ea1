/*
 * Relays edits in the sign-up basic-information form to public events, so a hosting page can react
 * without touching the XAML controls. Each handler wired from the XAML raises one matching event,
 * and the text handlers pass the entry itself as sender, so subscribers read the current text from
 * it. The four name events fire only when the startup view setting, read once when the control is
 * created, is LightSwitchView. The identification, type, birthdate and business-name events fire
 * in every case.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Core.Shared;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Services;
using System.Diagnostics.CodeAnalysis;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpBasicInformationControl : ContentView
{
    public event EventHandler IdentificationCompleted;
    public event EventHandler IdentificationChanged;
    public event EventHandler IdentificationTypeChanged;
    public event EventHandler BirthdateChanged;
    public event EventHandler FirstNameChanged;
    public event EventHandler SecondNameChanged;
    public event EventHandler SurnameChanged;
    public event EventHandler SecondSurnameChanged;
    public event EventHandler BusinessNameChanged;

    /// <summary>
    /// Captured once when the control is constructed, so a later change to the app setting does not
    /// change which name events this instance raises.
    /// </summary>
    private readonly StartupViewEnum _startupView = AppSettingsHelper.StartupViewSetting;

    [SuppressMessage("Usage", "MAUI0002:Compiled bindings are enabled for this XAML file", Justification = "Not functional.")]
    public SignUpBasicInformationControl()
    {
        InitializeComponent();
    }

    
    private void uxIdentificationRadEntry_Unfocused(object sender, FocusEventArgs e)
    {
        IdentificationCompleted?.Invoke(e, new EventArgs());
    }
    
    private void uxIdentificationTypePicker_SelectionChanged(object sender, EventArgs e)
    {
        // Forwards the picker itself as sender, so subscribers can read its current selection from
        // it.
        IdentificationTypeChanged?.Invoke(sender, new EventArgs());
    }

    private void uxIdentificationRadEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        IdentificationChanged?.Invoke(uxIdentificationRadEntry, new EventArgs());
    }

    private void BirthdateRadDateTimePicker_Accept_Button_Clicked(object sender, EventArgs e)
    {
        var date = uxBirthdateRadDateTimePicker.Date;
        // The chosen date, not the picker, goes out as sender, so BirthdateChanged subscribers
        // cast sender to get the value; it fires only from the accept button's handler.
        BirthdateChanged?.Invoke(date, new EventArgs());
    }

    private void uxFirstNameRadEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Outside LightSwitchView, typing here raises nothing; the same guard sits on the other
        // three name fields.
        if (_startupView == StartupViewEnum.LightSwitchView)
        {
            FirstNameChanged?.Invoke(uxFirstNameRadEntry, new EventArgs());
        }
    }

    private void uxSecondNameRadEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        if (_startupView == StartupViewEnum.LightSwitchView)
        {
            SecondNameChanged?.Invoke(uxSecondNameRadEntry, new EventArgs());
        }
    }

    private void uxSurnameRadEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        if (_startupView == StartupViewEnum.LightSwitchView)
        {
            SurnameChanged?.Invoke(uxSurnameRadEntry, new EventArgs());
        }
    }

    private void uxSecondSurnameRadEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        if (_startupView == StartupViewEnum.LightSwitchView)
        {
            SecondSurnameChanged?.Invoke(uxSecondSurnameRadEntry, new EventArgs());
        }
    }

    private void uxBusinessNameRadEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Unlike the name fields, business-name changes are raised whatever the startup view is.
        BusinessNameChanged?.Invoke(uxBusinessNameRadEntry, new EventArgs());
    }
}
