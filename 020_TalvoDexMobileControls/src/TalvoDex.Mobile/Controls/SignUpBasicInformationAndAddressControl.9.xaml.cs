/*
 * Sign-up view that resolves its services from the app's static service provider after building
 * its XAML, loads the first lazy sign-up entry once it is attached to a parent, and, when its
 * close handler fires, clears the phone verification step before calling an optional close
 * callback.
 */
using TalvoDex.Mobile.Resources;
using Camera.MAUI;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services;
using CommunityToolkit.Maui.ImageSources;
using Microsoft.Maui.Controls.Xaml;
using Telerik.Maui.Controls.Compatibility.Buttons;
using Telerik.Maui.Core;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpBasicInformationAndAddressControl : ContentView
{
    private readonly SignUpService _signUp;
    private readonly TalvoDexAddressService _storeAddressService;
    private readonly PublicService _publicService;
    private Action? _closeSignUpSuccessModal;
    private Action? _isLoadingActivityVisibility;
    private lazysignup? _lazysignup;
    [Obsolete("Over kill for Approach next version use dependecy injection to resolve")]
    private ImageSource imageSource;

    public SignUpBasicInformationAndAddressControl()
    {
        InitializeComponent();

        // The ! operators only silence nullable warnings, so an unregistered service would leave
        // its field null.
        _signUp = Evmeria.Mobile.Core.MauiProgram.ServiceProvider!.GetService<SignUpService>()!;
        _storeAddressService = Evmeria.Mobile.Core.MauiProgram.ServiceProvider!.GetService<TalvoDexAddressService>()!;
        _publicService = Evmeria.Mobile.Core.MauiProgram.ServiceProvider!.GetService<PublicService>()!;
    }

    private void CloseCustomerSignUpPhoneVerificationModal(object sender, System.EventArgs e)
    {
        // Clearing comes first so the verification control is reset even when no close callback
        // has been set.
        PhoneVerificationControl.ClearData();
        _closeSignUpSuccessModal?.Invoke();
    }

    protected override async void OnParentSet()
    {
        base.OnParentSet();
        // OnParentSet also runs on removal, when Parent is null, so the fetch happens only on
        // attach.
        if (Parent is not null)
        {
            // FirstOrDefault leaves _lazysignup null when the service returns no entries.
            _lazysignup = (await _publicService.Getlazysignup(moduleName: "All")).FirstOrDefault();
        }
    }
}
