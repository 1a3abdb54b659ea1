using System.Reflection;
using Microsoft.Maui.Controls;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

/// <summary>
/// Gap (missing from the first commit): the rating check of MyTipsView's rating popup: a tip is rated once the user
/// has given it at least one star.
/// </summary>
public partial class MyTipsView
{
    private bool ValidateOperation() => BindingContext is MyTipsViewModel viewModel && viewModel.Rating > 0;
}

/// <summary>
/// Gap (missing from the first commit): called by the pages built in code when they appear, with the name of the
/// element (a field of the page) that shows the view model's data: that element takes the page's binding context, so
/// that a list built before the view model was bound shows it.
/// </summary>
public static class PageAppearingExtensions
{
    public static void SetAppearingCommand(this Page page, string elementName)
    {
        var field = page.GetType().GetField(elementName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        if (field?.GetValue(page) is BindableObject element && !ReferenceEquals(element.BindingContext, page.BindingContext))
            element.BindingContext = page.BindingContext;
    }
}
