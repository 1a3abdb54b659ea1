/*
 * Lays out one order's details in code by binding labels to properties of the current binding
 * context. Each field is a label whose text and visibility come from a nested value and flag.
 * Shipment fields sit in their own stack, and an options button sends the bound item to a command
 * two parents up.
 */
using Microsoft.Maui.Controls;
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Controls;

public partial class MyExternalOrdersControl : ContentView
{
	public MyExternalOrdersControl()
	{
		var shipmentSection = new VerticalStackLayout
		{
			Children =
			{
				CreateInformationLabel(nameof(OrderInformationUI.ShipmentPlace)),
				CreateInformationLabel(nameof(OrderInformationUI.Address)),
				CreateInformationLabel(nameof(OrderInformationUI.TransporterName)),
				CreateInformationLabel(nameof(OrderInformationUI.VehiclePlate))
			}
		};
		shipmentSection.SetBinding(BindableObject.BindingContextProperty, ".");
		var optionsButton = new Button { Text = "Opciones" };
		// This binding resolves only once this control has two parent levels and the outer one's
		// binding context exposes ViewOptionsCommand; until then the button has no command.
		optionsButton.SetBinding(Button.CommandProperty, new Binding("Parent.Parent.BindingContext.ViewOptionsCommand", source: this));
		optionsButton.SetBinding(Button.CommandParameterProperty, ".");
		optionsButton.SetBinding(IsVisibleProperty, nameof(OrderInformationUI.HasOptions));

		Content = new VerticalStackLayout
		{
			Children =
			{
				CreateInformationLabel(nameof(OrderInformationUI.CustomerAccount)),
				CreateInformationLabel(nameof(OrderInformationUI.OrderNumber)),
				CreateInformationLabel(nameof(OrderInformationUI.Date)),
				CreateInformationLabel(nameof(OrderInformationUI.TotalAmount)),
				CreateInformationLabel(nameof(OrderInformationUI.InvoiceAmount)),
				CreateInformationLabel(nameof(OrderInformationUI.OrderStatus)),
				CreateInformationLabel(nameof(OrderInformationUI.PaymentMethod)),
				CreateInformationLabel(nameof(OrderInformationUI.SalesArea)),
				CreateInformationLabel(nameof(OrderInformationUI.AdvisorName)),
				CreateInformationLabel(nameof(OrderInformationUI.AdvisorPhoneNumber)),
				shipmentSection,
				optionsButton
			}
		};
	}

	private static Label CreateInformationLabel(string propertyName)
	{
		var label = new Label();
		// For "OrderNumber" this binds to OrderNumber.IsVisible, and the next line binds to
		// OrderNumber.Value, so each field shows or hides on its own.
		label.SetBinding(VisualElement.IsVisibleProperty, $"{propertyName}.{nameof(LabelInformationUI.IsVisible)}");
		label.SetBinding(Label.TextProperty, $"{propertyName}.{nameof(LabelInformationUI.Value)}");
		return label;
	}
}
