/*
 * Passes edits to the establishment-name entry and photos taken in a camera popup to the host
 * through events. The camera starts on the first reported device once the view has loaded its
 * cameras. Taking a photo or closing the popup sets a flag, and the next tap on any of the photo
 * targets starts the camera again once. SetParent supplies the page the popups are placed against.
 * Failures while starting the camera or taking a photo show an alert through the device
 * communicator service.
 */
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using Evmeria.Core.IoC;
using Evmeria.Mobile.Core.Interfaces;
using Camera.MAUI;
using CommunityToolkit.Maui.Core;
using System.Transactions;
using Telerik.Maui.Controls.Compatibility;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Storage;
using Microsoft.AppCenter.Crashes;

using ContentPage = Microsoft.Maui.Controls.ContentPage;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;

namespace TalvoDex.Mobile.Controls;

public partial class SignUpComercialInformationB2BControl : ContentView
{
    /// <summary>
    /// Holds the captured JPEG only while PhotoTaked handlers run; the field is cleared once they
    /// return.
    /// </summary>
    private Stream _photoStream;
    /// <summary>
    /// Set when the photo popup closes; ValidInitCamera reads and resets it so the camera restarts
    /// only once.
    /// </summary>
    private bool _executeInitCamera;

    public event EventHandler EstablishmentNameChanged;
    public event EventHandler PhotoTaked;

    public SignUpComercialInformationB2BControl()
	{
		InitializeComponent();
        // Both popups use the same semi-transparent gray overlay.
        PhotoPopup.OutsideBackgroundColor = Color.FromRgba(128, 128, 128, 64);
        ViewPhotoPopup.OutsideBackgroundColor = Color.FromRgba(128, 128, 128, 64);
    }

    public void SetParent(ContentPage parentPage)
    {
        // Both popups are placed relative to the hosting page.
        PhotoPopup.PlacementTarget = parentPage;
        ViewPhotoPopup.PlacementTarget = parentPage;
    }

    private void uxEstablishmentNameRadEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        // The entry itself is passed as sender, not this control, so handlers can read its text.
        this.EstablishmentNameChanged?.Invoke(this.uxEstablishmentNameRadEntry, new EventArgs());
    }

    private void cameraView_CamerasLoaded(object sender, EventArgs e)
    {
        InitCamera();
    }

    /// <summary>
    /// Returns early when there is no camera view or no cameras are listed yet.
    /// </summary>
    private async void InitCamera()
    {
        try
        {
            if (cameraView is null || cameraView.Cameras is null || cameraView.Cameras.Count.Equals(0))
            {
                return;
            }

            cameraView.Camera = cameraView.Cameras.First();
            var resolutions = cameraView.Camera.AvailableResolutions;

            Size selectedResolution = new Size(0.0, 0.0);

            if (resolutions.Count > 0)
            {
                // Picks the first resolution between 600 and 800 wide; widths 480, 640 and 720
                // give 640. If none match, FirstOrDefault yields the 0×0 default, the same as an
                // empty list.
                selectedResolution = resolutions
                                        .Where(x => x.Width >= 600 && x.Width <= 800)
                                        .FirstOrDefault();
            }

            // Stops and then starts the camera on the main thread so it runs with the chosen
            // resolution.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await cameraView.StopCameraAsync();
                await cameraView.StartCameraAsync(selectedResolution);
            });
        }
        catch (Exception ex)
        {
            await DependencyLocator.GetInstance<IDeviceCommunicatorService>().PopupAlertAsync("Mi Registro", "No se tomó la foto.");
            return;
        }
    }

    private async void uxTakePhotoButton_Clicked(object sender, EventArgs e)
    {
        try
        {
            _photoStream = await this.cameraView.TakePhotoAsync(Camera.MAUI.ImageFormat.JPEG);
            // The stream is passed as sender, so handlers should read it during the call.
            this.PhotoTaked?.Invoke(_photoStream, new EventArgs());
            PhotoPopup.IsOpen = false;
            _photoStream = null;
            _executeInitCamera = true;
        }
        catch (Exception ex)
        {
            await DependencyLocator.GetInstance<IDeviceCommunicatorService>().PopupAlertAsync("Mi Registro", "No se tomó la foto.");
            return;
        }
    }

    private void uxClosePhotoPopupButton_Clicked(object sender, EventArgs e)
    {
        PhotoPopup.IsOpen = false;
        _executeInitCamera = true;
    }

    private void ValidInitCamera()
    {
        // InitCamera is async void, so the flag is reset before the camera has finished
        // restarting.
        if (_executeInitCamera)
        {
            InitCamera();
            _executeInitCamera = false;
        }
    }

    private void uxEstablishmentTakePhoto_Tapped(object sender, TappedEventArgs e)
    {
        // All five photo-target tap handlers do the same thing.
        ValidInitCamera();
    }

    private void uxInvoiceTakePhoto_Tapped(object sender, TappedEventArgs e)
    {
        ValidInitCamera();
    }

    private void uxRutTakePhoto_Tapped(object sender, TappedEventArgs e)
    {
        ValidInitCamera();
    }

    private void uxIdentificationTakePhoto_Tapped(object sender, TappedEventArgs e)
    {
        ValidInitCamera();
    }

    private void uxAssociationTakePhoto_Tapped(object sender, TappedEventArgs e)
    {
        ValidInitCamera();
    }
}
