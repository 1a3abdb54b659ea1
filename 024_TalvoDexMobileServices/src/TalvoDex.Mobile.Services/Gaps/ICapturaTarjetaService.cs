namespace TalvoDex.Mobile.Services.Interfaces;

/// <summary>
/// Gap (missing from the first commit): the card-capture service that SignUpCompleteBillingInfoControl holds.
/// The control only keeps a reference to it and calls nothing, so the interface declares nothing.
/// </summary>
public interface ICapturaTarjetaService
{
}
