/*
 * Builds in code the item template for a Telerik list view of electronic documents. Each cell is a
 * styled border around a two-column grid: rows 0–6 pair a bold title with a bound value and a
 * separator, row 7 holds a gray bar, and row 8 holds PDF and XML image buttons. Value labels bind
 * to properties of the item in the cell. The image taps run commands taken from the list's own
 * binding context and pass the tapped item as the parameter. Styles, colors and margins come from
 * FindStaticResource, which searches page resources and then application resources.
 */
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using Evmeria.Mobile.Core.Extensions;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Shared.ViewModels;
using System.Collections.Generic;
using Telerik.Maui.Controls;
using Telerik.Maui.Controls.Compatibility.DataControls.ListView;

namespace TalvoDex.Mobile.Shared.Views
{
    public partial class MyElectronicDocumentsView : Evmeria.Mobile.Core.ContentPage
    {
        private ListViewTemplateCell LoadElectronicDocumentTemplate()
        {
            var border = new Border();
            border.SetValue(VisualElement.StyleProperty, FindStaticResource("ElectronicDocumentsBorder"));

            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            // Nine auto rows: 0–6 for the fields, 7 for the bar, 8 for the buttons. Adding a field
            // means raising this count and shifting the bar and button rows down.
            for (int row = 0; row < 9; row++)
            {
                grid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
            }

            // Each CreateTitleLabel, CreateValueLabel and CreateSeparator trio must use the same
            // row index to keep title, value and line aligned.
            grid.Children.Add(CreateTitleLabel(0, AppResources.MyElectronicDocuments_CustomerAccount));
            grid.Children.Add(CreateValueLabel(0, "CustomerAccount", "itemSpacing"));
            grid.Children.Add(CreateSeparator(0));

            grid.Children.Add(CreateTitleLabel(1, AppResources.MyElectronicDocuments_DocumentType));
            grid.Children.Add(CreateValueLabel(1, "DocumentType", "itemSpacing"));
            grid.Children.Add(CreateSeparator(1));

            grid.Children.Add(CreateTitleLabel(2, AppResources.MyElectronicDocuments_DocumentNumber));
            grid.Children.Add(CreateValueLabel(2, "DocumentNumber", "itemSpacing"));
            grid.Children.Add(CreateSeparator(2));

            grid.Children.Add(CreateTitleLabel(3, AppResources.MyElectronicDocuments_DocumentAmount));
            grid.Children.Add(CreateValueLabel(3, "DocumentAmountFormat", "itemSpacing"));
            grid.Children.Add(CreateSeparator(3));

            grid.Children.Add(CreateTitleLabel(4, AppResources.MyElectronicDocuments_DocumentDate));
            grid.Children.Add(CreateValueLabel(4, "IssueDateFormat", "itemSpacing"));
            grid.Children.Add(CreateSeparator(4));

            grid.Children.Add(CreateTitleLabel(5, AppResources.MyElectronicDocuments_DocumentSign));
            grid.Children.Add(CreateValueLabel(5, "SignatureDateFormat", "itemSpacing"));
            grid.Children.Add(CreateSeparator(5));

            grid.Children.Add(CreateTitleLabel(6, AppResources.MyElectronicDocuments_DocumentSent));
            // The last field uses the "lastItemSpacing" margin and gets no separator, because the
            // bar follows directly in row 7.
            grid.Children.Add(CreateValueLabel(6, "ShippingDateFormat", "lastItemSpacing"));

            var bottomBar = new RadBorder
            {
                BackgroundColor = Colors.LightGray,
                CornerRadius = new Thickness(9d),
                HeightRequest = 5d,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(bottomBar, 7);
            // Spanning both columns lets the bar and the button row use the full cell width.
            Grid.SetColumnSpan(bottomBar, 2);
            grid.Children.Add(bottomBar);

            var documentButtons = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Spacing = 20d
            };
            Grid.SetRow(documentButtons, 8);
            Grid.SetColumnSpan(documentButtons, 2);
            // Each command path starts with "BindingContext." because CreateDocumentImage
            // evaluates it against the list element, so the command comes from the list's context
            // and not from the document item.
            documentButtons.Children.Add(CreateDocumentImage("pdf.png", "BindingContext.ViewPdfDocumentCommand"));
            documentButtons.Children.Add(CreateDocumentImage("xml.png", "BindingContext.ViewXmlDocumentCommand"));
            grid.Children.Add(documentButtons);

            border.Content = grid;

            return new ListViewTemplateCell { View = border };
        }

        private Label CreateTitleLabel(int row, string text)
        {
            var label = new Label();
            Grid.SetRow(label, row);
            Grid.SetColumn(label, 0);
            // The cast throws if the "itemSpacing" resource is not a Thickness. A missing key
            // throws KeyNotFoundException from FindStaticResource.
            label.Margin = (Thickness)FindStaticResource("itemSpacing");
            label.FontAttributes = FontAttributes.Bold;
            label.Text = text;
            label.SetValue(Label.TextColorProperty, FindStaticResource("TitleLabelColor"));
            return label;
        }

        private Label CreateValueLabel(int row, string path, string marginKey)
        {
            var label = new Label();
            Grid.SetRow(label, row);
            Grid.SetColumn(label, 1);
            label.Margin = (Thickness)FindStaticResource(marginKey);
            // A string path with no source resolves against the label's BindingContext, which is
            // the list item shown by the cell.
            label.SetBinding(Label.TextProperty, path);
            return label;
        }

        private BoxView CreateSeparator(int row)
        {
            var line = new BoxView();
            Grid.SetRow(line, row);
            Grid.SetColumnSpan(line, 2);
            line.SetValue(VisualElement.BackgroundColorProperty, FindStaticResource("LineColor"));
            // The half-unit height with End alignment draws a thin line along the bottom of the
            // row, under both labels.
            line.HeightRequest = 0.5;
            line.VerticalOptions = LayoutOptions.End;
            return line;
        }

        private Image CreateDocumentImage(string source, string commandPath)
        {
            var image = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 50d,
                HorizontalOptions = LayoutOptions.Center
            };
            var imageResource = new ImageResourceExtension { Source = source };
            // The image source is resolved once here, when the template is built, rather than
            // through a binding.
            image.SetValue(Image.SourceProperty, ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)imageResource).ProvideValue(null));
            image.VerticalOptions = LayoutOptions.Center;
            image.WidthRequest = 50d;

            var tapGesture = new TapGestureRecognizer();
            // The explicit source makes the path evaluate on the named list control rather than on
            // the image's item context.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: uxMyElectronicDocumentsElectronicDocumentsList));
            // The "." path binds the parameter to the image's own BindingContext, the document
            // item, so the command learns which document was tapped.
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            image.GestureRecognizers.Add(tapGesture);
            return image;
        }

        private object FindStaticResource(string key)
        {
            // The page dictionary is checked first, so a page-level entry overrides an
            // application-level entry with the same key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            var application = Microsoft.Maui.Controls.Application.Current;
            if (application != null && application.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            // A missing key throws while the template is being built, instead of leaving a style
            // or color unset without notice.
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
}
