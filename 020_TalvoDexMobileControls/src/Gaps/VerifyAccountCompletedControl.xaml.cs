namespace TalvoDex.Mobile.Controls;

/// <summary>Gap (missing from the first commit): the code that was sent, typed and verified, sent again, and the close command.</summary>
public partial class VerifyAccountCompletedControl : ContentView
{
    public VerifyAccountCompletedControl()
    {
        InitializeComponent();
    }
}
