/*
 * Builds the item template for the department collection in code: a grid with an image, a name
 * label and a thin selection stripe, each bound to the item's properties. Tapping a cell runs the
 * page view model's command with the tapped item. Styles and converters are looked up by key,
 * first in the page's resources and then in the application's.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using TalvoDex.Mobile.Controls;
using TalvoDex.Mobile.Entity;
using Colors = Microsoft.Maui.Graphics.Colors;
using ProductImage = TalvoDex.Mobile.Controls.ProductImage;

namespace TalvoDex.Mobile.Shared.Views;

public partial class CategoriesView : Evmeria.Mobile.Core.ContentPage
{
	private object LoadDataTemplate()
	{
		var departmentTap = new TapGestureRecognizer();
		// The path goes through the collection view's BindingContext because each cell's own
		// context is its item, not the page view model.
		departmentTap.SetBinding(TapGestureRecognizer.CommandProperty,
			new Binding("BindingContext.DepartmentTappedCommand",
				source: UxDepartmentCollectionView));
		// The "." path passes the tapped item itself as the command parameter.
		departmentTap.SetBinding(TapGestureRecognizer.CommandParameterProperty,
			new Binding("."));

		var productImage = new ProductImage
		{
			Aspect = Aspect.AspectFit,
			BackgroundColor = Colors.Transparent,
			DownsampleToViewSize = false,
			ErrorPlaceholder = ImageSource.FromFile("defaultcategorybackground.png"),
			HeightRequest = 50,
			WidthRequest = 50,
			VerticalOptions = LayoutOptions.CenterAndExpand,
			Triggers =
			{
				new DataTrigger(typeof(ProductImage))
				{
					// When ExpandImage matches True, the image grows from 50 to 100 units on each
					// side, which fills the grid's 100-unit height.
					Binding = new Binding("ExpandImage"),
					Value = "True",
					Setters =
					{
						new Setter { Property = HeightRequestProperty, Value = 100d },

						new Setter { Property = WidthRequestProperty, Value = 100d }
					}
				}
			}
		};
		Grid.SetRow(productImage, 0);
		Grid.SetColumnSpan(productImage, 2);

		var nameLabel = new Label
		{
			FontSize = 12,
			BackgroundColor = Colors.Transparent,
			Style = (Style)Resource("DepartmenLabel"),
			TextColor = Colors.Black,
			VerticalOptions = LayoutOptions.Center
		};
		nameLabel.SetBinding(IsVisibleProperty, new Binding(nameof(PlatformOption.NameToDisplay),
			converter: (IValueConverter)Resource("StringLengthBooleanConverter")));
		nameLabel.SetBinding(Label.TextProperty, new Binding(nameof(PlatformOption.NameToDisplay)));
		Grid.SetRow(nameLabel, 1);
		Grid.SetColumnSpan(nameLabel, 2);

		var separator = new BoxView
		{
			CornerRadius = new CornerRadius(0, 3, 0, 3)
		};
		separator.SetBinding(BoxView.ColorProperty, new Binding(nameof(PlatformOption.IsSelected),
			converter: (IValueConverter)Resource("BoolToSeparatorColorConverter")));
		// The stripe spans both rows in the 4-unit first column. The image and label span both
		// columns, and the stripe is added after them, so it sits over their left edge.
		Grid.SetRowSpan(separator, 2);
		Grid.SetColumn(separator, 0);

		var grid = new Grid
		{
			ColumnSpacing = 0,
			HeightRequest = 100,
			WidthRequest = 100,
			ColumnDefinitions =
			{
				new ColumnDefinition { Width = 4 },
				new ColumnDefinition()
			},
			RowDefinitions =
			{
				new RowDefinition { Height = GridLength.Star },
				new RowDefinition { Height = GridLength.Auto }
			},
			GestureRecognizers =
			{
				departmentTap
			},
			Children =
			{
				productImage,
				nameLabel,
				separator
			}
		};
		grid.SetBinding(BackgroundColorProperty, new Binding(nameof(PlatformOption.IsSelected),
			converter: (IValueConverter)Resource("BoolToSelectedColorConverter")));

		return grid;
	}

	/// <summary>
	/// Returns null when neither dictionary has the key, so callers get a null style or converter.
	/// </summary>
	private object Resource(string key)
	{
		if (Resources != null && Resources.TryGetValue(key, out var value))
			return value;

		if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
			return value;

		return null;
	}
}
