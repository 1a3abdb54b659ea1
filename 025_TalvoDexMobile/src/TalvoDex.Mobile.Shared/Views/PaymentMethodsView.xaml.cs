/*
 * A MAUI page whose constructor loads its compiled XAML, then runs one template setup step.
 */
namespace TalvoDex.Mobile.Shared.Views;

using Evmeria.Mobile.Core;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Mobile.Converters;
using TalvoDex.Mobile.Resources;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PaymentMethodsView : ContentPage
{	
	public PaymentMethodsView()
	{
		InitializeComponent();
		// Called after InitializeComponent, once the XAML-declared elements exist.
		UseGeneratedPaymentMethodTemplate();
	}
}
