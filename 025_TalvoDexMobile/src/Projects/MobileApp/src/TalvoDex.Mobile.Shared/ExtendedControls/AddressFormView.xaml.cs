using TalvoDex.Core.DTO;

namespace TalvoDex.Mobile.Shared.ExtendedControls;

/// <summary>
/// A control for entering an address.
/// </summary>
public partial class AddressFormView : ContentView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AddressFormView"/> class.
    /// </summary>
    public AddressFormView()
    {
        InitializeComponent();

        // Initialize placeholder text
        UpdatePlaceholderText();
    }
}
