/*
 * Partial MAUI content view with a private, nested, sealed state class whose constructor does
 * nothing.
 */
using Microsoft.Maui.Controls;

namespace TalvoDex.Mobile.Controls;

public partial class SignUpCompositeAddressControl : ContentView
{
	private sealed partial class InternalState
	{
		public InternalState()
		{
		}
	}
}
