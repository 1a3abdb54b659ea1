/*
 * Builds an order summary card in code: a bordered two-column grid of bold captions and value
 * labels, a credit card row and an options button. Each caption and value binds to one named field
 * of the binding context, reading that field's IsVisible, Label and Value members. Styles are
 * looked up in the application-wide resources.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.IoC;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Converters;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using Telerik.Maui.Controls;

namespace TalvoDex.Mobile.Controls
{
    public partial class MyOrdersControl : ContentView
    {
        /// <summary>
        /// Holds this control so the options button can bind through Parent.Parent to the enclosing
        /// view's ViewOptionsCommand.
        /// </summary>
        private MyOrdersControl uxMyOrdersControl;

        public MyOrdersControl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            uxMyOrdersControl = this;

            Resources = new ResourceDictionary
            {
                { "CardNumberToImageConverter", new CardNumberToImageConverter() }
            };

            var border = new Border
            {
                Style = FindStyle("AccountOrderHistoryBorder")
            };

            var grid = new Grid
            {
                Margin = new Thickness(10),
                ColumnSpacing = 15,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 5
            };
            for (int row = 0; row < 14; row++)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            AddCaptionLabel(grid, 0, "OrderNumber");
            AddCaptionLabel(grid, 1, "Date");
            AddCaptionLabel(grid, 2, "OrderAmount");
            AddCaptionLabel(grid, 3, "DeliveryAmount");
            AddCaptionLabel(grid, 4, "TotalDiscount");
            AddCaptionLabel(grid, 5, "TotalAmount");
            AddCaptionLabel(grid, 6, "InvoiceAmount");
            AddCaptionLabel(grid, 7, "OrderStatus");
            AddCaptionLabel(grid, 8, "PaymentMethod");

            var cardCaption = new Label
            {
                FontAttributes = FontAttributes.Bold,
                Text = "Tarjeta:"
            };
            cardCaption.SetBinding(IsVisibleProperty, "CreditCardInfoLabelVisible");
            grid.Add(cardCaption, 0, 9);

            AddCaptionLabel(grid, 10, "ShipmentPlace");
            AddCaptionLabel(grid, 11, "Address");
            AddCaptionLabel(grid, 12, "DistributorName");

            AddValueLabel(grid, 0, "OrderNumber", false);
            AddValueLabel(grid, 1, "Date", false);
            AddValueLabel(grid, 2, "OrderAmount", true);
            AddValueLabel(grid, 3, "DeliveryAmount", true);
            AddValueLabel(grid, 4, "TotalDiscount", true);
            AddValueLabel(grid, 5, "TotalAmount", true);
            AddValueLabel(grid, 6, "InvoiceAmount", true);
            AddValueLabel(grid, 7, "OrderStatus", false);
            AddValueLabel(grid, 8, "PaymentMethod", false);

            var cardPanel = new StackLayout
            {
                HeightRequest = 0,
                Orientation = StackOrientation.Horizontal
            };
            var cardTrigger = new DataTrigger(typeof(StackLayout))
            {
                Binding = new Binding("CreditCardInfoLabelVisible"),
                Value = true
            };
            cardTrigger.Setters.Add(new Setter { Property = HeightRequestProperty, Value = 22d });
            cardPanel.Triggers.Add(cardTrigger);

            var cardImage = new Image();
            cardImage.SetBinding(IsVisibleProperty, "CreditCardInfoLabelVisible");
            cardImage.SetBinding(Image.SourceProperty, new Binding("CreditCardType", converter: (IValueConverter)Resources["CardNumberToImageConverter"]));
            cardPanel.Children.Add(cardImage);

            var cardNumber = new Label
            {
                VerticalTextAlignment = TextAlignment.Center
            };
            cardNumber.SetBinding(IsVisibleProperty, "CreditCardInfoLabelVisible");
            cardNumber.SetBinding(Label.TextProperty, "CreditCardNumber");
            cardPanel.Children.Add(cardNumber);

            grid.Add(cardPanel, 1, 9);

            AddValueLabel(grid, 10, "ShipmentPlace", false);

            var addressValue = AddValueLabel(grid, 11, "Address", false);
            addressValue.LineBreakMode = LineBreakMode.TailTruncation;

            var distributorValue = AddValueLabel(grid, 12, "DistributorName", true);
            distributorValue.LineBreakMode = LineBreakMode.TailTruncation;

            var optionsButton = new RadButton
            {
                Margin = new Thickness(0, 5, 0, 0),
                Padding = new Thickness(10),
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Style = FindStyle("MainRadButton"),
                Text = "Opciones",
                VerticalOptions = LayoutOptions.End
            };
            optionsButton.SetBinding(Button.CommandProperty, new Binding("Parent.Parent.BindingContext.ViewOptionsCommand", source: uxMyOrdersControl));
            optionsButton.SetBinding(Button.CommandParameterProperty, ".");
            optionsButton.SetBinding(IsVisibleProperty, "HasOptions");
            Grid.SetColumnSpan(optionsButton, 2);
            grid.Add(optionsButton, 0, 13);

            border.Content = grid;
            Content = border;
        }

        private static void AddCaptionLabel(Grid grid, int row, string field)
        {
            var label = new Label
            {
                FontAttributes = FontAttributes.Bold
            };
            // Caption and value share the field's IsVisible member, so a hidden field removes its
            // whole row.
            label.SetBinding(IsVisibleProperty, field + ".IsVisible");
            label.SetBinding(Label.TextProperty, field + ".Label");
            grid.Add(label, 0, row);
        }

        private static Label AddValueLabel(Grid grid, int row, string field, bool useValueStyle)
        {
            var label = new Label();
            label.SetBinding(IsVisibleProperty, field + ".IsVisible");
            if (useValueStyle)
            {
                label.Style = FindStyle("OrderValuesLabel");
            }
            label.SetBinding(Label.TextProperty, field + ".Value");
            // The label is returned so callers can set truncation, as with the address and
            // distributor rows.
            grid.Add(label, 1, row);
            return label;
        }

        private static Style FindStyle(string key)
        {
            return (Style)Application.Current.Resources[key];
        }
    }
}
