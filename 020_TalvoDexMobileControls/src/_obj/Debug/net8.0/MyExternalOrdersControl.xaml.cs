/*
 * Builds an order card as a two-column grid of bold field labels and their values, each row bound
 * to a field's Label, Value and IsVisible; the rating tap, options button and accent colors bind
 * through Parent.Parent.BindingContext.
 */
#pragma warning disable

namespace TalvoDex.Mobile.Controls
{
    public partial class MyExternalOrdersControl : global::Microsoft.Maui.Controls.ContentView
    {
        /// <summary>
        /// Tap and button parameters bind to ".", passing this card's own data item to the outer
        /// context's commands.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        [global::System.Diagnostics.CodeAnalysis.MemberNotNullAttribute("uxMyExternalOrdersControl")]
        private void InitializeComponent()
        {
            global::Microsoft.Maui.Controls.Internals.INameScope nameScope = global::Microsoft.Maui.Controls.Internals.NameScope.GetNameScope(this) ?? new global::Microsoft.Maui.Controls.Internals.NameScope();
            global::Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("uxMyExternalOrdersControl", this);
            if ((this.StyleId == null)) {
                this.StyleId = "uxMyExternalOrdersControl";
            }
            uxMyExternalOrdersControl = this;
            global::TalvoDex.Mobile.Converters.CardNumberToImageConverter cardNumberToImageConverter = new global::TalvoDex.Mobile.Converters.CardNumberToImageConverter();
            this.Resources = new global::Microsoft.Maui.Controls.ResourceDictionary();
            this.Resources.Add("CardNumberToImageConverter", cardNumberToImageConverter);

            global::Microsoft.Maui.Controls.Border border = new global::Microsoft.Maui.Controls.Border();
            border.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, FindStaticResource("AccountOrderHistoryBorder"));

            global::Microsoft.Maui.Controls.Grid grid = new global::Microsoft.Maui.Controls.Grid();
            grid.Margin = new global::Microsoft.Maui.Thickness(10D);
            grid.ColumnSpacing = 15D;
            grid.HorizontalOptions = global::Microsoft.Maui.Controls.LayoutOptions.FillAndExpand;
            grid.RowSpacing = 5D;
            grid.RowDefinitions.Add(new global::Microsoft.Maui.Controls.RowDefinition { Height = global::Microsoft.Maui.GridLength.Auto });
            grid.RowDefinitions.Add(new global::Microsoft.Maui.Controls.RowDefinition { Height = global::Microsoft.Maui.GridLength.Auto });
            grid.RowDefinitions.Add(new global::Microsoft.Maui.Controls.RowDefinition { Height = global::Microsoft.Maui.GridLength.Auto });
            grid.RowDefinitions.Add(new global::Microsoft.Maui.Controls.RowDefinition { Height = global::Microsoft.Maui.GridLength.Auto });
            grid.RowDefinitions.Add(new global::Microsoft.Maui.Controls.RowDefinition { Height = global::Microsoft.Maui.GridLength.Auto });
            grid.RowDefinitions.Add(new global::Microsoft.Maui.Controls.RowDefinition { Height = global::Microsoft.Maui.GridLength.Auto });
            grid.RowDefinitions.Add(new global::Microsoft.Maui.Controls.RowDefinition { Height = global::Microsoft.Maui.GridLength.Auto });
            grid.RowDefinitions.Add(new global::Microsoft.Maui.Controls.RowDefinition { Height = global::Microsoft.Maui.GridLength.Auto });
            grid.RowDefinitions.Add(new global::Microsoft.Maui.Controls.RowDefinition { Height = global::Microsoft.Maui.GridLength.Auto });
            grid.RowDefinitions.Add(new global::Microsoft.Maui.Controls.RowDefinition { Height = global::Microsoft.Maui.GridLength.Auto });
            grid.RowDefinitions.Add(new global::Microsoft.Maui.Controls.RowDefinition { Height = global::Microsoft.Maui.GridLength.Auto });
            grid.RowDefinitions.Add(new global::Microsoft.Maui.Controls.RowDefinition { Height = global::Microsoft.Maui.GridLength.Auto });
            grid.RowDefinitions.Add(new global::Microsoft.Maui.Controls.RowDefinition { Height = global::Microsoft.Maui.GridLength.Auto });
            grid.RowDefinitions.Add(new global::Microsoft.Maui.Controls.RowDefinition { Height = global::Microsoft.Maui.GridLength.Auto });
            grid.RowDefinitions.Add(new global::Microsoft.Maui.Controls.RowDefinition { Height = global::Microsoft.Maui.GridLength.Auto });
            grid.RowDefinitions.Add(new global::Microsoft.Maui.Controls.RowDefinition { Height = global::Microsoft.Maui.GridLength.Auto });
            grid.RowDefinitions.Add(new global::Microsoft.Maui.Controls.RowDefinition { Height = global::Microsoft.Maui.GridLength.Auto });
            grid.RowDefinitions.Add(new global::Microsoft.Maui.Controls.RowDefinition { Height = global::Microsoft.Maui.GridLength.Auto });
            grid.ColumnDefinitions.Add(new global::Microsoft.Maui.Controls.ColumnDefinition { Width = global::Microsoft.Maui.GridLength.Auto });
            grid.ColumnDefinitions.Add(new global::Microsoft.Maui.Controls.ColumnDefinition { Width = global::Microsoft.Maui.GridLength.Star });

            global::Microsoft.Maui.Controls.Label customerAccountLabel = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(customerAccountLabel, 0);
            global::Microsoft.Maui.Controls.Grid.SetColumn(customerAccountLabel, 0);
            customerAccountLabel.FontAttributes = global::Microsoft.Maui.Controls.FontAttributes.Bold;
            customerAccountLabel.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("CustomerAccount.IsVisible"));
            customerAccountLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("CustomerAccount.Label"));
            grid.Children.Add(customerAccountLabel);

            global::Microsoft.Maui.Controls.Label orderNumberLabel = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(orderNumberLabel, 1);
            global::Microsoft.Maui.Controls.Grid.SetColumn(orderNumberLabel, 0);
            orderNumberLabel.FontAttributes = global::Microsoft.Maui.Controls.FontAttributes.Bold;
            orderNumberLabel.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("OrderNumber.IsVisible"));
            orderNumberLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("OrderNumber.Label"));
            grid.Children.Add(orderNumberLabel);

            global::Microsoft.Maui.Controls.Label dateLabel = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(dateLabel, 2);
            global::Microsoft.Maui.Controls.Grid.SetColumn(dateLabel, 0);
            dateLabel.FontAttributes = global::Microsoft.Maui.Controls.FontAttributes.Bold;
            dateLabel.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("Date.IsVisible"));
            dateLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("Date.Label"));
            grid.Children.Add(dateLabel);

            global::Microsoft.Maui.Controls.Label totalAmountLabel = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(totalAmountLabel, 3);
            global::Microsoft.Maui.Controls.Grid.SetColumn(totalAmountLabel, 0);
            totalAmountLabel.FontAttributes = global::Microsoft.Maui.Controls.FontAttributes.Bold;
            totalAmountLabel.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("TotalAmount.IsVisible"));
            totalAmountLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("TotalAmount.Label"));
            grid.Children.Add(totalAmountLabel);

            global::Microsoft.Maui.Controls.Label invoiceAmountLabel = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(invoiceAmountLabel, 4);
            global::Microsoft.Maui.Controls.Grid.SetColumn(invoiceAmountLabel, 0);
            invoiceAmountLabel.FontAttributes = global::Microsoft.Maui.Controls.FontAttributes.Bold;
            invoiceAmountLabel.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("InvoiceAmount.IsVisible"));
            invoiceAmountLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("InvoiceAmount.Label"));
            grid.Children.Add(invoiceAmountLabel);

            global::Microsoft.Maui.Controls.Label orderStatusLabel = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(orderStatusLabel, 5);
            global::Microsoft.Maui.Controls.Grid.SetColumn(orderStatusLabel, 0);
            orderStatusLabel.FontAttributes = global::Microsoft.Maui.Controls.FontAttributes.Bold;
            orderStatusLabel.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("OrderStatus.IsVisible"));
            orderStatusLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("OrderStatus.Label"));
            grid.Children.Add(orderStatusLabel);

            global::Microsoft.Maui.Controls.Label paymentMethodLabel = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(paymentMethodLabel, 6);
            global::Microsoft.Maui.Controls.Grid.SetColumn(paymentMethodLabel, 0);
            paymentMethodLabel.FontAttributes = global::Microsoft.Maui.Controls.FontAttributes.Bold;
            paymentMethodLabel.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("PaymentMethod.IsVisible"));
            paymentMethodLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("PaymentMethod.Label"));
            grid.Children.Add(paymentMethodLabel);

            global::Microsoft.Maui.Controls.Label salesAreaLabel = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(salesAreaLabel, 7);
            global::Microsoft.Maui.Controls.Grid.SetColumn(salesAreaLabel, 0);
            salesAreaLabel.FontAttributes = global::Microsoft.Maui.Controls.FontAttributes.Bold;
            salesAreaLabel.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("SalesArea.IsVisible"));
            salesAreaLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("SalesArea.Label"));
            grid.Children.Add(salesAreaLabel);

            global::Microsoft.Maui.Controls.Label advisorNameLabel = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(advisorNameLabel, 8);
            global::Microsoft.Maui.Controls.Grid.SetColumn(advisorNameLabel, 0);
            advisorNameLabel.FontAttributes = global::Microsoft.Maui.Controls.FontAttributes.Bold;
            advisorNameLabel.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("AdvisorName.IsVisible"));
            advisorNameLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("AdvisorName.Label"));
            grid.Children.Add(advisorNameLabel);

            global::Microsoft.Maui.Controls.Label advisorPhoneNumberLabel = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(advisorPhoneNumberLabel, 9);
            global::Microsoft.Maui.Controls.Grid.SetColumn(advisorPhoneNumberLabel, 0);
            advisorPhoneNumberLabel.FontAttributes = global::Microsoft.Maui.Controls.FontAttributes.Bold;
            advisorPhoneNumberLabel.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("AdvisorPhoneNumber.IsVisible"));
            advisorPhoneNumberLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("AdvisorPhoneNumber.Label"));
            grid.Children.Add(advisorPhoneNumberLabel);

            global::Microsoft.Maui.Controls.Label shipmentPlaceLabel = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(shipmentPlaceLabel, 10);
            global::Microsoft.Maui.Controls.Grid.SetColumn(shipmentPlaceLabel, 0);
            shipmentPlaceLabel.FontAttributes = global::Microsoft.Maui.Controls.FontAttributes.Bold;
            shipmentPlaceLabel.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("ShipmentPlace.IsVisible"));
            shipmentPlaceLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("ShipmentPlace.Label"));
            grid.Children.Add(shipmentPlaceLabel);

            global::Microsoft.Maui.Controls.Label addressLabel = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(addressLabel, 11);
            global::Microsoft.Maui.Controls.Grid.SetColumn(addressLabel, 0);
            addressLabel.FontAttributes = global::Microsoft.Maui.Controls.FontAttributes.Bold;
            addressLabel.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("Address.IsVisible"));
            addressLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("Address.Label"));
            grid.Children.Add(addressLabel);

            global::Microsoft.Maui.Controls.Label transporterNameLabel = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(transporterNameLabel, 12);
            global::Microsoft.Maui.Controls.Grid.SetColumn(transporterNameLabel, 0);
            transporterNameLabel.FontAttributes = global::Microsoft.Maui.Controls.FontAttributes.Bold;
            transporterNameLabel.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("TransporterName.IsVisible"));
            transporterNameLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("TransporterName.Label"));
            grid.Children.Add(transporterNameLabel);

            global::Microsoft.Maui.Controls.Label vehiclePlateLabel = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(vehiclePlateLabel, 13);
            global::Microsoft.Maui.Controls.Grid.SetColumn(vehiclePlateLabel, 0);
            vehiclePlateLabel.FontAttributes = global::Microsoft.Maui.Controls.FontAttributes.Bold;
            vehiclePlateLabel.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("VehiclePlate.IsVisible"));
            vehiclePlateLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("VehiclePlate.Label"));
            grid.Children.Add(vehiclePlateLabel);

            global::Microsoft.Maui.Controls.Label customerAccountValue = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(customerAccountValue, 0);
            global::Microsoft.Maui.Controls.Grid.SetColumn(customerAccountValue, 1);
            customerAccountValue.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("CustomerAccount.IsVisible"));
            customerAccountValue.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("CustomerAccount.Value"));
            grid.Children.Add(customerAccountValue);

            global::Microsoft.Maui.Controls.Label orderNumberValue = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(orderNumberValue, 1);
            global::Microsoft.Maui.Controls.Grid.SetColumn(orderNumberValue, 1);
            orderNumberValue.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("OrderNumber.IsVisible"));
            orderNumberValue.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("OrderNumber.Value"));
            grid.Children.Add(orderNumberValue);

            global::Microsoft.Maui.Controls.Label dateValue = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(dateValue, 2);
            global::Microsoft.Maui.Controls.Grid.SetColumn(dateValue, 1);
            dateValue.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("Date.IsVisible"));
            dateValue.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("Date.Value"));
            grid.Children.Add(dateValue);

            global::Microsoft.Maui.Controls.Label totalAmountValue = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(totalAmountValue, 3);
            global::Microsoft.Maui.Controls.Grid.SetColumn(totalAmountValue, 1);
            totalAmountValue.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("TotalAmount.IsVisible"));
            totalAmountValue.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, FindStaticResource("OrderValuesLabel"));
            totalAmountValue.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("TotalAmount.Value"));
            totalAmountValue.SetBinding(global::Microsoft.Maui.Controls.Label.TextColorProperty, new global::Microsoft.Maui.Controls.Binding("Parent.Parent.BindingContext.PrimaryColor", source: this));
            grid.Children.Add(totalAmountValue);

            global::Microsoft.Maui.Controls.Label invoiceAmountValue = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(invoiceAmountValue, 4);
            global::Microsoft.Maui.Controls.Grid.SetColumn(invoiceAmountValue, 1);
            invoiceAmountValue.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("InvoiceAmount.IsVisible"));
            invoiceAmountValue.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, FindStaticResource("OrderValuesLabel"));
            invoiceAmountValue.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("InvoiceAmount.Value"));
            invoiceAmountValue.SetBinding(global::Microsoft.Maui.Controls.Label.TextColorProperty, new global::Microsoft.Maui.Controls.Binding("Parent.Parent.BindingContext.PrimaryColor", source: this));
            grid.Children.Add(invoiceAmountValue);

            global::Microsoft.Maui.Controls.Label orderStatusValue = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(orderStatusValue, 5);
            global::Microsoft.Maui.Controls.Grid.SetColumn(orderStatusValue, 1);
            orderStatusValue.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("OrderStatus.IsVisible"));
            orderStatusValue.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("OrderStatus.Value"));
            grid.Children.Add(orderStatusValue);

            global::Microsoft.Maui.Controls.Label paymentMethodValue = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(paymentMethodValue, 6);
            global::Microsoft.Maui.Controls.Grid.SetColumn(paymentMethodValue, 1);
            paymentMethodValue.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("PaymentMethod.IsVisible"));
            paymentMethodValue.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("PaymentMethod.Value"));
            grid.Children.Add(paymentMethodValue);

            global::Microsoft.Maui.Controls.Label salesAreaValue = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(salesAreaValue, 7);
            global::Microsoft.Maui.Controls.Grid.SetColumn(salesAreaValue, 1);
            salesAreaValue.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("SalesArea.IsVisible"));
            salesAreaValue.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("SalesArea.Value"));
            grid.Children.Add(salesAreaValue);

            global::Microsoft.Maui.Controls.Label advisorNameValue = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(advisorNameValue, 8);
            global::Microsoft.Maui.Controls.Grid.SetColumn(advisorNameValue, 1);
            advisorNameValue.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("AdvisorName.IsVisible"));
            advisorNameValue.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("AdvisorName.Value"));
            grid.Children.Add(advisorNameValue);

            global::Microsoft.Maui.Controls.Label advisorPhoneNumberValue = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(advisorPhoneNumberValue, 9);
            global::Microsoft.Maui.Controls.Grid.SetColumn(advisorPhoneNumberValue, 1);
            advisorPhoneNumberValue.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("AdvisorPhoneNumber.IsVisible"));
            advisorPhoneNumberValue.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("AdvisorPhoneNumber.Value"));
            advisorPhoneNumberValue.TextDecorations = global::Microsoft.Maui.TextDecorations.Underline;
            global::Microsoft.Maui.Controls.TapGestureRecognizer phoneNumberTap = new global::Microsoft.Maui.Controls.TapGestureRecognizer();
            phoneNumberTap.SetBinding(global::Microsoft.Maui.Controls.TapGestureRecognizer.CommandProperty, new global::Microsoft.Maui.Controls.Binding("Parent.Parent.BindingContext.PhoneNumberCommand", source: this));
            phoneNumberTap.SetBinding(global::Microsoft.Maui.Controls.TapGestureRecognizer.CommandParameterProperty, new global::Microsoft.Maui.Controls.Binding("."));
            advisorPhoneNumberValue.GestureRecognizers.Add(phoneNumberTap);
            grid.Children.Add(advisorPhoneNumberValue);

            global::Microsoft.Maui.Controls.Label shipmentPlaceValue = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(shipmentPlaceValue, 10);
            global::Microsoft.Maui.Controls.Grid.SetColumn(shipmentPlaceValue, 1);
            shipmentPlaceValue.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("ShipmentPlace.IsVisible"));
            shipmentPlaceValue.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("ShipmentPlace.Value"));
            grid.Children.Add(shipmentPlaceValue);

            global::Microsoft.Maui.Controls.Label addressValue = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(addressValue, 11);
            global::Microsoft.Maui.Controls.Grid.SetColumn(addressValue, 1);
            addressValue.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("Address.IsVisible"));
            addressValue.LineBreakMode = global::Microsoft.Maui.LineBreakMode.TailTruncation;
            addressValue.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("Address.Value"));
            grid.Children.Add(addressValue);

            global::Microsoft.Maui.Controls.Label transporterNameValue = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(transporterNameValue, 12);
            global::Microsoft.Maui.Controls.Grid.SetColumn(transporterNameValue, 1);
            transporterNameValue.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("TransporterName.IsVisible"));
            transporterNameValue.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("TransporterName.Value"));
            grid.Children.Add(transporterNameValue);

            global::Microsoft.Maui.Controls.Label vehiclePlateValue = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(vehiclePlateValue, 13);
            global::Microsoft.Maui.Controls.Grid.SetColumn(vehiclePlateValue, 1);
            vehiclePlateValue.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("VehiclePlate.IsVisible"));
            vehiclePlateValue.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("VehiclePlate.Value"));
            grid.Children.Add(vehiclePlateValue);

            global::Microsoft.Maui.Controls.Grid qualifyTransporterGrid = new global::Microsoft.Maui.Controls.Grid();
            global::Microsoft.Maui.Controls.Grid.SetRow(qualifyTransporterGrid, 14);
            global::Microsoft.Maui.Controls.Grid.SetColumnSpan(qualifyTransporterGrid, 2);
            qualifyTransporterGrid.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("QualifyTransporter"));
            qualifyTransporterGrid.RowDefinitions.Add(new global::Microsoft.Maui.Controls.RowDefinition { Height = global::Microsoft.Maui.GridLength.Auto });
            qualifyTransporterGrid.ColumnDefinitions.Add(new global::Microsoft.Maui.Controls.ColumnDefinition { Width = global::Microsoft.Maui.GridLength.Star });
            qualifyTransporterGrid.ColumnDefinitions.Add(new global::Microsoft.Maui.Controls.ColumnDefinition { Width = global::Microsoft.Maui.GridLength.Auto });

            global::Microsoft.Maui.Controls.Label qualifyTransporterLabel = new global::Microsoft.Maui.Controls.Label();
            global::Microsoft.Maui.Controls.Grid.SetRow(qualifyTransporterLabel, 0);
            global::Microsoft.Maui.Controls.Grid.SetColumn(qualifyTransporterLabel, 0);
            qualifyTransporterLabel.FontAttributes = global::Microsoft.Maui.Controls.FontAttributes.Bold;
            qualifyTransporterLabel.Text = global::TalvoDex.Mobile.Resources.AppResources.MyOrders_QualifyTransporter_Label;
            qualifyTransporterGrid.Children.Add(qualifyTransporterLabel);

            global::Telerik.Maui.Controls.RadBorder ratingBorder = new global::Telerik.Maui.Controls.RadBorder();
            global::Microsoft.Maui.Controls.Grid.SetRow(ratingBorder, 0);
            global::Microsoft.Maui.Controls.Grid.SetColumn(ratingBorder, 1);
            ratingBorder.SetBinding(global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, new global::Microsoft.Maui.Controls.Binding("Parent.Parent.BindingContext.PrimaryColor", source: this));
            ratingBorder.SetValue(global::Telerik.Maui.Controls.RadBorder.BorderColorProperty, FindStaticResource("ThirdColor"));
            ratingBorder.CornerRadius = new global::Microsoft.Maui.Thickness(25D);
            ratingBorder.HeightRequest = 50D;
            ratingBorder.HorizontalOptions = global::Microsoft.Maui.Controls.LayoutOptions.Center;
            ratingBorder.WidthRequest = 50D;

            global::Microsoft.Maui.Controls.Image rateImage = new global::Microsoft.Maui.Controls.Image();
            rateImage.HeightRequest = 35D;
            rateImage.HorizontalOptions = global::Microsoft.Maui.Controls.LayoutOptions.Center;
            global::TalvoDex.Mobile.Resources.ImageResourceExtension rateImageResource = new global::TalvoDex.Mobile.Resources.ImageResourceExtension();
            rateImageResource.Source = "rate.png";
            rateImage.SetValue(global::Microsoft.Maui.Controls.Image.SourceProperty, ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)rateImageResource).ProvideValue(new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider()));
            rateImage.WidthRequest = 35D;
            global::Microsoft.Maui.Controls.TapGestureRecognizer ratingTap = new global::Microsoft.Maui.Controls.TapGestureRecognizer();
            ratingTap.SetBinding(global::Microsoft.Maui.Controls.TapGestureRecognizer.CommandProperty, new global::Microsoft.Maui.Controls.Binding("Parent.Parent.BindingContext.ShowRatingPopupCommand", source: this));
            ratingTap.SetBinding(global::Microsoft.Maui.Controls.TapGestureRecognizer.CommandParameterProperty, new global::Microsoft.Maui.Controls.Binding("."));
            rateImage.GestureRecognizers.Add(ratingTap);
            ratingBorder.Content = rateImage;
            qualifyTransporterGrid.Children.Add(ratingBorder);
            grid.Children.Add(qualifyTransporterGrid);

            global::Telerik.Maui.Controls.RadButton optionsButton = new global::Telerik.Maui.Controls.RadButton();
            global::Microsoft.Maui.Controls.Grid.SetRow(optionsButton, 15);
            global::Microsoft.Maui.Controls.Grid.SetColumn(optionsButton, 0);
            global::Microsoft.Maui.Controls.Grid.SetColumnSpan(optionsButton, 2);
            optionsButton.Margin = new global::Microsoft.Maui.Thickness(0D, 5D, 0D, 0D);
            optionsButton.Padding = new global::Microsoft.Maui.Thickness(10D);
            optionsButton.SetBinding(global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, new global::Microsoft.Maui.Controls.Binding("Parent.Parent.BindingContext.PrimaryColor", source: this));
            optionsButton.SetBinding(global::Microsoft.Maui.Controls.Button.CommandProperty, new global::Microsoft.Maui.Controls.Binding("Parent.Parent.BindingContext.ViewOptionsCommand", source: this));
            optionsButton.SetBinding(global::Microsoft.Maui.Controls.Button.CommandParameterProperty, new global::Microsoft.Maui.Controls.Binding("."));
            optionsButton.HeightRequest = 40D;
            optionsButton.HorizontalOptions = global::Microsoft.Maui.Controls.LayoutOptions.FillAndExpand;
            optionsButton.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("HasOptions"));
            optionsButton.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, FindStaticResource("MainRadButton"));
            optionsButton.Text = "Opciones";
            optionsButton.VerticalOptions = global::Microsoft.Maui.Controls.LayoutOptions.End;
            grid.Children.Add(optionsButton);

            border.Content = grid;
            this.Content = border;
        }

        /// <summary>
        /// Checks the control's own resources, then the application's; returns null when neither
        /// has the key.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (this.Resources != null && this.Resources.TryGetValue(key, out object value))
            {
                return value;
            }
            global::Microsoft.Maui.Controls.Application application = global::Microsoft.Maui.Controls.Application.Current;
            if (application != null && application.Resources != null && application.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
    }
}
