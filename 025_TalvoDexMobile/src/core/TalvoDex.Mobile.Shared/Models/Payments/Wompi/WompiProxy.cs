/*
 * HTTP client for Wompi. It sends card tokenization POSTs and acceptance-token GETs through
 * HttpProxy, using URLs and the first SystemDefs entry's public key from payment configuration.
 * Each call starts from a new empty response object. On any exception it logs to App Center and
 * returns that object with Status "ERROR" instead of throwing.
 */
using Evmeria.Core.Api;
using Microsoft.AppCenter.Crashes;
using TalvoDex.Core.DTO;
using OnlinePayments.Core.Configuration;
using System;
using System.Linq;
using Evmeria.Core.Network;
using Evmeria.Core.Network.Enums;
using TalvoDex.Mobile.Shared.Resources;
using Evmeria.Core.Shared;
using System.Threading.Tasks;

namespace TalvoDex.Mobile.Shared.Models.Payments.Wompi;

internal class WompiProxy
{
    private const string AuthorizationHeader = "Authorization";
    private const string Error = "ERROR";

    /// <summary>
    /// Never assigned, so it is always false when passed to HttpProxy.
    /// </summary>
    private readonly bool _emulateSSLConnection;
    private readonly HttpProxy _httproxy;
    private readonly Headers _headers = default;
    private readonly int _timeOut = 7000;

    public WompiProxy()
    {
        // The bearer Authorization value is built from the public key of the first SystemDefs
        // entry; First() throws if that list is empty, and the constructor does not catch it.
        var privateKey = $"Bearer {OnlinePayments.Core.Configuration.PaymentConfigurationHelper.ProviderSettings.Wompi.SystemDefs.First().Credentials.PublicKey}";
        _httproxy = new HttpProxy();
        _headers = new Headers
        {
            { AuthorizationHeader, privateKey },
        };
    }

    public async Task<WompiCardTokenResponse> TokenizeCardAsync(WompiCardTokenRequest wompiCardTokenRequest)
    {
        var response = new WompiCardTokenResponse();
        try
        {
            var url = OnlinePayments.Core.Configuration.PaymentConfigurationHelper.ProviderSettings.Wompi.Urls.TokenizeCardUrl;
            // Posts the request as a JSON body with the Authorization header.
            response = await _httproxy.PostAsync<WompiCardTokenResponse>(url, _timeOut, _emulateSSLConnection, wompiCardTokenRequest, _headers, ContentType.Json);
        }
        catch (System.Exception e)
        {
            Crashes.TrackError(e, new System.Collections.Generic.Dictionary<string, string> { { nameof(WompiProxy), nameof(WompiProxy.TokenizeCardAsync) } });
            // If PostAsync threw, response still holds the initial empty instance, so the error
            // status goes on that instance.
            response.Status = Error;
        }
        return response;
    }

    public async Task<WompiAcceptanceTokenResponse> GetAcceptanceTokeAsync()
    {
        var response = new WompiAcceptanceTokenResponse();
        try
        {
            // The public key is appended directly to the acceptance-token URL, and the GET is sent
            // with no headers.
            var url = OnlinePayments.Core.Configuration.PaymentConfigurationHelper.ProviderSettings.Wompi.Urls.AcceptanceTokenUrl + OnlinePayments.Core.Configuration.PaymentConfigurationHelper.ProviderSettings.Wompi.SystemDefs.First().Credentials.PublicKey;
            response = await _httproxy.GetAsync<WompiAcceptanceTokenResponse>(url, _timeOut, _emulateSSLConnection, null, null);
        }
        catch (System.Exception e)
        {
            Crashes.TrackError(e, new System.Collections.Generic.Dictionary<string, string> { { nameof(WompiProxy), nameof(WompiProxy.GetAcceptanceTokeAsync) } });
            // Overrides the "SUCCESS" default, which is what WompiService tests for.
            response.Status = Error;
        }
        return response;
    }
}
