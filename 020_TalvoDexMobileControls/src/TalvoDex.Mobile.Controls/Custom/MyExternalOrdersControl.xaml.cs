/*
 * Builds a vertical stack with one label per order field and binds each label's visibility and
 * text to that field's sub-properties. The static name array drives the builder, which calls the
 * label factory once per entry, so array order is display order.
 */
using Microsoft.Maui.Controls;
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Controls
{
    public partial class MyExternalOrdersControl : ContentView
    {
        /// <summary>
        /// nameof keeps these strings in step with renamed OrderInformationUI properties.
        /// </summary>
        private static readonly string[] OrderInformationFields =
        {
            nameof(OrderInformationUI.CustomerAccount),
            nameof(OrderInformationUI.OrderNumber),
            nameof(OrderInformationUI.Date),
            nameof(OrderInformationUI.TotalAmount),
            nameof(OrderInformationUI.InvoiceAmount),
            nameof(OrderInformationUI.OrderStatus),
            nameof(OrderInformationUI.PaymentMethod),
            nameof(OrderInformationUI.SalesArea),
            nameof(OrderInformationUI.AdvisorName),
            nameof(OrderInformationUI.AdvisorPhoneNumber),
            nameof(OrderInformationUI.ShipmentPlace),
            nameof(OrderInformationUI.Address),
            nameof(OrderInformationUI.TransporterName),
            nameof(OrderInformationUI.VehiclePlate)
        };

        private static View BuildOrderInformationFields()
        {
            var layout = new VerticalStackLayout();
            foreach (var field in OrderInformationFields)
            {
                layout.Children.Add(CreateOrderInformationLabel(field));
            }
            return layout;
        }

        private static Label CreateOrderInformationLabel(string field)
        {
            var label = new Label();
            // For "OrderNumber" the path becomes "OrderNumber.IsVisible", which resolves against
            // the binding context the label inherits from its parent.
            label.SetBinding(IsVisibleProperty, $"{field}.{nameof(LabelInformationUI.IsVisible)}");
            label.SetBinding(Label.TextProperty, $"{field}.{nameof(LabelInformationUI.Label)}");
            return label;
        }
    }
}
