/*
 * Shows one product image in a modal view. NavigateParameters reads the image passed under the
 * SelectedDetailImage key and publishes it for bindings, and CloseViewCommand pops the modal.
 */
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using Microsoft.Maui.Controls;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services;
using System.Windows.Input;
using Constants = TalvoDex.Mobile.Services.Constants;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class ImageDetailViewerViewModel : MobileViewModelBase
    {
        public ProductImage SelectedImage { get; private set; }

        public ImageDetailViewerViewModel()
        {
            CloseViewCommand = new Command(() => _navigationService.PopModalAsync());
        }

        public ICommand CloseViewCommand { get; }

        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            var selectedImage = navigationParameters.GetValue<ProductImage>(Constants.Variables.SelectedDetailImage);

            this.SelectedImage = selectedImage;
            // SelectedImage is a plain auto-property with a private setter, so the change has to
            // be announced by hand or bindings keep the old image.
            this.OnPropertyChanged(nameof(this.SelectedImage));
        }
    }
}
