using System.Threading.Tasks;

namespace TalvoDex.Mobile.Services
{
    public interface ICustomerGiftBonusService
    {
        Task<(decimal BonusValue, string ExpirationDate)> GetCustomerGiftBonusValue(string customerIdentification);
        bool Loaded { get; set; }
    }
}
