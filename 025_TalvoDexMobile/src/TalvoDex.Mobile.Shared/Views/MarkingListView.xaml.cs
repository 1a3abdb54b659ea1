/*
 * Code-behind for a XAML-compiled page; its constructor only builds the markup.
 */
namespace TalvoDex.Mobile.Shared.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MarkingListView : Evmeria.Mobile.Core.ContentPage
{
	public MarkingListView()
	{
		// Named XAML elements stay null until this call creates them.
		InitializeComponent();
	}
}
