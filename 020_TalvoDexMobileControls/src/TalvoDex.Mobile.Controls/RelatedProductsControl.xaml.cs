/*
 * A MAUI content view whose XAML layout is built in the constructor and which exposes one bindable
 * section object.
 */
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Controls;

public partial class RelatedProductsControl : ContentView
{
    /// <summary>
    /// Defaults to null and flows one way, from the binding source into the control.
    /// </summary>
    public static readonly BindableProperty DataSourceProperty =
        BindableProperty.Create(nameof(DataSource), typeof(RelatedProductStoreSectionUI), typeof(RelatedProductStoreSectionUI), null, BindingMode.OneWay);

    public RelatedProductStoreSectionUI DataSource
    {
        get => (RelatedProductStoreSectionUI)GetValue(DataSourceProperty);
        set => SetValue(DataSourceProperty, value);
    }
    public RelatedProductsControl()
	{
		InitializeComponent();
	}
}
