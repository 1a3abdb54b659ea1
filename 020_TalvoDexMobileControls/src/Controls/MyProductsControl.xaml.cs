using TalvoDex.Core.DTO;

namespace TalvoDex.Mobile.Controls;

public partial class MyProductsControl : ContentView
{
	public MyProductsControl()
	{
		InitializeComponent();
	}
}
