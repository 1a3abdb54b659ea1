/*
 * Builds, in code, the visual tree for one row of the payment-methods list: a rounded bordered
 * grid with a selection bar, the method's image and name, a details line and a check mark.
 * Bindings with no source read from the row's own item, such as IsSelected and the
 * PurchaaseAvailablePaymentMethod paths. The tap command and the selected-card texts instead bind
 * to the BindingContext of the list element that FindPaymentMethodsList locates. Colors and styles
 * come from the application resource dictionary through FindResource. Each call to
 * LoadDataTemplate builds a new set of controls, so rows never share elements.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Resources;

namespace TalvoDex.Mobile.Shared.Views;

public partial class PaymentMethodsView : Evmeria.Mobile.Core.ContentPage
{
	private sealed partial class PaymentMethodItemTemplate
	{
		/// <summary>
		/// Returns, typed as object, a StackLayout with 15-unit side margins that wraps a RadBorder
		/// whose content is the grid.
		/// </summary>
		internal object LoadDataTemplate()
		{
			object paymentMethodsList = FindPaymentMethodsList();

			var tapGesture = new TapGestureRecognizer();
			// The command is read from the list's BindingContext rather than from the item, while
			// the "." parameter passes the tapped item itself to that command.
			tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.SelectedPaymentMethodCommand", source: paymentMethodsList));
			tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

			var grid = new Grid
			{
				ColumnSpacing = 5,
			};
			grid.GestureRecognizers.Add(tapGesture);
			// Rows are 45 units for the name line and 25 for the details line, 70 in all; columns
			// are 8 for the selection bar, 40 for the image, the remaining width for text and 40
			// for the check mark.
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(45) });
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });

			var selectionMarker = new StackLayout
			{
				BackgroundColor = (Color)FindResource("PrimaryColor"),
				VerticalOptions = LayoutOptions.FillAndExpand,
			};
			// Spanning both rows makes the bar cover the full 70-unit height, and it shows only
			// while the item's IsSelected is true.
			Grid.SetRowSpan(selectionMarker, 2);
			Grid.SetColumn(selectionMarker, 0);
			selectionMarker.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSelected"));
			grid.Children.Add(selectionMarker);

			var paymentMethodImage = new Image
			{
				Style = (Style)FindResource("PaymentMethodImageHc45"),
			};
			Grid.SetRow(paymentMethodImage, 0);
			Grid.SetRowSpan(paymentMethodImage, 2);
			Grid.SetColumn(paymentMethodImage, 1);
			paymentMethodImage.SetBinding(Image.SourceProperty, new Binding("PurchaseAvailablePaymentMethod.ImagePath"));
			grid.Children.Add(paymentMethodImage);

			var nameLabel = new Label
			{
				Style = (Style)FindResource("PaymentMethodLabel"),
				VerticalOptions = LayoutOptions.Center,
			};
			nameLabel.SetBinding(Label.TextProperty, new Binding("PurchaseAvailablePaymentMethod.Name"));

			// End alignment pushes the name to the bottom of its 45-unit row so it sits just above
			// the details line.
			var nameLayout = new StackLayout
			{
				Margin = new Thickness(0, 0, 0, 0),
				BackgroundColor = Colors.Transparent,
				Spacing = 0,
				VerticalOptions = LayoutOptions.End,
			};
			Grid.SetRow(nameLayout, 0);
			Grid.SetColumn(nameLayout, 2);
			nameLayout.Children.Add(nameLabel);
			grid.Children.Add(nameLayout);

			// The -5 top margin pulls the details line up toward the name.
			var detailsLayout = new StackLayout
			{
				Margin = new Thickness(0, -5, 0, 0),
				BackgroundColor = Colors.Transparent,
				Orientation = StackOrientation.Horizontal,
				Spacing = 0,
			};
			Grid.SetRow(detailsLayout, 1);
			Grid.SetColumn(detailsLayout, 2);

			// Hidden by default and shown by the trigger only when the item's PaymentMethodType
			// equals Card; its two labels show the selected card's info and installments from the
			// list's view model, so every visible Card row shows the same text.
			var creditCardLayout = new StackLayout
			{
				HorizontalOptions = LayoutOptions.StartAndExpand,
				IsVisible = false,
				Orientation = StackOrientation.Horizontal,
				Spacing = 0,
				VerticalOptions = LayoutOptions.Center,
			};
			var creditCardTrigger = new DataTrigger(typeof(StackLayout))
			{
				Binding = new Binding("PurchaseAvailablePaymentMethod.PaymentMethodType"),
				Value = PaymentMethodType.Card,
			};
			creditCardTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
			creditCardLayout.Triggers.Add(creditCardTrigger);

			var creditCardInfoLabel = new Label
			{
				FontSize = 14,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalTextAlignment = TextAlignment.Center,
			};
			creditCardInfoLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.SelectedCreditCard.CreditCardInfoSelected", source: paymentMethodsList));
			creditCardLayout.Children.Add(creditCardInfoLabel);

			var installmentsLabel = new Label
			{
				Margin = new Thickness(15, 0, 0, 0),
				FontSize = 14,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalTextAlignment = TextAlignment.Center,
			};
			installmentsLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.SelectedCreditCard.CreditCardInstallmentsFormatted", source: paymentMethodsList));
			creditCardLayout.Children.Add(installmentsLabel);
			detailsLayout.Children.Add(creditCardLayout);

			// Hidden by default and shown only when the type equals CreditCard; its label reads as
			// the resource text, a space, then the item's formatted available value in italic
			// primary color.
			var availableLayout = new StackLayout
			{
				HorizontalOptions = LayoutOptions.EndAndExpand,
				IsVisible = false,
				VerticalOptions = LayoutOptions.Center,
			};
			var availableTrigger = new DataTrigger(typeof(StackLayout))
			{
				Binding = new Binding("PurchaseAvailablePaymentMethod.PaymentMethodType"),
				Value = PaymentMethodType.CreditCard,
			};
			availableTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
			availableLayout.Triggers.Add(availableTrigger);

			// FontAutoScalingEnabled is false on these spans so their sizes stay fixed when the
			// system text scale changes.
			var availableValueSpan = new Span
			{
				FontAttributes = FontAttributes.Italic,
				FontAutoScalingEnabled = false,
				FontSize = 15,
				TextColor = (Color)FindResource("PrimaryColor"),
			};
			availableValueSpan.SetBinding(Span.TextProperty, new Binding("PurchaseAvailablePaymentMethod.AvailableValueFormatted"));

			var availableText = new FormattedString();
			availableText.Spans.Add(new Span
			{
				FontAutoScalingEnabled = false,
				FontSize = 14,
				Text = AppResources.Checkout_PaymentMethods_Available_Label,
			});
			availableText.Spans.Add(new Span
			{
				FontAutoScalingEnabled = false,
				FontSize = 14,
				Text = " ",
			});
			availableText.Spans.Add(availableValueSpan);

			var availableLabel = new Label
			{
				Margin = new Thickness(0, 2, 0, 0),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalTextAlignment = TextAlignment.Center,
				FormattedText = availableText,
			};
			availableLayout.Children.Add(availableLabel);
			detailsLayout.Children.Add(availableLayout);
			grid.Children.Add(detailsLayout);

			var checkedImage = new Image
			{
				HeightRequest = 40,
				WidthRequest = 40,
			};
			Grid.SetRow(checkedImage, 0);
			Grid.SetRowSpan(checkedImage, 2);
			Grid.SetColumn(checkedImage, 3);
			// The image source is resolved once through ImageResourceExtension, called with a null
			// service provider.
			checkedImage.SetValue(Image.SourceProperty, ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)new ImageResourceExtension { Source = "record_checked.png" }).ProvideValue(null));
			// The setter hides the check mark when the IsSelected binding matches the value
			// "False"; otherwise the image keeps its default visibility.
			var checkedTrigger = new DataTrigger(typeof(Image))
			{
				Binding = new Binding("IsSelected"),
				Value = "False",
			};
			checkedTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
			checkedImage.Triggers.Add(checkedTrigger);
			grid.Children.Add(checkedImage);

			var border = new Telerik.Maui.Controls.RadBorder
			{
				BorderColor = Colors.LightGray,
				BorderThickness = new Thickness(1),
				CornerRadius = new Thickness(8),
				Content = grid,
			};

			var root = new StackLayout
			{
				Margin = new Thickness(15, 0, 15, 0),
			};
			root.Children.Add(border);
			return root;
		}

		/// <summary>
		/// Tries the name scopes in this fixed order and returns the first element registered under
		/// the list's name; a null scope is skipped by the null-conditional call, and null is
		/// returned when no scope has the name.
		/// </summary>
		private object FindPaymentMethodsList()
		{
			foreach (Microsoft.Maui.Controls.Internals.INameScope scope in new Microsoft.Maui.Controls.Internals.INameScope[] { _scope163, _scope148, _scope146, _scope122, _scope28, _scope0 })
			{
				object element = scope?.FindByName("uxCheckoutPaymentMethodsPaymentMethodsList");
				if (element != null)
					return element;
			}
			return null;
		}

		/// <summary>
		/// Searches only the application-level dictionary and returns null when there is no current
		/// application or the key is absent, so the casts at call sites then pass null on.
		/// </summary>
		private static object FindResource(string key)
		{
			if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out object value))
				return value;
			return null;
		}
	}
}
