/*
 * Collects card details from the user and checks them. After a Yes/No confirmation it sends them
 * to the payment service for tokenization, then registers the returned token with the customer
 * service together with the acceptance token. OnViewAppearingAsync loads AcceptanceInfo, which
 * both the terms link and the save path read from. A failure at any step shows an alert and stops.
 * Success raises the provider's card-added event, records the payment method as "CreditCard" and
 * closes the modal page.
 */
using Evmeria.Mobile.Core;
using Evmeria.Core.Mvvm;
using TalvoDex.Core.FrontOffice.Interfaces;
using System.Windows.Input;
using Microsoft.Maui.ApplicationModel;
using TalvoDex.Mobile.Shared.Models.Payments;
using Evmeria.Core.Extensions;
using Evmeria.Mobile.Core.Enums;
using TalvoDex.Mobile.Services;
using OnlinePayments.Core.DTO.TokenizedCard;

namespace TalvoDex.Mobile.Shared.ViewModels;

internal class CreditCardViewModel : MobileViewModelBase
{
    /// <summary>
    /// Backing fields for the bindable properties below; each setter goes through SetProperty so
    /// bound views are notified of changes.
    /// </summary>
    private string _cardHolderName;
    private string _cardNumber;
    private string _cardCvv;
    private string _cardExpirationDate;
    private bool _terms;

    private readonly ICustomerService _customerService;
    private readonly IPaymentService _paymentService;
    private readonly IApplicationMonitoringService _applicationMonitoringService;

    public ICommand SaveCardCommand { get; }

    public ICommand TermsConditionsCommand { get; }

    public ICommand ScanCardCommand { get; }

    public CreditCardViewModel(ICustomerService customerService, IPaymentService paymentService, IApplicationMonitoringService applicationMonitoringService)
    {
        Title = "Adicionar Tarjeta";
        _customerService = customerService;
        _paymentService = paymentService;
        _applicationMonitoringService = applicationMonitoringService;

        // Each command wraps an async method in a synchronous Command lambda, so the view can bind
        // to it directly.
        SaveCardCommand = new Command(async () => await SaveCard());
        TermsConditionsCommand = new Command(async () => await ShowTermsAndConditions());
    }

    public override async Task OnViewAppearingAsync()
    {
        // Reloaded on every appearance; its Url is opened by the terms command and its
        // AcceptanceToken is sent with the saved card.
        AcceptanceInfo = await _paymentService.GetAccepetanceInfoAsync();
    }

    public AcceptanceInfo AcceptanceInfo { get; private set; }

    public string CardHolderName
    {
        get
        {
            return _cardHolderName;
        }
        set => SetProperty(ref _cardHolderName, value);
    }

    public string CardNumber
    {
        get
        {
            return _cardNumber;
        }
        set => SetProperty(ref _cardNumber, value);
    }

    public string CardCvv
    {
        get
        {
            return _cardCvv;
        }
        set => SetProperty(ref _cardCvv, value);
    }

    public string CardExpirationDate
    {
        get
        {
            return _cardExpirationDate;
        }
        set => SetProperty(ref _cardExpirationDate, value);
    }

    public bool Terms
    {
        get
        {
            return _terms;
        }
        set => SetProperty(ref _terms, value);
    }

    private async Task ShowTermsAndConditions()
    {
        await ExcecuteFuncAsync(async () =>
        {
            // Browser.OpenAsync is dispatched onto the main thread, inside the ExcecuteFuncAsync
            // wrapper.
            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                Browser.OpenAsync(AcceptanceInfo.Url);
            });
        });
    }

    private async Task SaveCard()
    {
        // IsValid checks only that values are present, not their format, so a malformed expiry
        // still gets past this point.
        if (!IsValid())
        {
            await _deviceCommunicatorService.PopupAlertAsync(Title, "Debes ingresar todos los datos de tu tarjeta y aceptar los Términos y Condiciones.");
            return;
        }

        // The save work is passed as the action of the Yes/No confirmation, so nothing is sent
        // until the user answers the prompt.
        await _deviceCommunicatorService.PopupAlertAsync(Title, "Deseas guardar la tarjeta?", "Aceptar", "Cancelar", AlertType.YesNo, async () =>
        {
            // For "08/27" this gives ["08","27"], so ExpMonth is "08" and ExpYear is "27". "0827"
            // gives a single element and is rejected below. "08/27/x" keeps only the first two
            // parts.
            string[] expirationDate = CardExpirationDate.Split('/');

            if (expirationDate.Length < 2)
            {
                await _deviceCommunicatorService.PopupAlertAsync(Title, "Debes ingresar todos los datos de tu tarjeta y aceptar los Términos y Condiciones.");
                return;
            }

            // Dashes are stripped, so "4111-1111-1111-1111" becomes "4111111111111111"; spaces and
            // other characters are left as typed.
            var cardRequest = new TokenizeCardRequest
            {
                HolderName = CardHolderName,
                Number = CardNumber.Replace("-", string.Empty),
                Cvc = CardCvv,
                ExpMonth = expirationDate[0],
                ExpYear = expirationDate[1]
            };

            await ExcecuteFuncAsync(async () =>
            {
                var cardResponse = await _paymentService.TokenizeCardAsync(cardRequest);

                // A tokenization failure shows the provider's own message instead of a fixed text.
                if (!cardResponse.Successful)
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, cardResponse.Message);
                    return;
                }

                // The saved record is built only from the tokenization response plus the
                // acceptance token; the raw number and CVC typed by the user are not part of it.
                var dto = new TokenizedCardRequestDTO
                {
                    Bin = cardResponse.Bin,
                    Brand = cardResponse.Brand,
                    CardHolder = cardResponse.CardHolder,
                    ExpiresAt = cardResponse.ExpiresAt,
                    ExpMonth = cardResponse.ExpMonth,
                    ExpYear = cardResponse.ExpYear,
                    LastFour = cardResponse.LastFour,
                    Name = cardResponse.Name,
                    TokenId = cardResponse.Id,
                    Status = cardResponse.Status,
                    TokenCreatedAt = cardResponse.CreatedAt,
                    AcceptanceToken = AcceptanceInfo.AcceptanceToken
                };

                var response = await _customerService.CreateTokenizedCardAsync(dto);

                if (!response.Success)
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, "Ocurrió un error al procesar tu tarjeta, por favor intenta nuevamente.");
                    return;
                }

                // Only after the customer service accepts the card are listeners told of the new
                // card and the method tracked; a short delay then precedes closing the modal.
                _paymentService.PaymentProviderService.RaiseOnCardAddedEvent();
                _applicationMonitoringService.TrackPaymentMethod("CreditCard");
                await Task.Delay(100);
                await _navigationService.PopModalAsync();
            });
        });

    }

    /// <summary>
    /// True only when all four text fields are non-empty and the terms box is checked; a null field
    /// counts as empty.
    /// </summary>
    private bool IsValid()
    {
        return !CardHolderName.IsNullOrEmpty() &&
               !CardNumber.IsNullOrEmpty() &&
               !CardCvv.IsNullOrEmpty() &&
               !CardExpirationDate.IsNullOrEmpty() &&
               Terms;
    }
}
