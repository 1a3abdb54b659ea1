using Camera.MAUI;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Services;

namespace TalvoDex.Mobile.Controls;

    /// <summary>
    /// Informations components specificly for B2B stores signUp
    /// </summary>
public partial class DisplayB2BSignUpConfirmControl : ContentView
{

    #region CTOR
    public DisplayB2BSignUpConfirmControl()
    {
        InitializeComponent();     
    }
    #endregion
}
