/*
 * Defines on/off feature modules and the collection that gathers the platform's modules. Each
 * module class defined here sets its Name to its own class name and its Value to the text of its
 * Disable member, so a fresh instance starts switched off, and the enum's name rather than its
 * number is what gets stored. PlatformFunctionalityCollection copies whatever properties the
 * caller passes in and then appends one new default instance of each module it lists. As a result
 * the caller's entries come first and the defaults follow them.
 */
namespace TalvoDex.Core.Shared.Functionality
{
    public class ShowStockLabelModule : FunctionalityProperty
    {
        /// <summary>
        /// Name comes from nameof, so renaming the class changes the key the module is stored
        /// under.
        /// </summary>
        public ShowStockLabelModule()
        {
            Name = nameof(ShowStockLabelModule);
            Value = ShowStockLabelEnum.Disable.ToString();
        }

        /// <summary>
        /// Off and On carry the same numbers as Disable and Default, so comparing enum values
        /// treats each pair as one state.
        /// </summary>
        public enum ShowStockLabelEnum
        {
            Disable,
            Default,
            Off = Disable,
            On = Default
        }
    }

    public class BannerInStoreSectionModule : FunctionalityProperty
    {
        /// <summary>
        /// Starts switched off, like the stock label module.
        /// </summary>
        public BannerInStoreSectionModule()
        {
            Name = nameof(BannerInStoreSectionModule);
            Value = BannerInStoreSectionEnum.Disable.ToString();
        }

        public enum BannerInStoreSectionEnum
        {
            Disable,
            Default,
            Off = Disable,
            On = Default
        }
    }

    public class BannerInFavoritesSectionModule : FunctionalityProperty
    {
        /// <summary>
        /// Also starts switched off, keyed by its class name.
        /// </summary>
        public BannerInFavoritesSectionModule()
        {
            Name = nameof(BannerInFavoritesSectionModule);
            Value = BannerInFavoritesSectionEnum.Disable.ToString();
        }

        public enum BannerInFavoritesSectionEnum
        {
            Disable,
            Default,
            Off = Disable,
            On = Default
        }
    }

    public class BannerInManufacturerSectionModule : FunctionalityProperty
    {
        /// <summary>
        /// Same pattern: the class name is the key and "Disable" is the initial Value.
        /// </summary>
        public BannerInManufacturerSectionModule()
        {
            Name = nameof(BannerInManufacturerSectionModule);
            Value = BannerInManufacturerSectionEnum.Disable.ToString();
        }

        public enum BannerInManufacturerSectionEnum
        {
            Disable,
            Default,
            Off = Disable,
            On = Default
        }
    }

    public class ShowDepartmentNameModule : FunctionalityProperty
    {
        /// <summary>
        /// Starts switched off; Default, alias On, is the enabled state.
        /// </summary>
        public ShowDepartmentNameModule()
        {
            Name = nameof(ShowDepartmentNameModule);
            Value = ShowDepartmentNameEnum.Disable.ToString();
        }

        public enum ShowDepartmentNameEnum
        {
            Disable,
            Default,
            Off = Disable,
            On = Default
        }
    }
    public class ViewPriceAndButtonInBannerModule : FunctionalityProperty
    {
        /// <summary>
        /// Starts switched off under its own class name.
        /// </summary>
        public ViewPriceAndButtonInBannerModule()
        {
            Name = nameof(ViewPriceAndButtonInBannerModule);
            Value = ViewPriceAndButtonInBannerEnum.Disable.ToString();
        }

        public enum ViewPriceAndButtonInBannerEnum
        {
            Disable,
            Default,
            Off = Disable,
            On = Default
        }
    }

    public class PromotionalCodeExpirableModule : FunctionalityProperty
    {
        /// <summary>
        /// Starts switched off under its own class name, like the other modules in this file.
        /// </summary>
        public PromotionalCodeExpirableModule()
        {
            Name = nameof(PromotionalCodeExpirableModule);
            Value = PromotionalCodeExpirableEnum.Disable.ToString();
        }

        public enum PromotionalCodeExpirableEnum
        {
            Disable,
            Default,
            Off = Disable,
            On = Default
        }
    }
    
    /// <summary>
    /// A list of FunctionalityProperty entries that is seeded in its constructor.
    /// </summary>
    public class PlatformFunctionalityCollection : List<FunctionalityProperty>
    {
        /// <summary>
        /// base(collection) copies the caller's items first, and the Adds below then append the
        /// defaults. List.Add does not check for existing entries, so a caller item with the same
        /// Name as a default stays beside it. A search for the first item with that Name returns
        /// the caller's entry, while a search for the last returns the default. A null collection
        /// throws in the List constructor.
        /// </summary>
        public PlatformFunctionalityCollection(IEnumerable<FunctionalityProperty> collection) : base(collection)
        {
            // Each Add creates a new instance, so every collection gets its own module objects.
            Add(new AnalyticsIntegrationModule());
            Add(new ClevertapModule());
            Add(new PositiveBalanceModule());
            Add(new RegistrationOptimizationModule());
            Add(new MultipleAddressesModule());
            Add(new OutletModule());
            Add(new OrderNotificationModule());
            Add(new OutOfStockProductsModule());
            Add(new DispatchSiteModule());
            Add(new BannersModule());
            Add(new JallenoButtonModule());
            Add(new FiltersModule());
            Add(new SecurityControlModule());
            Add(new RecommendedProductsModule());
            Add(new VirtualWalletsModule());
            Add(new DeleteAccountModule());
            Add(new PolicyAndReceivePromotionalEmailsModule());
            Add(new AddressesFromMyAccountModule());
            Add(new DetailOfTheOrderModule());
            Add(new ClusterUnificationModule());
            Add(new QueryUsersModule());
            Add(new GiftVoucherModule());
            Add(new PayYourBillsModule());
            Add(new PayrollDiscountModule());
            Add(new PromotionalCodesModule());
            Add(new OrderTrackingModule());
            Add(new BottleMarkingModule());
            Add(new EarlyPaymentModule());
            Add(new GoogleAuthenticationModule());
            Add(new AgreementCodeModule());
            Add(new ChargeLimitsModule());
            Add(new StoreViewerModule());
            Add(new NotificationsModule());
            Add(new DomainsByGroupModule());
            Add(new MailListModule());
            Add(new CostOfShippingModule());
            Add(new SitesModule());
            Add(new KeywordsModule());
            Add(new SortingModule());
            Add(new ReportsModule());
            Add(new KnowledgeLibraryModule());
            Add(new CategoriesAndDepartmentsModule());
            Add(new ParametersModule());
            Add(new ViewSellerInformationModule());
            Add(new LandingSearchByMyProductsModule());
            Add(new ViewMyCreditCardsModule());
            Add(new OrderInvoiceValueModule());
            Add(new SignUpButtonModule());
            Add(new AddressBarModule());
            Add(new SiteSelectionViewModule());
            Add(new SiteSelectionPopOverModule());
            Add(new AddressNewButtonModule());
            Add(new AddressEditButtonModule());
            Add(new DeliveryInBarModule());
            Add(new DeliverySiteControlModule());
            Add(new AllianceDepartmentValueModule());
            Add(new RelatedProductsModule());
            Add(new ContactSupportMobileNumberModule());
            Add(new NotificationInBoxModule());
            Add(new ManufacturerModule());
            Add(new BannerContentCategoryModule());
            Add(new PayMyBillInMyAccountModule());
            Add(new LansaRenModule());
            Add(new QuavilorModule());
            Add(new ExternalOrdersModule());
            Add(new FilterManufacturerModule());
            Add(new FilterBrandModule());
            Add(new UpdateCustomerDataModule());
            // The modules defined in this file are appended last, in the order listed, from
            // ShowStockLabelModule to PromotionalCodeExpirableModule, each starting with Value
            // "Disable".
            Add(new ShowStockLabelModule());
            Add(new ShoppingCartCacheModule());
            Add(new BannerInStoreSectionModule());
            Add(new BannerInFavoritesSectionModule());
            Add(new BannerInManufacturerSectionModule());
            Add(new ShowDepartmentNameModule());
            Add(new ViewPriceAndButtonInBannerModule());
            Add(new PromotionalCodeExpirableModule());
        }
    }
}
