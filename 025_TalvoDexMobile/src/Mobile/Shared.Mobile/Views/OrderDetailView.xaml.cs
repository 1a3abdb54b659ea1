/*
 * Page code-behind whose constructor only builds the controls declared in its XAML.
 */
using TalvoDex.Mobile.Shared.ViewModels;
using TelerikControls =Telerik.Maui.Controls;
namespace TalvoDex.Mobile.Shared.Views;

public partial class OrderDetailView : Evmeria.Mobile.Core.ContentPage
{
	public OrderDetailView()
	{
		// Named XAML elements stay null until this call creates them.
		InitializeComponent();
	}
}
