namespace TalvoDex.Mobile.Controls;

/// <summary>
/// Gap (missing from the first commit): the notice that asks the customer to update the contact information
/// (x:Name uxUpdateCustomerInformationControl in the store views). The views give it their page
/// (<see cref="SetParent"/>) and close it when they disappear (<see cref="CloseControl"/>). Only those members.
/// </summary>
public class UpdateCustomerInformationControl : ContentView
{
    public UpdateCustomerInformationControl()
    {
        IsVisible = false;
    }

    /// <summary>The page that shows the control.</summary>
    public Page? ParentPage { get; private set; }

    public void SetParent(Page parent) => ParentPage = parent;

    /// <summary>Hides the notice.</summary>
    public void CloseControl() => IsVisible = false;
}
