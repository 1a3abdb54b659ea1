using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Shared.Views;

/// <summary>
/// Pagina para mostar un contenido web (Url) o una imagen.
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TipsViewerView : Evmeria.Mobile.Core.ContentPage
{
	/// <summary>
	/// Constructor de página TipsViewerView. 
	/// </summary>	
	public TipsViewerView()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Evento que esconde el label cuando el webView ha terminado de cargar.
	/// </summary>	
	private void WebView_Navigated(object sender, WebNavigatedEventArgs e)
	{
		UxLoadingTipLabel.IsVisible = false;
	}

	/// <summary>
	/// Evento que muestra el label cuando empieza a cargar la Url, si no se muestra la imagen.
	/// </summary>
	private void WebView_Navigating(object sender, WebNavigatingEventArgs e)
	{
		if (UxTipImage.IsVisible.Equals(false))
		{
			UxLoadingTipLabel.IsVisible = true;
		}
	}
}
