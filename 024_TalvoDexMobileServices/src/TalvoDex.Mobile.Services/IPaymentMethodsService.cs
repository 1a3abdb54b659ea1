/*
 * Asynchronously returns payment methods for an address id and distributor code. totalOrder
 * defaults to 0.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Services
{
    public interface IPaymentMethodsService
    {
        Task<List<PaymentMethod>> GetPaymentMethodsAsync(Guid customerAddressId, string distributorReferenceCode, decimal totalOrder = 0);
    }
}
