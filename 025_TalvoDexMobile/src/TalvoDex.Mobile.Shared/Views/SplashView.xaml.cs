using Evmeria.Core.Extensions;
using Evmeria.Mobile.Core;
using ContentPage = Evmeria.Mobile.Core.ContentPage;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Mobile.Controls;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Shared.ViewModels;
using System.ComponentModel;

namespace TalvoDex.Mobile.Shared.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SplashView : ContentPage
{
    public SplashView()
	{
        InitializeComponent();
    }

    private readonly uint _fadeTime = 500;

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        await uxMainGrid.FadeTo(1, _fadeTime);
    }

    private async void uxGreetingMessage_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Make sure no infinite looping is happening;
        if (e.PropertyName is not null && e.PropertyName.Equals(nameof(uxGreetingMessage.Text)))
        {
            Label? changedLabel = sender as Label;
            if (changedLabel is not null && changedLabel.Text.IsNotNullOrEmpty())
            {
                // Fade on.
                await uxGreetingMessage.FadeTo(1, _fadeTime);
            }
        }
    }

    private async void uxGreetingMessage2_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Make sure no infinite looping is happening;
        if (e.PropertyName is not null && e.PropertyName.Equals(nameof(uxGreetingMessage2.Text)))
        {
            Label? changedLabel = sender as Label;
            if (changedLabel is not null && changedLabel.Text.IsNotNullOrEmpty())
            {
                // Fade on.
                await uxGreetingMessage2.FadeTo(1, _fadeTime);
            }
        }
    }

    private async void uxAdditionalText_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Make sure no infinite looping is happening;
        if (e.PropertyName is not null && e.PropertyName.Equals(nameof(uxAdditionalText.Text)))
        {
            Label? changedLabel = sender as Label;
            if (changedLabel is not null && changedLabel.Text.IsNotNullOrEmpty())
            {

                // Fade on.
                await uxAdditionalText.FadeTo(1, _fadeTime);
            }
        }
    }

    private async void uxAdditionalText2_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Make sure no infinite looping is happening;
        if (e.PropertyName is not null && e.PropertyName.Equals(nameof(uxAdditionalText2.Text)))
        {
            Label? changedLabel = sender as Label;
            if (changedLabel is not null && changedLabel.Text.IsNotNullOrEmpty())
            {
                // Fade on.
                await uxAdditionalText2.FadeTo(1, _fadeTime);
            }
        }
    }

    private async void uxSplashImage_Loaded(object sender, EventArgs e)
    {
        await uxSplashImage.FadeTo(1, _fadeTime);
    }

    private async void uxBackgroundImage_Loaded(object sender, EventArgs e)
    {
        await uxBackgroundImage.FadeTo(1, _fadeTime);
    }

    private async void uxLottie_Loaded(object sender, EventArgs e)
    {
        await uxLottie.FadeTo(1, _fadeTime);
    }

    private async void uxMediaElement_MediaOpened(object sender, EventArgs e)
    {
        await uxMediaElement.FadeTo(1, _fadeTime);
    }

    // Closing forcefully the uxMediaElement is totally not Evmeria way to do it
    // but we need to do it because it is the only way to stop the video and that
    // prevent any blank video when navigating through the app.
    private async void ContentPage_Unloaded(object sender, EventArgs e)
    {
        if (uxMediaElement.IsVisible is true)
        {
            await Task.Delay(2000);
            uxMediaElement.Handler?.DisconnectHandler();
        }
    }
}
