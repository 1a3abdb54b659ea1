using Evmeria.Mobile.Core;
using Evmeria.Mobile.Core.Controls;
using Telerik.Maui.Controls;
using TalvoDex.Mobile.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using FFImageLoading.Maui;
using TalvoDex.Mobile.Resources;

#if WINDOWS
using Windows.System;
#elif ANDROID
using Android.Net;
#elif IOS
using UIKit;
#endif

namespace TalvoDex.Mobile.Shared.Views
{
    /// <summary>
    /// Show a  Mes Tips
    /// </summary>
    public partial class MyTipsView : Evmeria.Mobile.Core.ContentPage
    {
        /// <summary>
        /// Builds the card displayed for one tip in the tips list.
        /// </summary>
        private View CreateTipItemView()
        {
            var root = new StackLayout();
            var nameScope = new NameScope();
            NameScope.SetNameScope(root, nameScope);

            var grid = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto)
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition(new GridLength(150)),
                    new ColumnDefinition(GridLength.Star)
                }
            };

            var border = new Border
            {
                Padding = new Thickness(10),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            border.SetValue(Border.StrokeProperty, FindResource("PrimaryColor"));
            border.SetValue(VisualElement.StyleProperty, FindResource("MyTipBorder"));

            var thumbImage = new CachedImage
            {
                Margin = new Thickness(0, 0, 10, 0),
                Aspect = Aspect.AspectFit,
                BackgroundColor = Colors.Transparent,
                DownsampleToViewSize = true,
                HeightRequest = 150,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 150
            };
            Grid.SetRow(thumbImage, 0);
            Grid.SetRowSpan(thumbImage, 2);
            Grid.SetColumn(thumbImage, 0);
            thumbImage.SetBinding(CachedImage.ErrorPlaceholderProperty, new Binding("BindingContext.ErrorImageUrl", source: UxTipsColletionView));
            thumbImage.SetBinding(CachedImage.LoadingPlaceholderProperty, new Binding("BindingContext.LoadingImageUrl", source: UxTipsColletionView));
            thumbImage.SetBinding(CachedImage.SourceProperty, "ThumbImageUrl");
            grid.Children.Add(thumbImage);

            var titleLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 16,
                HorizontalTextAlignment = TextAlignment.Start
            };
            Grid.SetRow(titleLabel, 0);
            Grid.SetColumn(titleLabel, 1);
            titleLabel.SetBinding(Label.TextProperty, "Title");
            grid.Children.Add(titleLabel);

            var descriptionLabel = new Label
            {
                StyleId = "UxDescriptionLabel",
                Margin = new Thickness(0, 0, 15, 30),
                FontSize = 15,
                LineBreakMode = LineBreakMode.TailTruncation,
                MaxLines = 3
            };
            ((INameScope)nameScope).RegisterName("UxDescriptionLabel", descriptionLabel);
            Grid.SetRow(descriptionLabel, 1);
            Grid.SetColumn(descriptionLabel, 1);
            descriptionLabel.SetBinding(Label.TextProperty, "Description");
            grid.Children.Add(descriptionLabel);

            var separator = new RadBorder
            {
                BackgroundColor = Colors.LightGray,
                CornerRadius = new Thickness(9),
                HeightRequest = 5,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(separator, 2);
            Grid.SetColumnSpan(separator, 2);
            grid.Children.Add(separator);

            var buttonsLayout = new StackLayout
            {
                Margin = new Thickness(0, 5, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Spacing = 20
            };
            Grid.SetRow(buttonsLayout, 3);
            Grid.SetColumnSpan(buttonsLayout, 2);

            var downloadButton = CreateActionButton("download.png", "BindingContext.DownloadCommand");
            downloadButton.IsVisible = false;
            downloadButton.Triggers.Add(new MultiTrigger(typeof(RadBorder))
            {
                Conditions =
                {
                    new BindingCondition { Binding = new Binding("BindingContext.ShowButtonsForKnowledgeLibrary", source: UxTipsColletionView), Value = true },
                    new BindingCondition { Binding = new Binding("AllowDownload"), Value = true }
                },
                Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = true } }
            });
            buttonsLayout.Children.Add(downloadButton);

            var rateButton = CreateActionButton("rate.png", "BindingContext.ShowRatingPopupCommand");
            rateButton.IsVisible = false;
            rateButton.Triggers.Add(new MultiTrigger(typeof(RadBorder))
            {
                Conditions =
                {
                    new BindingCondition { Binding = new Binding("BindingContext.ShowButtonsForKnowledgeLibrary", source: UxTipsColletionView), Value = true },
                    new BindingCondition { Binding = new Binding("BindingContext.IsUserAuthenticated", source: UxTipsColletionView), Value = true }
                },
                Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = true } }
            });
            buttonsLayout.Children.Add(rateButton);

            var viewButton = CreateActionButton("view.png", "BindingContext.ShowCommand");
            viewButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("DocumentUrl", converter: (IValueConverter)FindResource("StringLengthBooleanConverter")));
            buttonsLayout.Children.Add(viewButton);

            grid.Children.Add(buttonsLayout);
            border.Content = grid;
            root.Children.Add(border);
            return root;
        }

        /// <summary>
        /// Builds a round button showing an image that runs a command of the list's view model for the tapped tip.
        /// </summary>
        private RadBorder CreateActionButton(string imageName, string commandPath)
        {
            var image = new Image
            {
                HeightRequest = 35,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 35
            };
            image.SetValue(Image.SourceProperty, ((IMarkupExtension)new ImageResourceExtension { Source = imageName }).ProvideValue(null));

            var tapGesture = new TapGestureRecognizer();
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: UxTipsColletionView));
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            image.GestureRecognizers.Add(tapGesture);

            var button = new RadBorder
            {
                CornerRadius = new Thickness(25),
                HeightRequest = 50,
                WidthRequest = 50,
                Content = image
            };
            button.SetValue(VisualElement.BackgroundColorProperty, FindResource("PrimaryColor"));
            button.SetValue(RadBorder.BorderColorProperty, FindResource("ThirdColor"));
            return button;
        }

        private object FindResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return value;

            var application = Microsoft.Maui.Controls.Application.Current;
            if (application != null && application.Resources.TryGetValue(key, out value))
                return value;

            return null;
        }
    }
}
