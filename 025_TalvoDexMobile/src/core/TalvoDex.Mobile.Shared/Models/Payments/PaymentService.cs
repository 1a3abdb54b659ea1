/*
 * Provides payment provider implementations behind IPaymentProviderService and IPayment.
 * PaymentezService delegates to a platform view service, WompiService tokenizes cards over HTTP
 * through WompiProxy, and DefaultPaymentService does nothing. PaymentsHelper reads the configured
 * provider once from app settings and builds the provider evidence. For Wompi, callers tokenize
 * first, which stores the card data, and then call RaiseOnCardAddedEvent to publish it. Paymentez
 * instead forwards the card-added event of its view service.
 */
using Evmeria.Core.IoC;
using Evmeria.Core.Api;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using Evmeria.Core.Shared;
using Evmeria.Mobile.Core.Evidences;
using Evmeria.Mobile.Core.Entity;
using Evmeria.Mobile.Core.Interfaces;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Controls;
using System;
using System.Threading.Tasks;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Models.Payments.Wompi;
using TalvoDex.Mobile.Shared.Resources;
using Constants = TalvoDex.Mobile.Services.Constants;

namespace TalvoDex.Mobile.Shared.Models.Payments;

public class PaymentezService : IPaymentProviderService, IPayment
{
    private readonly IPaymentsViewService _paymentsViewService;

    public event CardAddedHandler OnCardAdded;

    /// <summary>
    /// Builds the evidence, then resolves the view service through MAUI DependencyService and
    /// initializes it before subscribing. GetEvidence returns filled evidence only when the
    /// configured provider is Paymentez; for any other provider, Init receives null.
    /// </summary>
    public PaymentezService()
    {
        var evidence = PaymentsHelper.GetEvidence();
        _paymentsViewService = DependencyService.Get<IPaymentsViewService>();
        _paymentsViewService.Init(evidence);
        _paymentsViewService.OnCardAdded += PaymentsViewService_OnCardAdded;
    }

    /// <summary>
    /// Re-raises the event with this service as the sender, so subscribers never see the inner view
    /// service.
    /// </summary>
    private void PaymentsViewService_OnCardAdded(object sender, CardAddedArgs cardAddedArgs)
       => OnCardAdded?.Invoke(this, cardAddedArgs);

    /// <summary>
    /// Because the method is async, the NotSupportedException is stored in the returned task and
    /// surfaces when the task is awaited.
    /// </summary>
    public async Task<TokenizeCardResponse> TokenizeCardAsync(TokenizeCardRequest tokenizedCardRequest)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Opens the view service's card screen; the added card arrives later through OnCardAdded, not
    /// through this task.
    /// </summary>
    public async Task DisplayCardTokenizationViewAsync()
        => _paymentsViewService.ShowCreditCardView();

    /// <summary>
    /// Not async, so this throws at the moment of the call.
    /// </summary>
    public void RaiseOnCardAddedEvent()
        => throw new NotSupportedException();

    public async Task<AcceptanceInfo> GetAccepetanceInfoAsync()
    {
        throw new NotSupportedException();
    }
}

public class WompiService : IPaymentProviderService, IPayment
{
    /// <summary>
    /// ERROR matches the status WompiProxy sets when a request throws; CREATED is the only
    /// tokenization status treated as success.
    /// </summary>
    private const string ERROR = "ERROR";
    private const string CREATED = "CREATED";
    private readonly INavigationService _navigationService;
    private readonly WompiProxy _wompiProxy;

    /// <summary>
    /// Holds the card from the last successful tokenization. It is null until one succeeds and is
    /// not cleared by a later failure.
    /// </summary>
    private CardAddedArgs _backedCardAdded;
    public event CardAddedHandler OnCardAdded;

    public WompiService(INavigationService navigationService)
    {

        _navigationService = navigationService;
        // Each service owns its own proxy, which reads the Wompi credentials when it is
        // constructed.
        _wompiProxy = new WompiProxy();
    }

    public async Task<TokenizeCardResponse> TokenizeCardAsync(TokenizeCardRequest tokenizedCardRequest)
    {
        // Only the separate month and year are sent; ExpirationDate from the request is not used
        // here.
        var wompiTokenCardRequest = new WompiCardTokenRequest
        {
            CardHolder = tokenizedCardRequest.HolderName,
            Cvc = tokenizedCardRequest.Cvc,
            ExpMonth = tokenizedCardRequest.ExpMonth,
            ExpYear = tokenizedCardRequest.ExpYear,
            Number = tokenizedCardRequest.Number
        };
        var wompiCardTokenResponse = await _wompiProxy.TokenizeCardAsync(wompiTokenCardRequest);

        // A proxy exception sets Status to "ERROR", so it ends here with a failure message, as
        // does a missing status.
        if (wompiCardTokenResponse.Status is null || !wompiCardTokenResponse.Status.Equals(CREATED))
        {
            return new TokenizeCardResponse
            {
                Successful = false,
                Message = "Ups...no pudimos agregar tu tarjeta, intentalo nuevamente."
            };
        }

        // On CREATED the card fields are copied from Data, which this path reads without a null
        // check.
        var result = new TokenizeCardResponse
        {
            Successful = true,
            Bin = wompiCardTokenResponse.Data.Bin,
            Brand = wompiCardTokenResponse.Data.Brand,
            ExpYear = wompiCardTokenResponse.Data.ExpYear,
            ExpMonth = wompiCardTokenResponse.Data.ExpMonth,
            CardHolder = wompiCardTokenResponse.Data.CardHolder,
            CreatedAt = wompiCardTokenResponse.Data.CreatedAt,
            ExpiresAt = wompiCardTokenResponse.Data.ExpiresAt,
            LastFour = wompiCardTokenResponse.Data.LastFour,
            Name = wompiCardTokenResponse.Data.Name,
            Id = wompiCardTokenResponse.Data.Id,
            Status = wompiCardTokenResponse.Status
        };
        
        // Stored for RaiseOnCardAddedEvent; the Wompi token Id becomes the CardToken.
        _backedCardAdded = new CardAddedArgs
        {
            CardToken = result.Id,
            LastFour = result.LastFour,
            Status = result.Status,
            Bin = result.Bin,
            HolderName = result.CardHolder,
            Brand = result.Brand
        };

        return result;


    }

    /// <summary>
    /// Shows the credit card view modally, reusing an existing instance rather than creating a new
    /// one.
    /// </summary>
    public async Task DisplayCardTokenizationViewAsync()
        => await _navigationService.NavigateToModalAsync(ViewNames.CreditCardView, newInstance:false);

    /// <summary>
    /// Publishes the stored card, which is null if no tokenization has succeeded yet.
    /// </summary>
    public void RaiseOnCardAddedEvent() 
        => OnCardAdded?.Invoke(this, _backedCardAdded);
    
    public async Task<AcceptanceInfo> GetAccepetanceInfoAsync()
    {
        // The returned status starts as "SUCCESS" and becomes "ERROR" only when the proxy request
        // throws.
        var wompiResponse = await _wompiProxy.GetAcceptanceTokeAsync();
        
        // On error the token is empty and the URL falls back to the configured terms and
        // conditions link.
        if (wompiResponse.Status.Equals(ERROR))
        {
            return new AcceptanceInfo
            {
                AcceptanceToken = string.Empty,
                Url = AppSettingsHelper.TermsConditionsUrl,
            };
        }

        return new AcceptanceInfo
        {
            AcceptanceToken = wompiResponse.Data.PresignedAcceptance.AcceptanceToken,
            Url = wompiResponse.Data.PresignedAcceptance.Permalink
        };
    }
}

/// <summary>
/// Used when no real provider applies: every method returns at once with empty results, and
/// OnCardAdded is never raised.
/// </summary>
public class DefaultPaymentService : IPaymentProviderService, IPayment
{
    public event CardAddedHandler OnCardAdded;

    public async Task DisplayCardTokenizationViewAsync()
    { }

    public async Task<AcceptanceInfo> GetAccepetanceInfoAsync()
        => new AcceptanceInfo();

    public void RaiseOnCardAddedEvent()
    {
    }

    public async Task<TokenizeCardResponse> TokenizeCardAsync(TokenizeCardRequest tokenizeCardRequest)
        => new TokenizeCardResponse();
}

internal static class PaymentsHelper
{
    public static PaymentProvider Provider { get; set; }

    private static readonly ICustomerCacheService _customerCacheService;
    private static readonly ISecurityService _securityService;

    /// <summary>
    /// If the setting does not parse, TryParse leaves provider as the enum's default value, which
    /// is then stored. Provider has a public setter, so it can be changed later.
    /// </summary>
    static PaymentsHelper()
    {
        _customerCacheService = DependencyLocator.GetInstance<ICustomerCacheService>();
        _securityService = DependencyLocator.GetInstance<ISecurityService>();
        Enum.TryParse<PaymentProvider>(AppSettingsHelper.PaymentProvider, out var provider);
        Provider = provider;
    }

    /// <summary>
    /// The customer and account are fetched before the switch, so both services are called for any
    /// provider. Only Paymentez gets evidence, holding its client code, secret key and test-mode
    /// flag from payment configuration plus the lowercased user id and the customer's email and
    /// name. Wompi and any other value return null.
    /// </summary>
    public static IEvidence GetEvidence()
    {
        IEvidence evidence = null;
        var customer = _customerCacheService.Get();
        var account = _securityService.GetAccount();

        switch (Provider)
        {
            case PaymentProvider.Paymentez:
                evidence = new PaymentezEvidence {
                    { Constants.Payments.AppClientCode, OnlinePayments.Core.Configuration.PaymentConfigurationHelper.ProviderSettings.Paymentez.Credentials.Client.AppCode},
                    { Constants.Payments.AppClientKey, OnlinePayments.Core.Configuration.PaymentConfigurationHelper.ProviderSettings.Paymentez.Credentials.Client.SecretKey},
                    { Constants.Payments.TestMode, OnlinePayments.Core.Configuration.PaymentConfigurationHelper.ProviderSettings.Paymentez.MobileTestMode},
                    { Constants.Payments.UserId, account.User.Id.ToString().ToLower()},
                    { Constants.Payments.UserEmail, customer.BasicInformation.Email},
                    { Constants.Payments.UserName, customer.BasicInformation.Name}
                };
                break;
            case PaymentProvider.Wompi:
                break;
        }
        return evidence;
    }
}
