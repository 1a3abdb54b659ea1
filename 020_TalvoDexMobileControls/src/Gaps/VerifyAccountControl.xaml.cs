namespace TalvoDex.Mobile.Controls;

/// <summary>Gap (missing from the first commit): the verification view models' texts, the e-mail and mobile number the code goes to, and their commands.</summary>
public partial class VerifyAccountControl : ContentView
{
    public VerifyAccountControl()
    {
        InitializeComponent();
    }
}
