namespace TalvoDex.Mobile.Controls;

/// <summary>
/// Gap (missing from the first commit): the notice that asks the customer to update the contact information
/// (x:Name uxUpdateCustomerInformationControl in the store views). The views give it their page
/// (<see cref="SetParent"/>), over which it opens, and close it when they disappear (<see cref="CloseControl"/>).
/// </summary>
public partial class UpdateCustomerInformationControl : ContentView
{
    public UpdateCustomerInformationControl()
    {
        InitializeComponent();
    }

    public void SetParent(Page parent) => uxUpdateCustomerInformationPopup.PlacementTarget = parent;

    /// <summary>Closes the notice.</summary>
    public void CloseControl() => uxUpdateCustomerInformationPopup.IsOpen = false;
}
