/*
 * Declares a settings store. Sync and two address-specific sync methods are asynchronous;
 * everything else is a synchronous getter. The getters are mostly bool feature flags, plus culture
 * settings, label texts, marking limits, a chat icon, an initial page name and splash information.
 */
using System;
using System.Threading.Tasks;
using Evmeria.Core.Configuration.Settings;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Entity.Enums;

namespace TalvoDex.Mobile.Services
{
    public interface IRemoteSettingsCacheService
    {
        /// <summary>
        /// Parameterless asynchronous sync.
        /// </summary>
        Task Sync();

        /// <summary>
        /// These four members are methods; the flags that follow are get-only properties.
        /// </summary>
        SettingsDTO GetChatIcon();
        string GetMarkingMessageLength();
        string GetMarkingImageSize();
        bool GetShowButtonsForKnowledgeLibrary();

        bool ViewSellerInformation { get; }
        bool JallenoButton { get; }
        bool DeliveryInBar { get; }
        bool SiteSelectionView { get; }
        bool SignUpButton { get; }
        bool AddressEditButton { get; }
        bool AddressNewButton { get; }
        bool DeliverySiteControl { get; }
        bool PayYourBills { get; }
        bool DeleteAccount { get; }
        bool PromotionalCode { get; }
        bool CreditCards { get;}
        bool AppInbox { get; }
        bool MyProducts { get;}
        bool ManufacturerModule { get; }
        bool PayMyBillsMyAccount { get; }
        bool ExternalOrders { get; }
        bool FilterManufacturerModule { get; }

        bool FilterBrandModule { get;}
        bool UpdateCustomerDataModule { get; }
        bool BannerInStoreSectionModule { get; }
        bool BannerInFavoritesSectionModule { get; }

        bool BannerInManufacturerSectionModule { get;}
        bool ShowDepartmentNameModule { get; }

        bool ViewPriceAndButtonInBannerModule { get; }

        bool PromotionalCodeExpirableModule { get; }
        
        /// <summary>
        /// Returns a CultureSetting object rather than a flag.
        /// </summary>
        CultureSetting CultureSetting { get; }

        /// <summary>
        /// Label texts for sign-up and sign-in prompts, each returned as a string.
        /// </summary>
        string LabelSignUpToSeeThePrice { get; }

        string LabelSignUpAtProductButton { get; }


        string SignInUserPlaceholderLabel { get;  }

        string LabelRememberPasswordUser { get; }



        /// <summary>
        /// SyncInitialPageAsync and SyncSplashInformationAsync take an address id, but the
        /// InitialPage and SplashInformation getters take none. A reader therefore cannot pick the
        /// address at read time.
        /// </summary>
        Task SyncInitialPageAsync(Guid addressId);
        string InitialPage { get; }
        Task SyncSplashInformationAsync(Guid addressId);
        ScreenMessageFullInformationDTO SplashInformation { get; }
        bool StockLabel { get; }
        bool ShoppingCartCache { get; }
    }
}
