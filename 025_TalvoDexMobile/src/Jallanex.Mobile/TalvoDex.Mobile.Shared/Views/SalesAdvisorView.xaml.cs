/*
 * Builds in code the card shown for each sales advisor: a bordered two-column grid with a bold
 * title and a bound value on each row, a thin separator under rows 0 to 4, and a last row holding
 * a round rating button. Value labels bind to CustomerInformationSellerRelatedDTO properties named
 * with nameof, so renaming a property keeps its binding in step. The phone number and rating image
 * take their color and command from the BindingContext of uxSalesAdvisorlist, and pass the item
 * itself as the command parameter. Styles, colors and spacing come from FindResource, which
 * searches the page's resources before the application's.
 */
using TalvoDex.Mobile.Shared.ViewModels;
using Evmeria.Mobile.Core;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Resources;
using Telerik.Maui.Controls;
using Application = Microsoft.Maui.Controls.Application;

namespace TalvoDex.Mobile.Shared.Views;

/// <summary>
/// Sales Advisor Content View.
/// </summary>
public partial class SalesAdvisorView : Evmeria.Mobile.Core.ContentPage
{
    /// <summary>
    /// Builds the card shown for each sales advisor of the list.
    /// </summary>
    private DataTemplate CreateSalesAdvisorItemTemplate()
    {
        // The factory runs for each item the list creates, so every card gets its own controls,
        // and the card's BindingContext is that item.
        return new DataTemplate(() =>
        {
            var card = new Border();
            card.SetValue(StyleProperty, FindResource("SalesAdvisorBorder"));

            // Rows 0 to 4 hold title/value pairs and row 5 holds the rating strip, so adding a
            // field means adding a row definition and moving the rating strip's row index.
            var infoGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star)
                },
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto)
                }
            };

            AddTitleLabel(infoGrid, 0, AppResources.SalesAdvisor_ReferenceCode);
            AddValueLabel(infoGrid, 0, nameof(CustomerInformationSellerRelatedDTO.ReferenceCode));
            AddLine(infoGrid, 0);

            AddTitleLabel(infoGrid, 1, AppResources.SalesAdvisor_SellerName);
            AddValueLabel(infoGrid, 1, nameof(CustomerInformationSellerRelatedDTO.SellerName));
            AddLine(infoGrid, 1);

            AddTitleLabel(infoGrid, 2, AppResources.SalesAdvisor_PhoneNumber);
            var phoneNumberLabel = AddValueLabel(infoGrid, 2, nameof(CustomerInformationSellerRelatedDTO.PhoneNumber));
            // The source is the list element, so "BindingContext.PrimaryColor" is read from the
            // list's BindingContext rather than from the item.
            phoneNumberLabel.SetBinding(Label.TextColorProperty, new Binding("BindingContext.PrimaryColor", source: uxSalesAdvisorlist));
            phoneNumberLabel.TextDecorations = TextDecorations.Underline;
            var phoneNumberTap = new TapGestureRecognizer();
            phoneNumberTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PhoneNumberCommand", source: uxSalesAdvisorlist));
            // Binding "." passes the whole item DTO to the command, so the command knows which
            // advisor's number was tapped.
            phoneNumberTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            phoneNumberLabel.GestureRecognizers.Add(phoneNumberTap);
            AddLine(infoGrid, 2);

            AddTitleLabel(infoGrid, 3, AppResources.SalesAdvisor_Periodicity);
            AddValueLabel(infoGrid, 3, nameof(CustomerInformationSellerRelatedDTO.Periodicity));
            AddLine(infoGrid, 3);

            AddTitleLabel(infoGrid, 4, AppResources.SalesAdvisor_VisitDay);
            AddValueLabel(infoGrid, 4, nameof(CustomerInformationSellerRelatedDTO.VisitDay));
            AddLine(infoGrid, 4);

            var ratingGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto)
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto)
                }
            };

            var ratingLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                Text = AppResources.SalesAdvisor_RatingText
            };
            ratingLabel.SetValue(Label.TextColorProperty, FindResource("TitleLabelColor"));
            ratingGrid.Add(ratingLabel, 0, 0);

            // A corner radius of 25 on a 50 by 50 border gives a circle, and the 35 by 35 image is
            // centered inside it.
            var rateBorder = new RadBorder
            {
                CornerRadius = new Thickness(25d),
                HeightRequest = 50d,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 50d
            };
            rateBorder.SetBinding(VisualElement.BackgroundColorProperty, new Binding("BindingContext.PrimaryColor", source: uxSalesAdvisorlist));
            rateBorder.SetValue(RadBorder.BorderColorProperty, FindResource("ThirdColor"));

            var rateImage = new Image
            {
                HeightRequest = 35d,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 35d
            };
            // Outside XAML, the markup extension is cast to IMarkupExtension and its value is
            // requested directly, with no service provider.
            rateImage.SetValue(Image.SourceProperty, ((IMarkupExtension)new ImageResourceExtension { Source = "rate.png" }).ProvideValue(null));
            var rateTap = new TapGestureRecognizer();
            rateTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowRatingPopupCommand", source: uxSalesAdvisorlist));
            rateTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            rateImage.GestureRecognizers.Add(rateTap);

            rateBorder.Content = rateImage;
            ratingGrid.Add(rateBorder, 1, 0);

            infoGrid.Add(ratingGrid, 0, 5);
            // The strip is added at column 0 and then spans both columns, so the button lands at
            // the card's right edge.
            Grid.SetColumnSpan(ratingGrid, 2);

            card.Content = infoGrid;
            return card;
        });
    }

    private Label AddTitleLabel(Grid grid, int row, string text)
    {
        var label = new Label
        {
            FontAttributes = FontAttributes.Bold,
            Text = text
        };
        // The result is unboxed to Thickness, so a missing "ItemSpacing" key makes FindResource
        // return null, and this cast throws.
        label.Margin = (Thickness)FindResource("ItemSpacing");
        label.SetValue(Label.TextColorProperty, FindResource("TitleLabelColor"));
        grid.Add(label, 0, row);
        return label;
    }

    private Label AddValueLabel(Grid grid, int row, string path)
    {
        var label = new Label();
        label.Margin = (Thickness)FindResource("ItemSpacing");
        label.SetBinding(Label.TextProperty, new Binding(path));
        grid.Add(label, 1, row);
        return label;
    }

    private void AddLine(Grid grid, int row)
    {
        // The line is added after the row's labels, in column 0 spanning both columns, with
        // VerticalOptions.End, so it draws as a 0.5-high rule along the bottom of the row.
        var line = new BoxView
        {
            HeightRequest = 0.5,
            VerticalOptions = LayoutOptions.End
        };
        line.SetValue(VisualElement.BackgroundColorProperty, FindResource("LineColor"));
        grid.Add(line, 0, row);
        Grid.SetColumnSpan(line, 2);
    }

    private object FindResource(string key)
    {
        // Page-level resources are checked first, so a key defined on the page overrides the same
        // key in the application.
        if (Resources.TryGetValue(key, out var value))
            return value;

        // If Application.Current is null, the comparison with true is false and null is returned,
        // just as for a key found in neither dictionary.
        return Application.Current?.Resources.TryGetValue(key, out value) == true ? value : null;
    }
}
