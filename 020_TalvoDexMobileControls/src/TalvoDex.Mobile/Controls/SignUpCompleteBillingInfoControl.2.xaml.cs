/*
 * Fills a sign-up summary view from a user: avatar, name, neighbourhood address, community, and
 * the stored card's brand and last four digits. Bind writes to named elements that
 * InitializeComponent creates, so it must run after the constructor.
 */
using System;
using Evmeria.Core.Api.Entity;
using FFImageLoading.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Services.Interfaces;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpCompleteBillingInfoControl : ContentView
{
    ICapturaTarjetaService _capturaTarjetaService;
    public SignUpCompleteBillingInfoControl()
    {
        InitializeComponent();
    }

    public void Bind(Usuario Usuario)
    {
        // An absent or non-absolute avatar URL leaves the image empty rather than failing.
        _Avatar.Source = Uri.TryCreate(Usuario?.UrlAvatar, UriKind.Absolute, out var avatarUri) ? ImageSource.FromUri(avatarUri) : null;
        _Nombre.Text = $"{Usuario?.Nombre} {Usuario?.PrimerApellido}";
        _Casa.Text = $"Residente • {Usuario?.Vecindario.Direccion}";
        /*Comunidad*/
        _CommunityText.Text = Usuario?.Vecindario.Comunidad.Nombre;
        _CommunityDescription.Text = Usuario?.Vecindario.Comunidad.Direccion;

        _Brand.Text = Usuario?.TarjetaPago.Marca;
        var ultimos = Usuario?.TarjetaPago.NumeroTarjeta;
        // A null or shorter card number is shown as is; 4111222233334444 becomes 4444.
        if (ultimos?.Length >= 4)
            ultimos = ultimos[^4..];
        _CardLast4.Text = $"Termina con {ultimos}";
    }
}
