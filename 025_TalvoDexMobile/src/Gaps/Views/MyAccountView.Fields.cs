using Microsoft.Maui.Controls;

namespace TalvoDex.Mobile.Shared.Views;

/// <summary>
/// Gap (missing from the first commit): the named elements that MyAccountView's InitializeComponent (written in code,
/// <c>Mobile/Presentation/Shared/Views/MyAccountView.xaml.cs</c>) creates; the XAML compiler declared them in its generated part.
/// </summary>
public partial class MyAccountView
{
    private Picker UxBranchOfficePicker;
    private Picker UxAddressPicker;
}
