/*
 * Asynchronously returns a customer's gift bonus both as a decimal and as formatted text; Loaded
 * is a settable flag.
 */
using System.Threading.Tasks;

namespace TalvoDex.Mobile.Services
{
    public interface ICustomerGiftBonusService
    {
        Task<(decimal GiftBonusValue, string GiftBonusFormatted)> GetCustomerGiftBonusValue(string customerIdentification);
        bool Loaded { get; set; }
    }
}
