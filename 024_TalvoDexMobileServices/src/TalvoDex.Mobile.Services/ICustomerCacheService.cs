/*
 * Saves and reads the active customer synchronously. Its asynchronous members fetch or sync the
 * customer for a given branch office id, and refresh credit cards, returning a bool.
 */
using System;
using System.Threading.Tasks;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Services
{
    public interface ICustomerCacheService
    {
        void Save(CustomerActiveInformationDTO customer);
        CustomerActiveInformationDTO Get();

        Task<SyncCustomerResponse> GetAsync(Guid brachOfficeId);
        Task<SyncCustomerResponse> Sync(Guid brachOfficeId);
        Task<bool> RefreshCreditCardsAsync();
    }
}
