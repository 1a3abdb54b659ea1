/*
 * Declares feature switches as parameterless methods, each returning a bool. Most are named Get
 * plus the feature; EnableInbox, EnableStock and EnableShoppingCartCache drop the prefix.
 * GetAllPlatformFunctionalityAsync is the only asynchronous member and also yields a bool. Every
 * other member answers synchronously, so none of them waits on outside work itself.
 */
using System.Threading.Tasks;

namespace TalvoDex.Mobile.Services
{
    public interface IFunctionalitiesService
    {
        bool GetEnableSalesAdvisor();

        bool GetJallenoButton();
        bool GetDeliveryInBar();
        bool GetSiteSelectionView();
        bool GetSignUpButton();
        bool GetAddressEditButton();
        bool GetAddressNewButton();
        bool GetDeliverySiteControl();
        bool GetPayYourBills();
        bool GetDeleteAccount();
        bool GetPromotionalCode();
        bool GetEnableCreditCards();
        bool EnableInbox();
        bool GetEnableMyProducts();
        bool GetManufacturerModule();
        bool GetPayMyBillsMyAccount();
        bool GetExternalOrders();
        bool GetEnableFilterManufacturerModule();
        bool GetEnableFilterBrandModule();
        bool GetUpdateCustomerDataModule();
        bool GetEnableBannerInStoreSectionModule();
        bool GetEnableBannerInFavoritesSectionModule();
        bool GetEnableBannerInManufacturerSectionModule();
        bool GetEnableShowDepartmentNameModule();
        bool EnableStock();
        bool EnableShoppingCartCache();
        bool GetViewPriceAndButtonInBannerModule();
        bool GetPromotionalCodeExpirableModule();
        Task<bool> GetAllPlatformFunctionalityAsync();
    }
}
