/*
 * Builds in code the visual tree for one shopping-cart row, and shows the quantity popup for the
 * page's view model. LoadShoppingCartItemTemplate returns a root grid. It holds a thin separator,
 * a two-column content area (picture, crown and action buttons on the left; name, prices, total,
 * distributor, marked picture, quantity input and delete icon on the right) and a discount sticker
 * laid over it. Data bindings resolve against the row's item, and the command bindings reach the
 * page-level view model through uxShoppingCartCollectionView's parent. Styles and converters come
 * from FindTemplateResource, which looks in the view's own resources first and then in the
 * application's. ViewModel_ProductNumericInputTapped awaits the popup's result and calls the view
 * model's accept or cancel method.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using TalvoDex.Mobile.Controls;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Shared.ViewModels;
using CommunityToolkit.Maui.Views;
using Telerik.Maui.Controls;

namespace TalvoDex.Mobile.Shared.Views
{
    public partial class ShoppingCartView
    {
        /// <summary>
        /// Looks a key up in the view's Resources first and falls back to the application's
        /// resources. It returns null when neither dictionary has the key or there is no current
        /// Application. Callers cast with "as IValueConverter", so a missing converter becomes a
        /// null converter rather than an exception.
        /// </summary>
        private object FindTemplateResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // The out variable is not definitely assigned when Resources is null and the first
            // TryGetValue is skipped, so it must be given a value here before it can be passed on
            // or returned.
            value = null;
            // When Application.Current is null the call is skipped and value stays null.
            Application.Current?.Resources.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// Each call creates a new, independent element tree. Row 0 is one unit high and holds only
        /// the separator; row 1 holds both the content grid and the discount sticker.
        /// </summary>
        private Grid LoadShoppingCartItemTemplate()
        {
            var itemGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1) },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            // A new name scope per call lets every row register the same names uxPriceLabel and
            // uxProductNumericInput without clashing with the names of other rows.
            var nameScope = new NameScope();
            NameScope.SetNameScope(itemGrid, nameScope);

            // No row is set, so the separator sits in row 0, whose height of one unit matches
            // HeightRequest 1. The negative horizontal margin stretches it two units past each
            // edge.
            var separator = new BoxView
            {
                Margin = new Thickness(-2, 0, -2, 0),
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Color = Colors.LightGray
            };
            itemGrid.Children.Add(separator);

            // The Auto column takes the width of the picture column, and the Star column gives all
            // remaining width to the details.
            var contentGrid = new Grid
            {
                Margin = new Thickness(5, 5, 8, 5),
                BackgroundColor = Colors.Transparent,
                ColumnSpacing = 5,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            Grid.SetRow(contentGrid, 1);

            // Left column: picture, offer crown and action buttons
            var imageGrid = new Grid
            {
                BackgroundColor = Colors.Transparent,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            Grid.SetRow(imageGrid, 0);
            Grid.SetColumn(imageGrid, 0);

            // The picture fills row 0 of the left column at 120 by 120. The crown is added later
            // into the same cell, so it is drawn over the picture's top-left corner.
            var productImage = new ProductImage
            {
                HeightRequest = 120,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 120
            };
            Grid.SetRow(productImage, 0);
            imageGrid.Children.Add(productImage);

            var crownImage = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 38,
                HorizontalOptions = LayoutOptions.Start,
                IsVisible = false
            };
            Grid.SetRow(crownImage, 0);
            crownImage.SetValue(Image.SourceProperty, ((IMarkupExtension)new ImageResourceExtension { Source = "crown-l.png" }).ProvideValue(null));
            crownImage.VerticalOptions = LayoutOptions.Start;
            crownImage.WidthRequest = 38;
            // The crown starts hidden. While Product.TargetedOffer compares equal to "True", the
            // setter makes it visible, and when the condition ends it falls back to the false set
            // above.
            var targetedOfferTrigger = new DataTrigger(typeof(Image)) { Binding = new Binding("Product.TargetedOffer"), Value = "True" };
            targetedOfferTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
            crownImage.Triggers.Add(targetedOfferTrigger);
            imageGrid.Children.Add(crownImage);

            // The marking button and the kit button share row 1, column 0 of the left column. If
            // an item makes both visible they overlap, with the kit button on top because it is
            // added later.
            var markingButton = new RadButton
            {
                Margin = new Thickness(5)
            };
            Grid.SetRow(markingButton, 1);
            Grid.SetColumn(markingButton, 0);
            // Using the collection view as source with path Parent.BindingContext takes the
            // command from the binding context of the collection view's parent, not from the row
            // item. The "." parameter hands the row item itself to the command.
            markingButton.SetBinding(Button.CommandProperty, new Binding("Parent.BindingContext.MarkingProductCommand", source: uxShoppingCartCollectionView));
            markingButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            markingButton.HeightRequest = 40;
            markingButton.IsVisible = false;
            markingButton.SetValue(VisualElement.StyleProperty, FindTemplateResource("MainRadButton"));
            markingButton.Text = "Marcar";
            // Either trigger alone makes the button visible, so it shows when Product.IsMarking or
            // Product.IsImage is true, and it stays hidden when both are false.
            var isMarkingTrigger = new DataTrigger(typeof(RadButton)) { Binding = new Binding("Product.IsMarking"), Value = "True" };
            isMarkingTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
            markingButton.Triggers.Add(isMarkingTrigger);
            var isImageTrigger = new DataTrigger(typeof(RadButton)) { Binding = new Binding("Product.IsImage"), Value = "True" };
            isImageTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
            markingButton.Triggers.Add(isImageTrigger);
            // The caption switches from "Marcar" to "Marcación" once the item's IsMarked is true.
            // The same flag shows markedImage further down.
            var isMarkedTrigger = new DataTrigger(typeof(RadButton)) { Binding = new Binding("IsMarked"), Value = "True" };
            isMarkedTrigger.Setters.Add(new Setter { Property = Button.TextProperty, Value = "Marcación" });
            markingButton.Triggers.Add(isMarkedTrigger);
            imageGrid.Children.Add(markingButton);

            var kitButton = new RadButton
            {
                Margin = new Thickness(5)
            };
            Grid.SetRow(kitButton, 1);
            Grid.SetColumn(kitButton, 0);
            kitButton.SetBinding(Button.CommandProperty, new Binding("Parent.BindingContext.KitProductCommand", source: uxShoppingCartCollectionView));
            kitButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            kitButton.HeightRequest = 40;
            kitButton.IsVisible = false;
            kitButton.SetValue(VisualElement.StyleProperty, FindTemplateResource("MainRadButton"));
            kitButton.Text = AppResources.ShoppingCart_KitProduct_Edit_ButtonText;
            // The kit edit button is shown only for items whose ProductType equals "KD".
            var kitTrigger = new DataTrigger(typeof(RadButton)) { Binding = new Binding("ProductType"), Value = "KD" };
            kitTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
            kitButton.Triggers.Add(kitTrigger);
            imageGrid.Children.Add(kitButton);

            contentGrid.Children.Add(imageGrid);

            // Right column: product details
            var detailsLayout = new StackLayout();
            Grid.SetRow(detailsLayout, 0);
            Grid.SetColumn(detailsLayout, 1);

            // Rows, top to bottom: 0 name (spans both columns), 1 unit measure and prices, 2 total
            // (fixed 25 high), 3 distributor (fixed 25), 4 marked picture, 5 quantity, sold-out
            // and delete controls.
            var detailsGrid = new Grid
            {
                BackgroundColor = Colors.Transparent,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(25) },
                    new RowDefinition { Height = new GridLength(25) },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            Grid.SetRow(detailsGrid, 0);
            Grid.SetColumn(detailsGrid, 1);

            var nameLabel = new Label { FontSize = 14 };
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumnSpan(nameLabel, 2);
            nameLabel.SetBinding(Label.TextProperty, new Binding("Product.Name"));
            nameLabel.VerticalOptions = LayoutOptions.Start;
            nameLabel.VerticalTextAlignment = TextAlignment.Start;
            detailsGrid.Children.Add(nameLabel);

            var unitMeasureLabel = new Label();
            Grid.SetRow(unitMeasureLabel, 1);
            Grid.SetColumn(unitMeasureLabel, 0);
            unitMeasureLabel.SetValue(VisualElement.StyleProperty, FindTemplateResource("UnitMeasure"));
            unitMeasureLabel.SetBinding(Label.TextProperty, new Binding("Product.UnitMeasure"));
            detailsGrid.Children.Add(unitMeasureLabel);

            var priceLayout = new StackLayout();
            Grid.SetRow(priceLayout, 1);
            Grid.SetColumn(priceLayout, 1);

            var newPriceLabel = new Label { HorizontalOptions = LayoutOptions.EndAndExpand };
            // The label's whole style comes from the ProductPriceStyleConverter resource applied
            // to Product.NewPrice with the parameter "NotVisibleLabel". Its text is the separately
            // formatted NewPriceFormatted.
            newPriceLabel.SetBinding(VisualElement.StyleProperty, new Binding("Product.NewPrice", converter: FindTemplateResource("ProductPriceStyleConverter") as IValueConverter, converterParameter: "NotVisibleLabel"));
            newPriceLabel.SetBinding(Label.TextProperty, new Binding("NewPriceFormatted"));
            priceLayout.Children.Add(newPriceLabel);

            var priceLabel = new Label
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                IsVisible = false
            };
            // The label is registered in this row's name scope, and StyleId is filled with the
            // same name only if nothing set it before.
            nameScope.RegisterName("uxPriceLabel", priceLabel);
            priceLabel.StyleId ??= "uxPriceLabel";
            priceLabel.SetValue(VisualElement.StyleProperty, FindTemplateResource("PriceLabel"));
            priceLabel.SetBinding(Label.TextProperty, new Binding("PriceFormatted"));
            priceLabel.TextDecorations = TextDecorations.None;
            // The plain price is visible only while Product.NewPrice compares equal to "0", that
            // is, when the item has no new price.
            var noNewPriceTrigger = new DataTrigger(typeof(Label)) { Binding = new Binding("Product.NewPrice"), Value = "0" };
            noNewPriceTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
            priceLabel.Triggers.Add(noNewPriceTrigger);
            priceLayout.Children.Add(priceLabel);

            var oldPriceLabel = new Label
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                IsVisible = false
            };
            oldPriceLabel.SetValue(VisualElement.StyleProperty, FindTemplateResource("OldPriceLabel"));
            oldPriceLabel.SetBinding(Label.TextProperty, new Binding("PriceFormatted"));
            oldPriceLabel.TextDecorations = TextDecorations.Strikethrough;
            // The old price watches priceLabel's IsVisible directly rather than the data. For
            // example, NewPrice 0 shows the plain price and hides this one, while any other
            // NewPrice hides the plain price and shows this struck-through copy next to the new
            // price.
            var priceHiddenTrigger = new DataTrigger(typeof(Label)) { Binding = new Binding("IsVisible", source: priceLabel), Value = "False" };
            priceHiddenTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
            oldPriceLabel.Triggers.Add(priceHiddenTrigger);
            priceLayout.Children.Add(oldPriceLabel);

            detailsGrid.Children.Add(priceLayout);

            var totalCaptionLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                Text = "Total"
            };
            Grid.SetRow(totalCaptionLabel, 2);
            Grid.SetColumn(totalCaptionLabel, 0);
            detailsGrid.Children.Add(totalCaptionLabel);

            var totalLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 20,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            Grid.SetRow(totalLabel, 2);
            Grid.SetColumn(totalLabel, 1);
            totalLabel.SetBinding(Label.TextProperty, new Binding("TotalItemFormatted"));
            detailsGrid.Children.Add(totalLabel);

            var distributorLabel = new Label
            {
                BackgroundColor = Colors.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(distributorLabel, 3);
            Grid.SetColumnSpan(distributorLabel, 2);
            // Whether the distributor line is shown is derived from Product.DistributorName
            // through the StringLengthBooleanConverter resource.
            distributorLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Product.DistributorName", converter: FindTemplateResource("StringLengthBooleanConverter") as IValueConverter));
            var distributorCaptionSpan = new Span
            {
                FontAutoScalingEnabled = false,
                Text = "Entregado por:    "
            };
            var distributorNameSpan = new Span
            {
                FontAttributes = FontAttributes.Bold,
                FontAutoScalingEnabled = false
            };
            distributorNameSpan.SetBinding(Span.TextProperty, new Binding("Product.DistributorName"));
            // The name's colour is bound to the item's PrimaryColor property. soldOutLabel instead
            // reads a resource with that key.
            distributorNameSpan.SetBinding(Span.TextColorProperty, new Binding("PrimaryColor"));
            var distributorText = new FormattedString();
            distributorText.Spans.Add(distributorCaptionSpan);
            distributorText.Spans.Add(distributorNameSpan);
            distributorLabel.FormattedText = distributorText;
            detailsGrid.Children.Add(distributorLabel);

            var markedImage = new Image
            {
                Aspect = Aspect.AspectFit,
                BackgroundColor = Colors.Transparent,
                HeightRequest = 70,
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetRow(markedImage, 4);
            Grid.SetColumnSpan(markedImage, 2);
            markedImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsMarked"));
            markedImage.SetValue(Image.SourceProperty, ((IMarkupExtension)new ImageResourceExtension { Source = "markedProduct.png" }).ProvideValue(null));
            markedImage.WidthRequest = 200;
            detailsGrid.Children.Add(markedImage);

            var quantityLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            Grid.SetRow(quantityLayout, 5);
            Grid.SetColumnSpan(quantityLayout, 2);

            // The input is set read-only, so the quantity cannot be typed in. Changes go through
            // the tap, which sends the row item to OpenProductNumericInputPopupCommand.
            var productNumericInput = new ProductNumericInput
            {
                Margin = new Thickness(5),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            nameScope.RegisterName("uxProductNumericInput", productNumericInput);
            productNumericInput.StyleId ??= "uxProductNumericInput";
            productNumericInput.SetValue(RadNumericInput.IsReadOnlyProperty, true);
            // The input is hidden when Product.SoldOut is true, through the
            // InverseBooleanConverter resource. soldOutLabel binds to the same flag without
            // inversion, so one takes the other's place.
            productNumericInput.SetBinding(VisualElement.IsVisibleProperty, new Binding("Product.SoldOut", converter: FindTemplateResource("InverseBooleanConverter") as IValueConverter));
            productNumericInput.SetValue(VisualElement.StyleProperty, FindTemplateResource("NumericInput"));
            var quantityTap = new TapGestureRecognizer();
            quantityTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("Parent.BindingContext.OpenProductNumericInputPopupCommand", source: uxShoppingCartCollectionView));
            quantityTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            productNumericInput.GestureRecognizers.Add(quantityTap);
            quantityLayout.Children.Add(productNumericInput);

            var soldOutLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 18,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            soldOutLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Product.SoldOut"));
            soldOutLabel.Opacity = 0.6;
            soldOutLabel.Text = "Agotado";
            soldOutLabel.SetValue(Label.TextColorProperty, FindTemplateResource("PrimaryColor"));
            soldOutLabel.VerticalTextAlignment = TextAlignment.Center;
            quantityLayout.Children.Add(soldOutLabel);

            var deleteImage = new Image();
            deleteImage.SetValue(VisualElement.StyleProperty, FindTemplateResource("ImageDelete"));
            var deleteTap = new TapGestureRecognizer();
            // Tapping the delete icon passes the row item to DeleteProductCommand on the
            // page-level view model.
            deleteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("Parent.BindingContext.DeleteProductCommand", source: uxShoppingCartCollectionView));
            deleteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            deleteImage.GestureRecognizers.Add(deleteTap);
            quantityLayout.Children.Add(deleteImage);

            detailsGrid.Children.Add(quantityLayout);
            detailsLayout.Children.Add(detailsGrid);
            contentGrid.Children.Add(detailsLayout);
            itemGrid.Children.Add(contentGrid);

            // Discount sticker
            var discountSticker = new RadBorder
            {
                Margin = new Thickness(-3.7, 0.1, 0, 0)
            };
            // The sticker shares row 1 with contentGrid and is added last, so it is drawn over the
            // top-left of the row. The negative left margin pulls it slightly past the edge.
            Grid.SetRow(discountSticker, 1);
            discountSticker.SetValue(RadBorder.CornerRadiusProperty, new Thickness(0, 0, 15, 0));
            discountSticker.SetBinding(VisualElement.IsVisibleProperty, new Binding("DiscountStickerVisible"));
            discountSticker.SetValue(VisualElement.StyleProperty, FindTemplateResource("DiscountStickerButton"));
            // For targeted offers this setter turns the sticker's background Goldenrod instead of
            // the colour the style gives it.
            var targetedOfferStickerTrigger = new DataTrigger(typeof(RadBorder)) { Binding = new Binding("Product.TargetedOffer"), Value = "True" };
            targetedOfferStickerTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Colors.Goldenrod });
            discountSticker.Triggers.Add(targetedOfferStickerTrigger);

            var discountLabel = new Label();
            discountLabel.SetValue(VisualElement.StyleProperty, FindTemplateResource("DiscountLabel"));
            // The "P0" format multiplies by 100 and drops decimals, so a DiscountPercentage of
            // 0.15 is shown as 15 with the current culture's percent sign.
            discountLabel.SetBinding(Label.TextProperty, new Binding("DiscountPercentage", stringFormat: "{0:P0}"));
            discountSticker.Content = discountLabel;
            itemGrid.Children.Add(discountSticker);

            return itemGrid;
        }
    

        /// <summary>
        /// Resolved through GetViewModel on every access. No reference is cached in a field.
        /// </summary>
        private ShoppingCartViewModel ViewModel => GetViewModel<ShoppingCartViewModel>();

        /// <summary>
        /// Shows the quantity popup and waits for it to close. Only a bool result acts: true awaits
        /// the view model's accept step and false calls its cancel step. Any other result,
        /// including null, leaves the view model untouched.
        /// </summary>
        private async void ViewModel_ProductNumericInputTapped(object sender, EventArgs e)
        {
            object popupResult = await this.ShowPopupAsync(new ProductNumericInputPopupControl());
                                    
            if(popupResult is bool accept)
            {
                if (accept)
                {
                    await ViewModel.QuantityEntryAcceptButtonAsync();                
                }
                else
                {
                    ViewModel.QuantityEntryCancelButton();
                }
            }                
        }
}
}
