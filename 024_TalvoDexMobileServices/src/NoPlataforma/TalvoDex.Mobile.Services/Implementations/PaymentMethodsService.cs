/*
 * Asks the availability service which payment methods apply to a customer address and distributor
 * reference code for a given order total, and wraps each mobile-active result in a PaymentMethod.
 * A negative total is sent as zero. The caller can tell outcomes apart: null means the call
 * reported errors, was not successful or returned no collection, and an empty list means the call
 * worked but no method is active in mobile. The service is the only dependency; it is received
 * through the constructor, and the class keeps no other state between calls.
 */
namespace TalvoDex.Mobile.Services;

using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Entity;
using TalvoDex.Core.FrontOffice.Interfaces;
using Services.Extensions;

[RegisterDependency]
public class PaymentMethodsService : IPaymentMethodsService
{
    private readonly IAvailablePaymentMethodService _availablePaymentMethodService;

    public PaymentMethodsService(IAvailablePaymentMethodService availablePaymentMethodService)
    {
        _availablePaymentMethodService = availablePaymentMethodService;
    }
    /// <summary>
    /// The request is built from all three arguments, and totalOrder defaults to 0 when the caller
    /// leaves it out, so a total-independent list can be asked for without a value.
    /// </summary>
    public async Task<List<PaymentMethod>?> GetPaymentMethodsAsync(Guid customerAddressId,
                                                                    string distributorReferenceCode,
                                                                    decimal totalOrder = 0)
    {
        // The total is clamped at zero before sending: -5.00 goes out as 0, and 12.50 goes out
        // unchanged.
        var response = await _availablePaymentMethodService.GetAllAvailablePaymentMethodsAsync(
                                                                        new PurchaseAvailablePaymentMethodRequestDTO
                                                                        {
                                                                            CustomerAddressId = customerAddressId,
                                                                            TotalOrder = totalOrder < 0.0m ?decimal.Zero: totalOrder,
                                                                            DistributorReferenceCode = distributorReferenceCode
                                                                        });

        // HasErrors is checked first, then the collection is checked for null before Successful is
        // read, so Any further down is never called on a null collection.
        if (response.Data.HasErrors || response.Data.Payload.EntityCollection is null || !response.Data.Payload.Successful) return null;
        var paymentMethods = new List<PaymentMethod>();
        // When the collection is empty nothing is added and the empty list is returned, not null.
        if (response.Data.Payload.EntityCollection.Any())
        {
            // Items whose ActiveInMobile is false are dropped, and the rest keep their order. For
            // example, three items with two of them active give two PaymentMethod objects, each
            // holding its source item as PurchaseAvailablePaymentMethod.
            paymentMethods.AddRange(response.Data.Payload.EntityCollection
                                            .Where(x => x.ActiveInMobile)
                                            .Select(
                                                                                                                          item => new PaymentMethod
                                                                                                                          {
                                                                                                                              PurchaseAvailablePaymentMethod = item
                                                                                                                          }).ToList());
        }
        return paymentMethods;
    }
}
