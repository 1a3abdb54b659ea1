using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Evmeria.Mobile.Core;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ShoppingCartView : Evmeria.Mobile.Core.ContentPage
{
}
