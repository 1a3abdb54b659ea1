using Evmeria.Mobile.Core;

namespace TalvoDex.Mobile.Shared.Views;

/// <summary>
/// Vista responsable de crear una nueva cuenta(Usuario)
/// </summary>
public partial class SignUpManageView : Evmeria.Mobile.Core.ContentPage
{
    /// <summary>
    /// Constructor de clase
    /// </summary>
    public SignUpManageView()
	{
		InitializeComponent();
	}
}
