/*
 * A partial MAUI content view declaring only a private nested class, whose constructor is empty.
 */
using Microsoft.Maui.Controls;

namespace TalvoDex.Mobile.Controls
{
	public partial class SignUpCompleteBillingInfoControl : ContentView
	{
		private sealed class BillingInfoScope
		{
			public BillingInfoScope()
			{
			}
		}
	}
}
