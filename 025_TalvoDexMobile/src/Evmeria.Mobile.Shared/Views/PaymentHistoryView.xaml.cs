/*
 * Builds in code the item template for a payment history list. The template is a styled border
 * holding a two-column grid with one row per field, and each row shows a localized title, a bound
 * value and a thin divider. Styles, colors, spacing and the date converter are looked up by key,
 * first in the page's resources and then in the application's.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using TalvoDex.Mobile.Resources;

namespace TalvoDex.Mobile.Shared.Views;

public partial class PaymentHistoryView : Evmeria.Mobile.Core.ContentPage
{
    private object LoadPaymentHistoryItemTemplate()
    {
        var border = new Border();
        border.SetValue(VisualElement.StyleProperty, FindStaticResource("PaymentHistoryBorder"));

        var grid = new Grid();
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        // Seven auto-height rows, one for each AddPaymentHistoryRow call below, which use row
        // indexes 0 to 6.
        for (int row = 0; row < 7; row++)
        {
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        }

        AddPaymentHistoryRow(grid, 0, AppResources.PaymentHistory_Identification, "Identification", false);
        AddPaymentHistoryRow(grid, 1, AppResources.PaymentHistory_CustomerAccount, "CustomerAccount", false);
        AddPaymentHistoryRow(grid, 2, AppResources.PaymentHistory_InvoiceId, "InvoiceId", false);
        AddPaymentHistoryRow(grid, 3, AppResources.PaymentHistory_InvoiceVoucher, "DocumentNum", false);
        // Passing true sends this value through the date converter; the other fields bind
        // unconverted.
        AddPaymentHistoryRow(grid, 4, AppResources.PaymentHistory_PaymentDate, "PaymentDate", true);
        AddPaymentHistoryRow(grid, 5, AppResources.PaymentHistory_PaymentAmount, "PaymentAmountFormatted", false);
        AddPaymentHistoryRow(grid, 6, AppResources.PaymentHistory_InvoiceDate, "InvoiceDate", true);

        border.SetValue(Border.ContentProperty, grid);
        return border;
    }

    private void AddPaymentHistoryRow(Grid grid, int row, string title, string valuePath, bool isDate)
    {
        var titleLabel = new Label();
        titleLabel.SetValue(Grid.RowProperty, row);
        titleLabel.SetValue(Grid.ColumnProperty, 0);
        titleLabel.SetValue(View.MarginProperty, (Thickness)FindStaticResource("itemSpacing"));
        titleLabel.SetValue(Label.TextProperty, title);
        titleLabel.SetValue(Label.TextColorProperty, FindStaticResource("TitleLabelColor"));
        grid.Children.Add(titleLabel);

        var valueLabel = new Label();
        valueLabel.SetValue(Grid.RowProperty, row);
        valueLabel.SetValue(Grid.ColumnProperty, 1);
        valueLabel.SetValue(View.MarginProperty, (Thickness)FindStaticResource("itemSpacing"));
        // The path resolves against the list item's BindingContext, so it must match a property
        // name on that item.
        var binding = new Binding(valuePath);
        if (isDate)
        {
            binding.Converter = (IValueConverter)FindStaticResource("DateCultureConverter");
        }
        valueLabel.SetBinding(Label.TextProperty, binding);
        grid.Children.Add(valueLabel);

        // The divider shares the row and spans both columns. It is anchored to the row's bottom at
        // 0.5 units high, so it sits under the text instead of needing its own row.
        var line = new BoxView();
        line.SetValue(Grid.RowProperty, row);
        line.SetValue(Grid.ColumnSpanProperty, 2);
        line.SetValue(VisualElement.BackgroundColorProperty, FindStaticResource("LineColor"));
        line.SetValue(VisualElement.HeightRequestProperty, 0.5);
        line.SetValue(View.VerticalOptionsProperty, LayoutOptions.End);
        grid.Children.Add(line);
    }

    /// <summary>
    /// Page resources win over application resources. A key missing from both is not handled here.
    /// </summary>
    private object FindStaticResource(string key)
    {
        if (Resources != null && Resources.TryGetValue(key, out var value))
        {
            return value;
        }

        return Application.Current.Resources[key];
    }
}
