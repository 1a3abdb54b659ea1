/*
 * Builds the header template for grouped account lists: a bold label reading "Cuenta: " plus the
 * group's key, styled from a resource found on the page or else application-wide.
 */
using Microsoft.Maui.Controls;

namespace TalvoDex.Mobile.Shared.Views;

public partial class SalesAdvisorView : Evmeria.Mobile.Core.ContentPage
{
    private DataTemplate CreateAccountGroupHeaderTemplate()
    {
        // The factory runs for each header created, so every group header gets its own Label and
        // Spans.
        return new DataTemplate(() =>
        {
            Label header = new Label
            {
                FontAttributes = FontAttributes.Bold,
                Style = FindStaticResource("HeaderLabelStyle") as Style
            };

            Span accountLabelSpan = new Span
            {
                FontAutoScalingEnabled = false,
                Text = "Cuenta: "
            };

            Span accountKeySpan = new Span
            {
                FontAutoScalingEnabled = false
            };
            // "Key" resolves against each header's binding context, the group object.
            accountKeySpan.SetBinding(Span.TextProperty, new Binding("Key"));

            header.FormattedText = new FormattedString
            {
                Spans =
                {
                    accountLabelSpan,
                    accountKeySpan
                }
            };

            return header;
        });
    }

    private object FindStaticResource(string key)
    {
        // Page resources win over application resources; if neither has the key, null comes back
        // and the Style cast yields null.
        if (Resources.TryGetValue(key, out object value))
        {
            return value;
        }

        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
        {
            return value;
        }

        return null;
    }
}
