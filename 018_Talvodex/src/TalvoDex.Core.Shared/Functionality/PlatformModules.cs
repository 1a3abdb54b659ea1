/*
 * Declares the named platform functionality switches. Each class derives from
 * FunctionalityProperty, and its parameterless constructor sets Name to its own class name through
 * nameof, so the text is fixed at compile time and follows any rename of the class. Some classes
 * also set Value to the text "Off", taken from a nested two-member enum, which gives that switch a
 * default. The rest leave Value null until a caller assigns it. Both properties keep public
 * setters, so either can be overwritten after construction.
 */
namespace TalvoDex.Core.Shared.Functionality
{
    /// <summary>
    /// Value is not set here, so a new instance reports Name "AnalyticsIntegrationModule" and Value
    /// null until something assigns it.
    /// </summary>
    public class AnalyticsIntegrationModule : FunctionalityProperty
    {
        public AnalyticsIntegrationModule()
        {
            Name = nameof(AnalyticsIntegrationModule);
        }
    }

    /// <summary>
    /// Name comes out as "ClevertapModule" with exactly this casing; an ordinal string comparison
    /// against text with different casing does not match.
    /// </summary>
    public class ClevertapModule : FunctionalityProperty
    {
        public ClevertapModule()
        {
            Name = nameof(ClevertapModule);
        }
    }

    public class PositiveBalanceModule : FunctionalityProperty
    {
        public PositiveBalanceModule()
        {
            Name = nameof(PositiveBalanceModule);
        }
    }

    /// <summary>
    /// Another switch without a default Value, so code reading it must expect null on a fresh
    /// instance.
    /// </summary>
    public class RegistrationOptimizationModule : FunctionalityProperty
    {
        public RegistrationOptimizationModule()
        {
            Name = nameof(RegistrationOptimizationModule);
        }
    }

    public class MultipleAddressesModule : FunctionalityProperty
    {
        public MultipleAddressesModule()
        {
            Name = nameof(MultipleAddressesModule);
        }
    }

    public class OutletModule : FunctionalityProperty
    {
        public OutletModule()
        {
            Name = nameof(OutletModule);
        }
    }

    public class OrderNotificationModule : FunctionalityProperty
    {
        public OrderNotificationModule()
        {
            Name = nameof(OrderNotificationModule);
        }
    }

    public class OutOfStockProductsModule : FunctionalityProperty
    {
        public OutOfStockProductsModule()
        {
            Name = nameof(OutOfStockProductsModule);
        }
    }

    public class DispatchSiteModule : FunctionalityProperty
    {
        public DispatchSiteModule()
        {
            Name = nameof(DispatchSiteModule);
        }
    }

    public class BannersModule : FunctionalityProperty
    {
        public BannersModule()
        {
            Name = nameof(BannersModule);
        }
    }

    /// <summary>
    /// This is the first switch in the file with a built-in default: besides the name, the
    /// constructor fills Value from the nested enum.
    /// </summary>
    public class JallenoButtonModule : FunctionalityProperty
    {
        public JallenoButtonModule()
        {
            Name = nameof(JallenoButtonModule);
            // Enum ToString gives the member name, so Value becomes the text "Off". A caller
            // turning the switch on would store "On", and Enum.Parse on that text maps it back to
            // the member.
            Value = JallenoButtonModuleEnum.Off.ToString();
        }

        /// <summary>
        /// The enum is nested, so outside code refers to it as
        /// JallenoButtonModule.JallenoButtonModuleEnum. Its members take the implicit values Off =
        /// 0 and On = 1, which makes Off the enum's default value.
        /// </summary>
        public enum JallenoButtonModuleEnum
        {
            Off,
            On
        }
    }

    public class FiltersModule : FunctionalityProperty
    {
        public FiltersModule()
        {
            Name = nameof(FiltersModule);
        }
    }

    public class SecurityControlModule : FunctionalityProperty
    {
        public SecurityControlModule()
        {
            Name = nameof(SecurityControlModule);
        }
    }

    public class RecommendedProductsModule : FunctionalityProperty
    {
        public RecommendedProductsModule()
        {
            Name = nameof(RecommendedProductsModule);
        }
    }

    public class VirtualWalletsModule : FunctionalityProperty
    {
        public VirtualWalletsModule()
        {
            Name = nameof(VirtualWalletsModule);
        }
    }

    /// <summary>
    /// Off by default, like the Jalleno button switch. Each such class nests its own enum, so these
    /// are distinct types even though their members match.
    /// </summary>
    public class DeleteAccountModule : FunctionalityProperty
    {
        public DeleteAccountModule()
        {
            Name = nameof(DeleteAccountModule);
            // ToString ties the default text to the enum member, so renaming Off would change the
            // text stored in Value as well.
            Value = DeleteAccountModuleEnum.Off.ToString();
        }

        /// <summary>
        /// Casting 1 to this enum gives On. A number outside 0 and 1 still casts, and its ToString
        /// prints the digits rather than a member name.
        /// </summary>
        public enum DeleteAccountModuleEnum
        {
            Off,
            On
        }
    }

    /// <summary>
    /// Unlike DeleteAccountModule just above, this switch has no default Value, so null is its
    /// starting state.
    /// </summary>
    public class PolicyAndReceivePromotionalEmailsModule : FunctionalityProperty
    {
        public PolicyAndReceivePromotionalEmailsModule()
        {
            Name = nameof(PolicyAndReceivePromotionalEmailsModule);
        }
    }

    public class AddressesFromMyAccountModule : FunctionalityProperty
    {
        public AddressesFromMyAccountModule()
        {
            Name = nameof(AddressesFromMyAccountModule);
        }
    }

    public class DetailOfTheOrderModule : FunctionalityProperty
    {
        public DetailOfTheOrderModule()
        {
            Name = nameof(DetailOfTheOrderModule);
        }
    }

    public class ClusterUnificationModule : FunctionalityProperty
    {
        public ClusterUnificationModule()
        {
            Name = nameof(ClusterUnificationModule);
        }
    }

    public class QueryUsersModule : FunctionalityProperty
    {
        public QueryUsersModule()
        {
            Name = nameof(QueryUsersModule);
        }
    }

    public class GiftVoucherModule : FunctionalityProperty
    {
        public GiftVoucherModule()
        {
            Name = nameof(GiftVoucherModule);
        }
    }

    /// <summary>
    /// Off by default. PayMyBillInMyAccountModule further down is a separate switch with its own
    /// name and its own enum.
    /// </summary>
    public class PayYourBillsModule : FunctionalityProperty
    {
        public PayYourBillsModule()
        {
            Name = nameof(PayYourBillsModule);
            Value = PayYourBillsModuleEnum.Off.ToString();
        }

        public enum PayYourBillsModuleEnum
        {
            Off,
            On
        }
    }

    public class PayrollDiscountModule : FunctionalityProperty
    {
        public PayrollDiscountModule()
        {
            Name = nameof(PayrollDiscountModule);
        }
    }

    /// <summary>
    /// These classes are not sealed: a subclass constructor runs after this one and could assign a
    /// different Name or Value.
    /// </summary>
    public class PromotionalCodesModule : FunctionalityProperty
    {
        public PromotionalCodesModule()
        {
            Name = nameof(PromotionalCodesModule);
            Value = PromotionalCodesModuleEnum.Off.ToString();
        }

        /// <summary>
        /// Like the other nested enums, this has only Off and On, so Value holds one of those two
        /// texts as long as it is set through the enum.
        /// </summary>
        public enum PromotionalCodesModuleEnum
        {
            Off,
            On
        }
    }

    public class OrderTrackingModule : FunctionalityProperty
    {
        public OrderTrackingModule()
        {
            Name = nameof(OrderTrackingModule);
        }
    }

    public class BottleMarkingModule : FunctionalityProperty
    {
        public BottleMarkingModule()
        {
            Name = nameof(BottleMarkingModule);
        }
    }

    public class EarlyPaymentModule : FunctionalityProperty
    {
        public EarlyPaymentModule()
        {
            Name = nameof(EarlyPaymentModule);
        }
    }

    public class GoogleAuthenticationModule : FunctionalityProperty
    {
        public GoogleAuthenticationModule()
        {
            Name = nameof(GoogleAuthenticationModule);
        }
    }

    public class AgreementCodeModule : FunctionalityProperty
    {
        public AgreementCodeModule()
        {
            Name = nameof(AgreementCodeModule);
        }
    }

    public class ChargeLimitsModule : FunctionalityProperty
    {
        public ChargeLimitsModule()
        {
            Name = nameof(ChargeLimitsModule);
        }
    }

    /// <summary>
    /// No default; the Name text "StoreViewerModule" is the only thing a fresh instance carries.
    /// </summary>
    public class StoreViewerModule : FunctionalityProperty
    {
        public StoreViewerModule()
        {
            Name = nameof(StoreViewerModule);
        }
    }

    public class NotificationsModule : FunctionalityProperty
    {
        public NotificationsModule()
        {
            Name = nameof(NotificationsModule);
        }
    }

    public class DomainsByGroupModule : FunctionalityProperty
    {
        public DomainsByGroupModule()
        {
            Name = nameof(DomainsByGroupModule);
        }
    }

    public class MailListModule : FunctionalityProperty
    {
        public MailListModule()
        {
            Name = nameof(MailListModule);
        }
    }

    public class CostOfShippingModule : FunctionalityProperty
    {
        public CostOfShippingModule()
        {
            Name = nameof(CostOfShippingModule);
        }
    }

    public class SitesModule : FunctionalityProperty
    {
        public SitesModule()
        {
            Name = nameof(SitesModule);
        }
    }

    public class KeywordsModule : FunctionalityProperty
    {
        public KeywordsModule()
        {
            Name = nameof(KeywordsModule);
        }
    }

    public class SortingModule : FunctionalityProperty
    {
        public SortingModule()
        {
            Name = nameof(SortingModule);
        }
    }

    public class ReportsModule : FunctionalityProperty
    {
        public ReportsModule()
        {
            Name = nameof(ReportsModule);
        }
    }

    public class KnowledgeLibraryModule : FunctionalityProperty
    {
        public KnowledgeLibraryModule()
        {
            Name = nameof(KnowledgeLibraryModule);
        }
    }

    public class CategoriesAndDepartmentsModule : FunctionalityProperty
    {
        public CategoriesAndDepartmentsModule()
        {
            Name = nameof(CategoriesAndDepartmentsModule);
        }
    }

    public class ParametersModule : FunctionalityProperty
    {
        public ParametersModule()
        {
            Name = nameof(ParametersModule);
        }
    }

    /// <summary>
    /// Off by default, as are LandingSearchByMyProductsModule and ViewMyCreditCardsModule, which
    /// follow it.
    /// </summary>
    public class ViewSellerInformationModule : FunctionalityProperty
    {
        public ViewSellerInformationModule()
        {
            Name = nameof(ViewSellerInformationModule);
            Value = ViewSellerInformationModuleEnum.Off.ToString();
        }

        public enum ViewSellerInformationModuleEnum
        {
            Off,
            On
        }
    }

    public class LandingSearchByMyProductsModule : FunctionalityProperty
    {
        public LandingSearchByMyProductsModule()
        {
            Name = nameof(LandingSearchByMyProductsModule);
            Value = LandingSearchByMyProductsModuleEnum.Off.ToString();
        }

        public enum LandingSearchByMyProductsModuleEnum
        {
            Off,
            On
        }
    }

    public class ViewMyCreditCardsModule : FunctionalityProperty
    {
        public ViewMyCreditCardsModule()
        {
            Name = nameof(ViewMyCreditCardsModule);
            Value = ViewMyCreditCardsModuleEnum.Off.ToString();
        }

        public enum ViewMyCreditCardsModuleEnum
        {
            Off,
            On
        }
    }

    public class OrderInvoiceValueModule : FunctionalityProperty
    {
        public OrderInvoiceValueModule()
        {
            Name = nameof(OrderInvoiceValueModule);
        }
    }

    /// <summary>
    /// Value starts as "Off". An object initializer such as new SignUpButtonModule { Value = "On" }
    /// runs after this constructor and replaces it.
    /// </summary>
    public class SignUpButtonModule : FunctionalityProperty
    {
        public SignUpButtonModule()
        {
            Name = nameof(SignUpButtonModule);
            Value = SignUpButtonModuleEnum.Off.ToString();
        }

        public enum SignUpButtonModuleEnum
        {
            Off,
            On
        }
    }

    /// <summary>
    /// No default Value, unlike SignUpButtonModule just above.
    /// </summary>
    public class AddressBarModule : FunctionalityProperty
    {
        public AddressBarModule()
        {
            Name = nameof(AddressBarModule);
        }
    }

    /// <summary>
    /// Has an Off default, while the neighbouring SiteSelectionPopOverModule has none; the two
    /// carry different names and are separate switches.
    /// </summary>
    public class SiteSelectionViewModule : FunctionalityProperty
    {
        public SiteSelectionViewModule()
        {
            Name = nameof(SiteSelectionViewModule);
            Value = SiteSelectionViewModuleEnum.Off.ToString();
        }

        public enum SiteSelectionViewModuleEnum
        {
            Off,
            On
        }
    }

    public class SiteSelectionPopOverModule : FunctionalityProperty
    {
        public SiteSelectionPopOverModule()
        {
            Name = nameof(SiteSelectionPopOverModule);
        }
    }

    /// <summary>
    /// Separate from AddressEditButtonModule below, so each object holds its own Name and Value;
    /// both start as "Off".
    /// </summary>
    public class AddressNewButtonModule : FunctionalityProperty
    {
        public AddressNewButtonModule()
        {
            Name = nameof(AddressNewButtonModule);
            Value = AddressNewButtonModuleEnum.Off.ToString();
        }

        public enum AddressNewButtonModuleEnum
        {
            Off,
            On
        }
    }

    public class AddressEditButtonModule : FunctionalityProperty
    {
        public AddressEditButtonModule()
        {
            Name = nameof(AddressEditButtonModule);
            Value = AddressEditButtonModuleEnum.Off.ToString();
        }

        public enum AddressEditButtonModuleEnum
        {
            Off,
            On
        }
    }

    /// <summary>
    /// DeliveryInBarModule and DeliverySiteControlModule both default to "Off", each through its
    /// own nested enum.
    /// </summary>
    public class DeliveryInBarModule : FunctionalityProperty
    {
        public DeliveryInBarModule()
        {
            Name = nameof(DeliveryInBarModule);
            Value = DeliveryInBarModuleEnum.Off.ToString();
        }

        public enum DeliveryInBarModuleEnum
        {
            Off,
            On
        }
    }

    public class DeliverySiteControlModule : FunctionalityProperty
    {
        public DeliverySiteControlModule()
        {
            Name = nameof(DeliverySiteControlModule);
            Value = DeliverySiteControlModuleEnum.Off.ToString();
        }

        public enum DeliverySiteControlModuleEnum
        {
            Off,
            On
        }
    }

    /// <summary>
    /// No default; Value stays null until assigned.
    /// </summary>
    public class AllianceDepartmentValueModule : FunctionalityProperty
    {
        public AllianceDepartmentValueModule()
        {
            Name = nameof(AllianceDepartmentValueModule);
        }
    }

    public class RelatedProductsModule : FunctionalityProperty
    {
        public RelatedProductsModule()
        {
            Name = nameof(RelatedProductsModule);
        }
    }

    public class ContactSupportMobileNumberModule : FunctionalityProperty
    {
        public ContactSupportMobileNumberModule()
        {
            Name = nameof(ContactSupportMobileNumberModule);
        }
    }

    /// <summary>
    /// A different switch from NotificationsModule above, with a different Name text; only this one
    /// starts with Value "Off".
    /// </summary>
    public class NotificationInBoxModule : FunctionalityProperty
    {
        public NotificationInBoxModule()
        {
            Name = nameof(NotificationInBoxModule);
            Value = NotificationInBoxModuleEnum.Off.ToString();
        }

        public enum NotificationInBoxModuleEnum
        {
            Off,
            On
        }
    }

    /// <summary>
    /// Its enum is named ManufacturerEnum, without the Module part that the earlier enums carry, so
    /// code naming the enum type must use this spelling.
    /// </summary>
    public class ManufacturerModule : FunctionalityProperty
    {
        public ManufacturerModule()
        {
            Name = nameof(ManufacturerModule);
            // This still yields "Off": only the member name reaches Value, so the enum's own name
            // never appears in the stored text.
            Value = ManufacturerEnum.Off.ToString();
        }

        public enum ManufacturerEnum
        {
            Off,
            On
        }
    }

    /// <summary>
    /// A separate Name from BannersModule, and like it has no default Value.
    /// </summary>
    public class BannerContentCategoryModule : FunctionalityProperty
    {
        public BannerContentCategoryModule()
        {
            Name = nameof(BannerContentCategoryModule);
        }
    }

    public class PayMyBillInMyAccountModule : FunctionalityProperty
    {
        public PayMyBillInMyAccountModule()
        {
            Name = nameof(PayMyBillInMyAccountModule);
            Value = PayMyBillInMyAccountModuleEnum.Off.ToString();
        }

        public enum PayMyBillInMyAccountModuleEnum
        {
            Off,
            On
        }
    }

    /// <summary>
    /// Name is the text "LansaRenModule" exactly as spelled, inner capital included.
    /// </summary>
    public class LansaRenModule : FunctionalityProperty
    {
        public LansaRenModule()
        {
            Name = nameof(LansaRenModule);
        }
    }

    public class QuavilorModule : FunctionalityProperty
    {
        public QuavilorModule()
        {
            Name = nameof(QuavilorModule);
        }
    }

    /// <summary>
    /// Off by default through its own nested enum.
    /// </summary>
    public class ExternalOrdersModule : FunctionalityProperty
    {
        public ExternalOrdersModule()
        {
            Name = nameof(ExternalOrdersModule);
            Value = ExternalOrdersModuleEnum.Off.ToString();
        }

        public enum ExternalOrdersModuleEnum
        {
            Off,
            On
        }
    }

    /// <summary>
    /// Separate from ManufacturerModule and FiltersModule: each has its own Name, so changing one
    /// instance's Value leaves the others unchanged.
    /// </summary>
    public class FilterManufacturerModule : FunctionalityProperty
    {
        public FilterManufacturerModule()
        {
            Name = nameof(FilterManufacturerModule);
            Value = FilterManufacturerEnum.Off.ToString();
        }

        /// <summary>
        /// This enum name also drops the Module part, as do FilterBrandEnum, UpdateCustomerDataEnum
        /// and ShoppingCartCacheEnum below.
        /// </summary>
        public enum FilterManufacturerEnum
        {
            Off,
            On
        }
    }

    public class FilterBrandModule : FunctionalityProperty
    {
        public FilterBrandModule()
        {
            Name = nameof(FilterBrandModule);
            Value = FilterBrandEnum.Off.ToString();
        }

        public enum FilterBrandEnum
        {
            Off,
            On
        }
    }

    /// <summary>
    /// Off by default; its enum type is UpdateCustomerDataModule.UpdateCustomerDataEnum.
    /// </summary>
    public class UpdateCustomerDataModule : FunctionalityProperty
    {
        public UpdateCustomerDataModule()
        {
            Name = nameof(UpdateCustomerDataModule);
            Value = UpdateCustomerDataEnum.Off.ToString();
        }

        public enum UpdateCustomerDataEnum
        {
            Off,
            On
        }
    }

    /// <summary>
    /// The last switch in the file. Like the others with an enum, a fresh instance reports Value
    /// "Off" until a caller sets it.
    /// </summary>
    public class ShoppingCartCacheModule : FunctionalityProperty
    {
        public ShoppingCartCacheModule()
        {
            Name = nameof(ShoppingCartCacheModule);
            Value = ShoppingCartCacheEnum.Off.ToString();
        }

        /// <summary>
        /// Off is member 0, so default(ShoppingCartCacheEnum) and the constructor's text agree on
        /// Off.
        /// </summary>
        public enum ShoppingCartCacheEnum
        {
            Off,
            On
        }
    }
}
