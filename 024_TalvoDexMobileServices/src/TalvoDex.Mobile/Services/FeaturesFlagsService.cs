using Evmeria.Core.IoC;

namespace TalvoDex.Mobile.Services
{
    /// <summary>
    /// This class encapsulates the featureFlag logic in a convenient and easy way to use.
    /// To call it in all the pages, the consumption of FeaturesFlagService class must be parameterized,
    /// using the 'x' directive and the name of the desired method
    ///
    /// For example:
    /// IsEnabled='{x:Static services:FeaturesFlagService.JallenoButton}'
    /// </summary>
    public static class FeaturesFlagService
    {
        static readonly IRemoteSettingsCacheService _remoteSettingsCacheService;

        static FeaturesFlagService()
        {
            _remoteSettingsCacheService = DependencyLocator.GetInstance<IRemoteSettingsCacheService>();
        }

        /// <summary>
        /// Shows de seller data in product detail view
        /// </summary>
        public static bool ViewSellerInformation => _remoteSettingsCacheService.ViewSellerInformation;


        /// <summary>
        /// Shows and enables the Jalleno Button
        /// </summary>
        public static bool JallenoButton => _remoteSettingsCacheService.JallenoButton;

        /// <summary>
        /// Shows and enables the Delivery in bar button
        /// </summary>
        public static bool DeliveryInBar => _remoteSettingsCacheService.DeliveryInBar;

        /// <summary>
        /// Shows and enables the Button SiteSelectionView
        /// </summary>
        public static bool SiteSelectionView => _remoteSettingsCacheService.SiteSelectionView;

        /// <summary>
        /// Shows and enables the Button SignUpButton
        /// </summary>
        public static bool SignUpButton => _remoteSettingsCacheService.SignUpButton;
        /// <summary>
        /// Shows and enables the Button AddressEditButton
        /// </summary>
        public static bool AddressEditButton => _remoteSettingsCacheService.AddressEditButton;
        /// <summary>
        /// Shows and enables the Button AddressNewButton
        /// </summary>
        public static bool AddressNewButton => _remoteSettingsCacheService.AddressNewButton;

        /// <summary>
        /// Shows and enables the Delivery Site Control
        /// </summary>
        public static bool DeliverySiteControl => _remoteSettingsCacheService.DeliverySiteControl;

        /// <summary>
        /// Shows and enables the Pay Your Bills
        /// </summary>
        public static bool PayYourBills => _remoteSettingsCacheService.PayYourBills;

        /// <summary>
        /// Shows and enables the Button Delete Account
        /// </summary>
        public static bool DeleteAccount => _remoteSettingsCacheService.DeleteAccount;

        /// <summary>
        /// Shows and enables the PromotionalCode Button
        /// </summary>
        public static bool PromotionalCode => _remoteSettingsCacheService.PromotionalCode;
        /// <summary>
        /// Shows and enables the credit cards
        /// </summary>
        public static bool EnableCreditCards => _remoteSettingsCacheService.CreditCards;
        /// <summary>
        /// Shows and enables the Inbox
        /// </summary>
        public static bool EnableInbox => _remoteSettingsCacheService.AppInbox;
        /// <summary>
        /// Shows and enables the My Products
        /// </summary>
        public static bool EnableMyProducts => _remoteSettingsCacheService.MyProducts;

        /// <summary>
        /// Shows and enables the Manufacturer Module.
        /// </summary>
        public static bool EnableManufacturerModule => _remoteSettingsCacheService.ManufacturerModule;

        /// <summary>
        /// Indicates if it allows to pay the bill in my Account.
        /// </summary>
        public static bool PayMyBillsMyAccount => _remoteSettingsCacheService.PayMyBillsMyAccount;

        /// <summary>
        /// Indicates if it allows to buy products from a third party web service.
        /// </summary>
        public static bool ExternalOrders => _remoteSettingsCacheService.ExternalOrders;

        /// <summary>
        /// Indicates if the filters from the manufacturer view needs to be shown.
        /// </summary>
        public static bool FilterManufacturerModule => _remoteSettingsCacheService.FilterManufacturerModule;

        /// <summary>
        /// Indicates if the when product is not found due to brand is needed to filter in.
        /// </summary>
        public static bool FilterBrandModule => _remoteSettingsCacheService.FilterBrandModule;

        /// <summary>
        /// Label of the Sign Up in Product button
        /// </summary>
        public static string LabelSignUpAtProductButton => _remoteSettingsCacheService.LabelSignUpAtProductButton;

        /// <summary>
        /// Indicates if the end point to update the user information is enabled.
        /// </summary>
        public static bool UpdateCustomerDataModule => _remoteSettingsCacheService.UpdateCustomerDataModule;

        /// <summary>
        /// Indicates if the product is on stock or not on stock.
        /// </summary>
        public static bool StockLabel => _remoteSettingsCacheService.StockLabel;

        /// <summary>
        /// Indicates if the shopping cart is cached or not cached.
        /// </summary>
        public static bool ShoppingCartCache => _remoteSettingsCacheService.ShoppingCartCache;

        /// <summary>
        /// Indicates if banners should show in the store section.
        /// </summary>
        public static bool BannerInStoreSectionModule => _remoteSettingsCacheService.BannerInStoreSectionModule;

        /// <summary>
        /// Indicates if banners should show in the favorites section.
        /// </summary>
        public static bool BannerInFavoritesSectionModule => _remoteSettingsCacheService.BannerInFavoritesSectionModule;

        /// <summary>
        /// Indicates if banners should show in the manufacturer section.
        /// </summary>
        public static bool BannerInManufacturerSectionModule => _remoteSettingsCacheService.BannerInManufacturerSectionModule;

        /// <summary>
        /// Indicates if show the department name.
        /// </summary>
        public static bool ShowDepartmentNameModule => _remoteSettingsCacheService.ShowDepartmentNameModule;

        /// <summary>
        /// Indicates if is should view price and button in banner.
        /// </summary>
        public static bool ViewPriceAndButtonInBannerModule => _remoteSettingsCacheService.ViewPriceAndButtonInBannerModule;

        /// <summary>
        /// Indicates if is promotional code expirable.
        /// The user hast to scan the code first.
        /// </summary>
        public static bool PromotionalCodeExpirableModule => _remoteSettingsCacheService.PromotionalCodeExpirableModule;
    }
}
