/*
 * Builds the visual tree for one category tile: a rounded border around a grid that holds a filled
 * image and two stacked labels showing the category's name. The grid's height and tap command are
 * bound to the named collection view, which FindByName finds by searching name scopes in turn.
 * Styles and the converter come from FindResource, which checks parent resource providers, then
 * application resources, and throws when neither has the key.
 */
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;
using TalvoDex.Mobile.Controls;
using Telerik.Maui.Controls;

namespace TalvoDex.Mobile.Shared.Views
{
    public partial class CategoriesView : global::Evmeria.Mobile.Core.ContentPage
    {
        private sealed partial class ci
        {
            internal object LoadDataTemplate()
            {
                // Used as the binding source for both the height and the tap command, because the
                // tile's own binding context is the category item.
                object categoryCollectionView = FindByName("UxCategoryCollectionView");

                var border = new RadBorder
                {
                    Margin = new Thickness(3, 3, 3, 0),
                    BorderColor = Colors.LightGray,
                    BorderThickness = new Thickness(1),
                    CornerRadius = new Thickness(15)
                };

                var grid = new Grid();
                // The height follows the collection view's Width through the GridHeightConverter
                // resource with parameter "2", so tiles resize when the list width changes.
                grid.SetBinding(VisualElement.HeightRequestProperty,
                    new Binding("Width",
                        converter: (IValueConverter)FindResource("GridHeightConverter"),
                        converterParameter: "2",
                        source: categoryCollectionView));

                var tapGesture = new TapGestureRecognizer();
                // The path goes through the collection view's BindingContext to reach the
                // page-level command, and the "." parameter binding passes the tapped category
                // item itself.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.CategoryTappedCommand", source: categoryCollectionView));
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                grid.GestureRecognizers.Add(tapGesture);

                var image = new ProductImage();
                image.SetValue(FFImageLoading.Maui.CachedImage.AspectProperty, Aspect.Fill);
                // If the image fails to load, the bundled default background is shown instead.
                image.SetValue(FFImageLoading.Maui.CachedImage.ErrorPlaceholderProperty, ImageSource.FromFile("defaultdepartmentbackground.png"));
                image.HorizontalOptions = LayoutOptions.FillAndExpand;
                image.VerticalOptions = LayoutOptions.FillAndExpand;
                grid.Children.Add(image);

                // This label is added before the white one, so it sits beneath it, and its black
                // text with a larger offset gives the name a drop shadow.
                var shadowLabel = new Label
                {
                    Margin = new Thickness(2, 2, 0, 0),
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 18,
                    Style = (Style)FindResource("CategoryLabel")
                };
                shadowLabel.SetBinding(Label.TextProperty, "NameToDisplay");
                shadowLabel.TextColor = Colors.Black;
                grid.Children.Add(shadowLabel);

                var nameLabel = new Label
                {
                    Margin = new Thickness(1, 0, 1, 0),
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 18,
                    Style = (Style)FindResource("CategoryLabel")
                };
                nameLabel.SetBinding(Label.TextProperty, "NameToDisplay");
                nameLabel.TextColor = Colors.White;
                grid.Children.Add(nameLabel);

                border.Content = grid;
                return border;
            }

            private object FindByName(string name)
            {
                // Scopes are checked in this order and the first non-null match wins; null scopes
                // are skipped by the conditional access.
                foreach (INameScope scope in new INameScope[] { _scope132, _scope119, _scope82, _scope15, _scope0 })
                {
                    object element = scope?.FindByName(name);
                    if (element != null)
                        return element;
                }
                return null;
            }

            private object FindResource(string key)
            {
                // Parents are searched before the application, so a closer resource overrides an
                // application-wide one with the same key; providers whose resources are not
                // created yet are skipped.
                if (parentValues != null)
                {
                    foreach (object parent in parentValues)
                    {
                        if (parent is IResourcesProvider provider && provider.IsResourcesCreated && provider.Resources.TryGetValue(key, out object value))
                            return value;
                    }
                }

                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out object appValue))
                    return appValue;

                // A missing key throws instead of returning null, so a renamed or removed resource
                // fails while the template is being built.
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}
