/*
 * Builds the operation-name strings for the program's service calls, grouped by area.
 * OperationNames is a container of nested static classes, one per group. Each nested class
 * declares a const GroupName and string members that pass that constant and a literal operation
 * name to OperationHelper.GetOperationName. Members take two forms. Property getters and
 * expression-bodied properties call the helper on every read. Static fields call it once, when the
 * nested class's static fields are initialized. The groups share nothing except the helper, so
 * each member's value depends only on its two arguments and what the helper does with them.
 */
using Evmeria.Core.Shared.Helpers;

namespace TalvoDex.Core.Shared;

/// <summary>
/// OperationNames has no members of its own, so callers reach every name through a nested class, as
/// in OperationNames.ShoppingCart.Get. That nesting is what keeps the many same-named members apart
/// at compile time, such as Get in ShoppingCart, AgreementCode and ElectronicDocuments.
/// </summary>
public static class OperationNames
{
    /// <summary>
    /// Nombre de los servicios de Página principal pop up.
    /// </summary>
    public static class BannerPopUp
    {
        /// <summary>
        /// GroupName is a const, so C# copies its text into every place that reads it, including
        /// other assemblies that reference it. If this value changes, those assemblies keep the old
        /// text until they are rebuilt.
        /// </summary>
        public const string GroupName = "BannerPopUp";

        /// <summary>
        /// A getter written with a get block keeps nothing between reads. Reading
        /// BannerPopUp.GetAllPromotional twice makes two helper calls, each with ("BannerPopUp",
        /// "GetAllPromotional").
        /// </summary>
        public static string GetAllPromotional
        {
            // The literal repeats the property name by hand, and nothing in the code ties the two
            // together. Renaming the property leaves the operation string as it was. Editing only
            // the string changes what callers receive, with no compile error.
            get { return OperationHelper.GetOperationName(GroupName, "GetAllPromotional"); }
        }

        public static string GetAllSpecificCategory
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllSpecificCategory"); }
        }

        /// <summary>
        /// All three BannerPopUp members pass the same GroupName constant, so changing that
        /// constant moves all three operations to the new group together.
        /// </summary>
        public static string GetSpecificPopUp
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetSpecificPopUp"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para bonos de regalo
    /// </summary>
    public static class BonusGift
    {
        /// <summary>
        /// "Get" is passed as the operation literal by eight groups: BonusGift, ShoppingCart,
        /// CustomerAccountStatement, CustomerBusinessCertificate, AgreementCode,
        /// ElectronicDocuments, PushNotification and PushNotificationSchedule. Only the GroupName
        /// sent with it tells these calls apart when they reach the helper.
        /// </summary>
        public const string GroupName = "BonusGift";

        public static string Get
        {
            get { return OperationHelper.GetOperationName(GroupName, "Get"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para clasificación de productos
    /// </summary>
    public static class ProductClassification
    {
        /// <summary>
        /// This group holds a single operation. Another operation for the same group would be
        /// another member passing this GroupName, so that both reach the helper with
        /// "ProductClassification" as the first argument.
        /// </summary>
        public const string GroupName = "ProductClassification";

        public static string GetDepartmentByProductId
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetDepartmentByProductId"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para administración de inventario
    /// </summary>
    public static class ProductInventory
    {
        /// <summary>
        /// StoreGetProductCardDetail belongs to group "ProductInventory", not to the separate
        /// Inventory class further down, whose members pass "Inventory". Choosing the wrong nested
        /// class silently changes the first argument the helper receives.
        /// </summary>
        public const string GroupName = "ProductInventory";

        public static string StoreGetProductCardDetail
        {
            get { return OperationHelper.GetOperationName(GroupName, "StoreGetProductCardDetail"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios de cupones
    /// </summary>
    public static class CouponManager
    {
        /// <summary>
        /// CouponManager only lists the two GetAll coupon lookups. Applying a coupon appears under
        /// StoreCart as ApplyCoupon and GroupApplyCoupon, which pass the group "StoreCart" instead.
        /// </summary>
        public const string GroupName = "CouponManager";

        public static string GetAllInStoreView
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllInStoreView"); }
        }

        public static string GetAllInCheckout
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllInCheckout"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para administración de pedidos
    /// </summary>
    public static class OrderManager
    {
        /// <summary>
        /// Four operations share this group. Order creation is listed under Trade
        /// (StoreCreateOrder, CreateOrderGroup), and customer order summaries under
        /// StoreAccountOrder, each class passing its own group argument.
        /// </summary>
        public const string GroupName = "OrderManager";

        public static string ExecuteProcessCommand
        {
            get { return OperationHelper.GetOperationName(GroupName, "ExecuteProcessCommand"); }
        }

        public static string GetAllExternalOrder
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllExternalOrder"); }
        }

        /// <summary>
        /// GetOrderSummary here and the three summary operations in StoreAccountOrder are different
        /// literals in different groups, so they cannot be swapped by changing only the class name
        /// at the call site.
        /// </summary>
        public static string GetOrderSummary
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetOrderSummary"); }
        }

        public static string ValidateProcess
        {
            get { return OperationHelper.GetOperationName(GroupName, "ValidateProcess"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para acceso al negocio de pedidos por clientes
    /// </summary>
    public static class StoreAccountOrder
    {
        /// <summary>
        /// Three read operations of one group. Each literal starts with GetAll and ends with
        /// Summary, and only the middle part differs between them.
        /// </summary>
        public const string GroupName = "StoreAccountOrder";

        public static string GetAllLastOrderSummary
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllLastOrderSummary"); }
        }

        public static string GetAllOrderDetailSummary
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllOrderDetailSummary"); }
        }

        public static string GetAllOrderTrackingSummary
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllOrderTrackingSummary"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para administración de kit dinámico
    /// </summary>
    public static class DynamicKitManager
    {
        /// <summary>
        /// StoreCartDynamicKitValidations is sent with the group "DynamicKitManager". The related
        /// StoreCartValidations and GetDynamicKitInformation members live under StoreCart and are
        /// sent with "StoreCart".
        /// </summary>
        public const string GroupName = "DynamicKitManager";

        public static string StoreCartDynamicKitValidations
        {
            get { return OperationHelper.GetOperationName(GroupName, "StoreCartDynamicKitValidations"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para direccionamiento de clientes
    /// </summary>
    public static class TreeZoneByBusinessUnitManager
    {
        /// <summary>
        /// One operation whose group name differs from every other class here, so nothing else in
        /// this file produces a call with this first argument.
        /// </summary>
        public const string GroupName = "TreeZoneByBusinessUnitManager";

        public static string GetNavigationZoneByCustomerAddressId
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetNavigationZoneByCustomerAddressId"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para acceso al negocio de productos
    /// </summary>
    public static class ProductStoreManager
    {
        /// <summary>
        /// Four search operations of one group. The suffix after StoreLandingSearch (none,
        /// ByCategoryId, ByMyProducts, ByName) is the only part of the literal that changes.
        /// </summary>
        public const string GroupName = "ProductStoreManager";

        public static string StoreLandingSearch
        {
            get { return OperationHelper.GetOperationName(GroupName, "StoreLandingSearch"); }
        }

        public static string StoreLandingSearchByCategoryId
        {
            get { return OperationHelper.GetOperationName(GroupName, "StoreLandingSearchByCategoryId"); }
        }

        public static string StoreLandingSearchByMyProducts
        {
            get { return OperationHelper.GetOperationName(GroupName, "StoreLandingSearchByMyProducts"); }
        }

        public static string StoreLandingSearchByName
        {
            get { return OperationHelper.GetOperationName(GroupName, "StoreLandingSearchByName"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para calificación
    /// </summary>
    public static class Rating
    {
        /// <summary>
        /// "Save" is the operation literal for four groups: Rating, PushNotification,
        /// PushNotificationSchedule and KnowledgeLibrary. Rating's version is a property that calls
        /// the helper on each read; the other three are fields set once.
        /// </summary>
        public const string GroupName = "Rating";

        public static string Save
        {
            get { return OperationHelper.GetOperationName(GroupName, "Save"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para registro del negocio con su tipo
    /// </summary>
    public static class RegistrationBusinessUnitByBusinessType
    {
        /// <summary>
        /// A single operation whose literal repeats both the BusinessUnit and BusinessType parts of
        /// its group name.
        /// </summary>
        public const string GroupName = "RegistrationBusinessUnitByBusinessType";

        public static string GetAllWithBusinessUnitAndBusinessType
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllWithBusinessUnitAndBusinessType"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para manejo de solicitan registro de clientes
    /// </summary>
    public static class RegistrationCustomerRequest
    {
        /// <summary>
        /// Two operations on pending customer registrations, one literal starting with Save and one
        /// with Validate, both sent with the group "RegistrationCustomerRequest".
        /// </summary>
        public const string GroupName = "RegistrationCustomerRequest";

        public static string SaveRegistrationCustomerPendingStatus
        {
            get { return OperationHelper.GetOperationName(GroupName, "SaveRegistrationCustomerPendingStatus"); }
        }

        public static string ValidateRegistrationCustomerPending
        {
            get { return OperationHelper.GetOperationName(GroupName, "ValidateRegistrationCustomerPending"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para acceso al nombre de landings y cards
    /// </summary>
    public static class SettingsPublic
    {
        /// <summary>
        /// SettingsPublic and Settings are separate groups. A label lookup such as GetUILabels here
        /// and GetAllLabelsInMyAccountModule under Settings reach the helper with different first
        /// arguments.
        /// </summary>
        public const string GroupName = "SettingsPublic";

        public static string GetAllClientMessage
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllClientMessage"); }
        }

        public static string GetBranchOfficeDefault
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetBranchOfficeDefault"); }
        }

        public static string GetChatIconKey
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetChatIconKey"); }
        }

        /// <summary>
        /// ShowControlsForContentBySupplier is grouped under SettingsPublic, not under the
        /// ContentBySupplier classes further down, so it is sent with "SettingsPublic".
        /// </summary>
        public static string ShowControlsForContentBySupplier
        {
            get { return OperationHelper.GetOperationName(GroupName, "ShowControlsForContentBySupplier"); }
        }

        public static string GetUILabels
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetUILabels"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para administración de mensajes de pantalla
    /// </summary>
    public static class ScreenMessageManager
    {
        /// <summary>
        /// One operation, GetFullInformation, which is a different literal from the GetFullInfo
        /// used by CustomerActiveInformation and NotificationsByCustomer.
        /// </summary>
        public const string GroupName = "ScreenMessageManager";

        public static string GetFullInformation
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetFullInformation"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para evaluación de mensaje por clasificación
    /// </summary>
    public static class UimessageByClassification
    {
        /// <summary>
        /// UimessageByClassification, UimessageUser and UiuserAnswerByValidationMessage are three
        /// separate groups with one operation each. Their names are spelled with a lowercase m and
        /// u as shown, and the GroupName strings match those spellings exactly.
        /// </summary>
        public const string GroupName = "UimessageByClassification";

        public static string GetUIMessagesPendingByAnswer
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetUIMessagesPendingByAnswer"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para obtención de mensajes a evaluar por clasificación
    /// </summary>
    public static class UimessageUser
    {
        public const string GroupName = "UimessageUser";

        /// <summary>
        /// GetByKey appears only in this group. Other by-key lookups in the file, such as
        /// GetByKeyOfferGroup and GetByKeySortProduct, carry the entity name inside the literal.
        /// </summary>
        public static string GetByKey
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetByKey"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para manejo de respuestas de la evaluación de mensaje por clasificación
    /// </summary>
    public static class UiuserAnswerByValidationMessage
    {
        public const string GroupName = "UiuserAnswerByValidationMessage";

        /// <summary>
        /// "SaveChanges" is the operation literal for four groups: UiuserAnswerByValidationMessage,
        /// ContentBySupplierDownload, ContentBySupplierRating and AgreementCode. The group argument
        /// is what separates them.
        /// </summary>
        public static string SaveChanges
        {
            get { return OperationHelper.GetOperationName(GroupName, "SaveChanges"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para validación de seguridad del usuario
    /// </summary>
    public static class UserSecurityValidation
    {
        /// <summary>
        /// Two operations of one group. ValidationUserAnswer and UserValidationCifin are used here
        /// exactly as spelled, with their words in opposite orders.
        /// </summary>
        public const string GroupName = "UserSecurityValidation";

        public static string ValidationUserAnswer
        {
            get { return OperationHelper.GetOperationName(GroupName, "ValidationUserAnswer"); }
        }

        public static string UserValidationCifin
        {
            get { return OperationHelper.GetOperationName(GroupName, "UserValidationCifin"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para envío de código de verificación
    /// </summary>
    public static class SendVerificationCode
    {
        /// <summary>
        /// The class named SendVerificationCode is the group "SendVerificationCode" with operations
        /// "Send" and "SendToRegisteredData". The field VerificationCode.SendVerificationCode is a
        /// different pair: group "VerificationCode" with operation "SendVerificationCode".
        /// </summary>
        public const string GroupName = "SendVerificationCode";

        public static string Send
        {
            get { return OperationHelper.GetOperationName(GroupName, "Send"); }
        }

        public static string SendToRegisteredData
        {
            get { return OperationHelper.GetOperationName(GroupName, "SendToRegisteredData"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para SecurityCode
    /// </summary>
    public static class SecurityCode
    {
        /// <summary>
        /// SendVerificationCodePhone is a third verification-code send operation, sent with the
        /// group "SecurityCode" rather than either group above.
        /// </summary>
        public const string GroupName = "SecurityCode";

        public static string SendVerificationCodePhone
        {
            get { return OperationHelper.GetOperationName(GroupName, "SendVerificationCodePhone"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para Settings
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Eight property members, each calling the helper with "Settings" on every read. Address
        /// label, marking limit, street type, account label, functionality and support-number
        /// lookups all share this one group.
        /// </summary>
        public const string GroupName = "Settings";

        public static string CreateAddressComplementLabel
        {
            get { return OperationHelper.GetOperationName(GroupName, "CreateAddressComplementLabel"); }
        }

        public static string CreateAddressNeighborhoodComplementLabel
        {
            get { return OperationHelper.GetOperationName(GroupName, "CreateAddressNeighborhoodComplementLabel"); }
        }

        /// <summary>
        /// GetMarkingImageSize and GetMarkingTextLength are grouped under Settings. The marking
        /// data itself is under Marking, MarkingMessage, MarkingBottle, MarkingSpecs and
        /// MarkingSpecsType, each with its own group.
        /// </summary>
        public static string GetMarkingImageSize
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetMarkingImageSize"); }
        }

        public static string GetMarkingTextLength
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetMarkingTextLength"); }
        }

        public static string GetStreetTypes
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetStreetTypes"); }
        }

        public static string GetAllLabelsInMyAccountModule
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllLabelsInMyAccountModule"); }
        }
        
        public static string GetAllPlatformFunctionality
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllPlatformFunctionality"); }
        }

        public static string GetContactSupportMobileNumber
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetContactSupportMobileNumber"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para clientes
    /// </summary>
    public static class Customer
    {
        /// <summary>
        /// One operation, SendCodeForLogin. The group "Customer" is a different first argument from
        /// "CustomerManaged" below, even though both class names start with Customer.
        /// </summary>
        public const string GroupName = "Customer";

        public static string SendCodeForLogin
        {
            get { return OperationHelper.GetOperationName(GroupName, "SendCodeForLogin"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para acceso al negocio de usuario de cliente
    /// </summary>
    public static class CustomerManaged
    {
        /// <summary>
        /// The largest group: 13 members written as properties, followed by 31 written as static
        /// fields. All of them pass this same GroupName.
        /// </summary>
        public const string GroupName = "CustomerManaged";

        public static string CreateTokenizedCard
        {
            get { return OperationHelper.GetOperationName(GroupName, "CreateTokenizedCard"); }
        }

        public static string ManageCustomerAddress
        {
            get { return OperationHelper.GetOperationName(GroupName, "ManageCustomerAddress"); }
        }

        /// <summary>
        /// GetAddressesByCustomerId also exists in CustomerAddressManager. The two pass the same
        /// literal with the groups "CustomerManaged" and "CustomerAddressManager".
        /// </summary>
        public static string GetAddressesByCustomerId
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAddressesByCustomerId"); }
        }

        public static string UpdateCustomerInformation
        {
            get { return OperationHelper.GetOperationName(GroupName, "UpdateCustomerInformation"); }
        }

        public static string GetAllDeliveryCost
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllDeliveryCost"); }
        }

        public static string DeleteDeliveryCost
        {
            get { return OperationHelper.GetOperationName(GroupName, "DeleteDeliveryCost"); }
        }

        public static string SaveDeliveryCost
        {
            get { return OperationHelper.GetOperationName(GroupName, "SaveDeliveryCost"); }
        }

        /// <summary>
        /// PositiveBalance here is sent with "CustomerManaged". The similarly named
        /// GetPositiveBalanceByCustomer belongs to the separate PositiveBalanceByCustomer group.
        /// </summary>
        public static string PositiveBalance
        {
            get { return OperationHelper.GetOperationName(GroupName, "PositiveBalance"); }
        }

        public static string GetEmailListById
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetEmailListById"); }
        }

        public static string GetEmailListByEmail
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetEmailListByEmail"); }
        }

        public static string GetAllEmailLists
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllEmailLists"); }
        }

        public static string DeleteEmailList
        {
            get { return OperationHelper.GetOperationName(GroupName, "DeleteEmailList"); }
        }

        public static string SaveEmailList
        {
            get { return OperationHelper.GetOperationName(GroupName, "SaveEmailList"); }
        }

        /// <summary>
        /// From here on the members are static fields, not properties. Each initializer runs once,
        /// before the first read of a static field of CustomerManaged, and every later read returns
        /// that stored string without calling the helper. The initializers only read the const
        /// GroupName, so their textual order does not affect the results.
        /// </summary>
        public static string GetFavoriteLists = OperationHelper.GetOperationName(GroupName, "GetFavoriteLists");

        public static string GetFavoriteListById = OperationHelper.GetOperationName(GroupName, "GetFavoriteListById");

        public static string CreateFavoriteList = OperationHelper.GetOperationName(GroupName, "CreateFavoriteList");

        public static string DeleteFavoriteList = OperationHelper.GetOperationName(GroupName, "DeleteFavoriteList");

        public static string UpdateFavoriteList = OperationHelper.GetOperationName(GroupName, "UpdateFavoriteList");

        public static string DeleteProductFavoriteList = OperationHelper.GetOperationName(GroupName, "DeleteProductFavoriteList");

        public static string AddProductFavoriteList = OperationHelper.GetOperationName(GroupName, "AddProductFavoriteList");

        /// <summary>
        /// GetCustomer and SaveCustomer are whole-customer operations of this group. The
        /// finer-grained address, favorite-list, email-list and card operations around them are
        /// separate literals in the same group.
        /// </summary>
        public static string GetCustomer = OperationHelper.GetOperationName(GroupName, "GetCustomer");

        public static string SaveCustomer = OperationHelper.GetOperationName(GroupName, "SaveCustomer");

        /// <summary>
        /// SaveCustomerAddress and DeleteCustomerAddress are sent with "CustomerManaged".
        /// CustomerAddressManager has its own DeleteAddress literal under a different group.
        /// </summary>
        public static string SaveCustomerAddress = OperationHelper.GetOperationName(GroupName, "SaveCustomerAddress");

        public static string DeleteCustomerAddress = OperationHelper.GetOperationName(GroupName, "DeleteCustomerAddress");

        public static string GetOrders = OperationHelper.GetOperationName(GroupName, "GetOrders");

        public static string GetCreditCardCollection = OperationHelper.GetOperationName(GroupName, "GetCreditCardCollection");

        public static string DeleteCreditCard = OperationHelper.GetOperationName(GroupName, "DeleteCreditCard");

        public static string GetCustomerRouteByAddress = OperationHelper.GetOperationName(GroupName, "GetCustomerRouteByAddress");

        public static string GetCustomersByBusinessUnit = OperationHelper.GetOperationName(GroupName, "GetCustomersByBusinessUnit");

        public static string GetAddressesByReferenceCode = OperationHelper.GetOperationName(GroupName, "GetAddressesByReferenceCode");

        public static string GetSignUpSelectionItems = OperationHelper.GetOperationName(GroupName, "GetSignUpSelectionItems");

        public static string CustomerSignUpValidation = OperationHelper.GetOperationName(GroupName, "CustomerSignUpValidation");

        /// <summary>
        /// This field, CustomerManaged.CustomerSignUp, is a string built with the group
        /// "CustomerManaged". It is unrelated to the nested class OperationNames.CustomerSignUp,
        /// whose members pass "CustomerSignUp". Inside CustomerManaged the simple name
        /// CustomerSignUp refers to this field.
        /// </summary>
        public static string CustomerSignUp = OperationHelper.GetOperationName(GroupName, "CustomerSignUp");

        /// <summary>
        /// GetNeighborhoodsByCityId is also a field in GeographicLocation. The same literal is sent
        /// there with the group "GeographicLocation".
        /// </summary>
        public static string GetNeighborhoodsByCityId = OperationHelper.GetOperationName(GroupName, "GetNeighborhoodsByCityId");

        public static string GetUserForActivate = OperationHelper.GetOperationName(GroupName, "GetUserForActivate");

        public static string ValidateEmailDomain = OperationHelper.GetOperationName(GroupName, "ValidateEmailDomain");

        public static string ActivateUser = OperationHelper.GetOperationName(GroupName, "ActivateUser");

        public static string ValidateAccount = OperationHelper.GetOperationName(GroupName, "ValidateAccount");

        /// <summary>
        /// GetAllBusinessType, GetAllFiscalResponsability, GetAllTribute and GetAllCiiuCode are
        /// catalogue lookups stored as fields. Their literals are spelled exactly as the field
        /// names.
        /// </summary>
        public static string GetAllBusinessType = OperationHelper.GetOperationName(GroupName, "GetAllBusinessType");

        public static string GetAllFiscalResponsability = OperationHelper.GetOperationName(GroupName, "GetAllFiscalResponsability");

        public static string GetAllTribute = OperationHelper.GetOperationName(GroupName, "GetAllTribute");

        public static string GetAllCiiuCode = OperationHelper.GetOperationName(GroupName, "GetAllCiiuCode");

        public static string UpdateReceivePromotionalCommunications = OperationHelper.GetOperationName(GroupName, "UpdateReceivePromotionalCommunications");

        /// <summary>
        /// If the helper throws while any of these 31 initializers runs, the runtime wraps the
        /// exception in TypeInitializationException. Later reads of CustomerManaged's static fields
        /// then fail again, and the helper is not called again.
        /// </summary>
        public static string UpdateAcceptTerms = OperationHelper.GetOperationName(GroupName, "UpdateAcceptTerms");
    }

    /// <summary>
    /// Nombre de los servicios de administración de carro de compras.
    /// </summary>
    public static class ShoppingCart
    {
        /// <summary>
        /// Two property members and one field. The shopping-cart recalculation is not here but
        /// under Trade as RecalculateShoppingCart, sent with "Trade".
        /// </summary>
        public const string GroupName = "ShoppingCart";

        public static string Get
        {
            get { return OperationHelper.GetOperationName(GroupName, "Get"); }
        }

        public static string GetAll
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAll"); }
        }

        /// <summary>
        /// Unlike Get and GetAll above, this member is a field. Its helper call happens once at
        /// type initialization, while the two properties call the helper on every read.
        /// </summary>
        public static string GetEffectiveShoppingCart =
            OperationHelper.GetOperationName(GroupName, "GetEffectiveShoppingCart");
    }

    /// <summary>
    /// Nombre de los servicios del carro de la tienda
    /// </summary>
    public static class StoreCart
    {
        /// <summary>
        /// Eight property members, each calling the helper with "StoreCart" on every read.
        /// </summary>
        public const string GroupName = "StoreCart";

        /// <summary>
        /// RecalculateStoreCart is also a member of Trade. The two pass the same operation literal
        /// with the groups "StoreCart" and "Trade", so StoreCart.RecalculateStoreCart and
        /// Trade.RecalculateStoreCart are different arguments to the helper.
        /// </summary>
        public static string RecalculateStoreCart
        {
            get { return OperationHelper.GetOperationName(GroupName, "RecalculateStoreCart"); }
        }

        public static string ReplicateOrder
        {
            get { return OperationHelper.GetOperationName(GroupName, "ReplicateOrder"); }
        }

        public static string StoreCartValidations
        {
            get { return OperationHelper.GetOperationName(GroupName, "StoreCartValidations"); }
        }

        /// <summary>
        /// StoreCartValidations and StoreCartGroupValidations differ only by the word Group in the
        /// literal, as do ApplyCoupon and GroupApplyCoupon below. Each pair is two separate
        /// operations in this group.
        /// </summary>
        public static string StoreCartGroupValidations
        {
            get { return OperationHelper.GetOperationName(GroupName, "StoreCartGroupValidations"); }
        }

        public static string ApplyCoupon
        {
            get { return OperationHelper.GetOperationName(GroupName, "ApplyCoupon"); }
        }

        public static string GroupApplyCoupon
        {
            get { return OperationHelper.GetOperationName(GroupName, "GroupApplyCoupon"); }
        }

        public static string GetSaved
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetSaved"); }
        }

        /// <summary>
        /// GetDynamicKitInformation is sent with "StoreCart". The dynamic kit validation operation
        /// lives in the DynamicKitManager group instead.
        /// </summary>
        public static string GetDynamicKitInformation
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetDynamicKitInformation"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para Trade
    /// </summary>
    public static class Trade
    {
        /// <summary>
        /// Five property members followed by one field, GetOrderSchedulerList, all passing "Trade".
        /// </summary>
        public const string GroupName = "Trade";

        public static string GetOrderWithSubtotals
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetOrderWithSubtotals"); }
        }

        public static string RecalculateShoppingCart
        {
            get { return OperationHelper.GetOperationName(GroupName, "RecalculateShoppingCart"); }
        }

        public static string RecalculateStoreCart
        {
            get { return OperationHelper.GetOperationName(GroupName, "RecalculateStoreCart"); }
        }

        public static string StoreCreateOrder
        {
            get { return OperationHelper.GetOperationName(GroupName, "StoreCreateOrder"); }
        }

        /// <summary>
        /// StoreCreateOrder and CreateOrderGroup are two distinct literals. The second has no Store
        /// prefix, which matches its member name.
        /// </summary>
        public static string CreateOrderGroup
        {
            get { return OperationHelper.GetOperationName(GroupName, "CreateOrderGroup"); }
        }

        /// <summary>
        /// A field in a class otherwise made of properties. Its helper call runs once, when Trade's
        /// static fields are initialized, not on each read.
        /// </summary>
        public static string GetOrderSchedulerList =
            OperationHelper.GetOperationName(GroupName, "GetOrderSchedulerList");
    }

    /// <summary>
    /// Nombre de los servicios de cuenta de balance positivo por clientes.
    /// </summary>
    public static class PositiveBalanceByCustomer
    {
        /// <summary>
        /// One operation whose literal repeats the group name, GetPositiveBalanceByCustomer.
        /// </summary>
        public const string GroupName = "PositiveBalanceByCustomer";

        public static string GetPositiveBalanceByCustomer
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetPositiveBalanceByCustomer"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios del estado de cuenta de los clientes.
    /// </summary>
    public static class CustomerAccountStatement
    {
        /// <summary>
        /// CustomerAccountStatement and CustomerBusinessCertificate have the same shape: a Get and
        /// a Generate...Pdf operation. Only the group argument and the PDF literal differ between
        /// the two classes.
        /// </summary>
        public const string GroupName = "CustomerAccountStatement";

        public static string Get
        {
            get { return OperationHelper.GetOperationName(GroupName, "Get"); }
        }

        /// <summary>
        /// Operación para generar el PDF del estado de cuenta
        /// </summary>
        public static string GenerateAccountStatementPdf
        {
            get { return OperationHelper.GetOperationName(GroupName, "GenerateAccountStatementPdf"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios del certificado empresarial de los clientes.
    /// </summary>
    public static class CustomerBusinessCertificate
    {
        public const string GroupName = "CustomerBusinessCertificate";

        /// <summary>
        /// Get here reaches the helper as ("CustomerBusinessCertificate", "Get"), and
        /// CustomerAccountStatement.Get as ("CustomerAccountStatement", "Get"). The literal alone
        /// does not tell them apart.
        /// </summary>
        public static string Get
        {
            get { return OperationHelper.GetOperationName(GroupName, "Get"); }
        }

        /// <summary>
        /// Operación para generar el PDF del certificado empresarial
        /// </summary>
        public static string GenerateBusinessCertificatePdf
        {
            get { return OperationHelper.GetOperationName(GroupName, "GenerateBusinessCertificatePdf"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para EntitiesClient CustomerInvoicePaymentDetail.
    /// </summary>
    public static class CustomerInvoicePaymentDetail
    {
        /// <summary>
        /// One lookup operation, GetAllCustomerInvoiceByIdentification, in the detail group. The
        /// header group below is a different GroupName.
        /// </summary>
        public const string GroupName = "CustomerInvoicePaymentDetail";

        public static string GetAllCustomerInvoiceByIdentification
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllCustomerInvoiceByIdentification"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para EntitiesClient CustomerInvoicePaymentHeader.
    /// </summary>
    public static class CustomerInvoicePaymentHeader
    {
        /// <summary>
        /// Three operations of the header group: EnableBuyCustomerBlocked,
        /// GetPaymentStatusMessageByCustomerInvoicePaymentHeader and PayBill.
        /// </summary>
        public const string GroupName = "CustomerInvoicePaymentHeader";

        public static string EnableBuyCustomerBlocked
        {
            get { return OperationHelper.GetOperationName(GroupName, "EnableBuyCustomerBlocked"); }
        }

        public static string GetPaymentStatusMessageByCustomerInvoicePaymentHeader
        {
            get
            {
                // The call is split over two lines only for length. It makes the same two-argument
                // call as the one-line getters, with the literal on the second line.
                return OperationHelper.GetOperationName(GroupName,
                    "GetPaymentStatusMessageByCustomerInvoicePaymentHeader");
            }
        }

        public static string PayBill
        {
            get { return OperationHelper.GetOperationName(GroupName, "PayBill"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para administración del historial de pagos de un cliente
    /// </summary>
    public static class CustomerPaymentHistory
    {
        /// <summary>
        /// One GetAll operation. "GetAll" is also the literal for ShoppingCart, MarkingSpecs,
        /// MarkingSpecsType, AgreementCode, ElectronicDocuments, MenuBar and AcceptancePolicies,
        /// which are told apart only by group.
        /// </summary>
        public const string GroupName = "CustomerPaymentHistory";

        public static string GetAll
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAll"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para Cliente 360°
    /// </summary>
    public static class CustomerActiveInformation
    {
        /// <summary>
        /// GetFullInfo is also a member of NotificationsByCustomer. The same literal is sent with
        /// "CustomerActiveInformation" here and "NotificationsByCustomer" there.
        /// </summary>
        public const string GroupName = "CustomerActiveInformation";

        public static string GetAllSellerRelated
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllSellerRelated"); }
        }

        public static string GetFullInfo
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetFullInfo"); }
        }

        public static string UpdateContactMeans
        {
            get { return OperationHelper.GetOperationName(GroupName, "UpdateContactMeans"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para Dirección de Clientes
    /// </summary>
    public static class CustomerAddress
    {
        /// <summary>
        /// CustomerAddress and CustomerAddressManager are separate groups.
        /// GetCustomerContactInformation is sent with "CustomerAddress" only.
        /// </summary>
        public const string GroupName = "CustomerAddress";

        public static string GetCustomerContactInformation
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetCustomerContactInformation"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para NotificationsByCustomer
    /// </summary>
    public static class NotificationsByCustomer
    {
        /// <summary>
        /// Three operations. NumberOfUnreadNotifications is the only literal in this group that
        /// does not start with Get.
        /// </summary>
        public const string GroupName = "NotificationsByCustomer";

        public static string GetAllNotifications
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllNotifications"); }
        }

        public static string GetFullInfo
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetFullInfo"); }
        }

        public static string NumberOfUnreadNotifications
        {
            get { return OperationHelper.GetOperationName(GroupName, "NumberOfUnreadNotifications"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para CustomerAddressManager
    /// </summary>
    public static class CustomerAddressManager
    {
        /// <summary>
        /// Four operations. GetAllActives here shares its literal with MarkingMessage, and
        /// GetAddressesByCustomerId shares its literal with CustomerManaged; the group argument
        /// separates each pair.
        /// </summary>
        public const string GroupName = "CustomerAddressManager";

        public static string GetAllActives
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllActives"); }
        }

        public static string DeleteAddress
        {
            get { return OperationHelper.GetOperationName(GroupName, "DeleteAddress"); }
        }

        public static string GetAddressesByCustomerId
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAddressesByCustomerId"); }
        }

        public static string GetAllUnlocked
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllUnlocked"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para mensajes de marcación
    /// </summary>
    public static class MarkingMessage
    {
        /// <summary>
        /// One operation, GetAllActives, sent with "MarkingMessage".
        /// </summary>
        public const string GroupName = "MarkingMessage";

        public static string GetAllActives
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllActives"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios de botella
    /// </summary>
    public static class MarkingBottle
    {
        /// <summary>
        /// One operation, GetConfiguration. No other group in this file uses that literal.
        /// </summary>
        public const string GroupName = "MarkingBottle";

        public static string GetConfiguration
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetConfiguration"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para especificaciones de marcación
    /// </summary>
    public static class MarkingSpecs
    {
        /// <summary>
        /// MarkingSpecs and MarkingSpecsType both expose GetAll. Their group names differ only by
        /// the Type suffix, so the class chosen at the call site decides which group the helper
        /// receives.
        /// </summary>
        public const string GroupName = "MarkingSpecs";

        public static string GetAll
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAll"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para tipos de especificaciones de marcación
    /// </summary>
    public static class MarkingSpecsType
    {
        public const string GroupName = "MarkingSpecsType";

        public static string GetAll
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAll"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para Content By Supplier
    /// </summary>
    public static class ContentBySupplier
    {
        /// <summary>
        /// Two read operations of the ContentBySupplier group. The category, download and rating
        /// operations for the same content sit in the three ContentBySupplier... groups below.
        /// </summary>
        public const string GroupName = "ContentBySupplier";

        public static string GetAllActivesInMyAccount
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllActivesInMyAccount"); }
        }

        public static string GetAllByContentCategoryId
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllByContentCategoryId"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para Content By Supplier Category
    /// </summary>
    public static class ContentBySupplierCategory
    {
        /// <summary>
        /// One operation that looks up subcategories by a father id, sent with
        /// "ContentBySupplierCategory".
        /// </summary>
        public const string GroupName = "ContentBySupplierCategory";

        public static string GetSubCategoriesClassificationByFatherId
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetSubCategoriesClassificationByFatherId"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para Content By Supplier Download
    /// </summary>
    public static class ContentBySupplierDownload
    {
        /// <summary>
        /// ContentBySupplierDownload and ContentBySupplierRating each expose only SaveChanges. The
        /// same literal in both classes reaches the helper with the two different group names.
        /// </summary>
        public const string GroupName = "ContentBySupplierDownload";

        public static string SaveChanges
        {
            get { return OperationHelper.GetOperationName(GroupName, "SaveChanges"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para Content By Supplier Rating
    /// </summary>
    public static class ContentBySupplierRating
    {
        public const string GroupName = "ContentBySupplierRating";

        public static string SaveChanges
        {
            get { return OperationHelper.GetOperationName(GroupName, "SaveChanges"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para Acuerdo
    /// </summary>
    public static class AgreementCode
    {
        /// <summary>
        /// Three properties followed by a field. ValidateAgreementCode builds its arguments with
        /// nameof rather than literals.
        /// </summary>
        public const string GroupName = "AgreementCode";

        public static string Get
        {
            get { return OperationHelper.GetOperationName(GroupName, "Get"); }
        }

        public static string GetAll
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAll"); }
        }

        public static string SaveChanges
        {
            get { return OperationHelper.GetOperationName(GroupName, "SaveChanges"); }
        }

        /// <summary>
        /// nameof(AgreementCode) yields "AgreementCode", the same text as GroupName, and
        /// nameof(ValidateAgreementCode) yields "ValidateAgreementCode". Renaming the class or the
        /// field therefore changes the strings sent to the helper along with it, unlike the
        /// hand-written literals elsewhere. The field is set once at type initialization.
        /// </summary>
        public static string ValidateAgreementCode = OperationHelper.GetOperationName(nameof(AgreementCode), nameof(ValidateAgreementCode));
    }

    /// <summary>
    /// Nombre de los servicios para obtener la información de las demás plataformas
    /// </summary>
    public static class AllianceIntegration
    {
        /// <summary>
        /// One operation, GetInformation, sent with "AllianceIntegration".
        /// </summary>
        public const string GroupName = "AllianceIntegration";

        public static string GetInformation
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetInformation"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para AlliancePetitionManager
    /// </summary>
    public static class AlliancePetitionManager
    {
        /// <summary>
        /// One operation; its literal is spelled exactly as the property name.
        /// </summary>
        public const string GroupName = "AlliancePetitionManager";

        public static string GetOffCorssUrl
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetOffCorssUrl"); }
        }
    }


    /// <summary>
    /// Nombre de los servicios para AppVersionManager
    /// </summary>
    public static class AppVersionManager
    {
        /// <summary>
        /// One operation, ValidateUserUpdate, sent with "AppVersionManager".
        /// </summary>
        public const string GroupName = "AppVersionManager";

        public static string ValidateUserUpdate
        {
            get { return OperationHelper.GetOperationName(GroupName, "ValidateUserUpdate"); }
        }
    }


    /// <summary>
    /// Nombre de los servicios para AssociationManager
    /// </summary>
    public static class AssociationManager
    {
        /// <summary>
        /// One operation, GetAllByBusinessType, sent with "AssociationManager".
        /// </summary>
        public const string GroupName = "AssociationManager";

        public static string GetAllByBusinessType
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllByBusinessType"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para DeepLink
    /// </summary>
    public static class DeepLink
    {
        /// <summary>
        /// One operation, ProcessUrl, sent with "DeepLink".
        /// </summary>
        public const string GroupName = "DeepLink";

        public static string ProcessUrl
        {
            get { return OperationHelper.GetOperationName(GroupName, "ProcessUrl"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para ElectronicDocuments
    /// </summary>
    public static class ElectronicDocuments
    {
        /// <summary>
        /// Get and GetAll are both properties, so each read calls the helper with
        /// "ElectronicDocuments" and the respective literal.
        /// </summary>
        public const string GroupName = "ElectronicDocuments";

        public static string Get
        {
            get { return OperationHelper.GetOperationName(GroupName, "Get"); }
        }

        public static string GetAll
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAll"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para la ubicación geográfica
    /// </summary>
    public static class GeographicLocation
    {
        /// <summary>
        /// Four static fields followed by two properties. The fields are computed once, while the
        /// two GetAll... properties call the helper on every read.
        /// </summary>
        public const string GroupName = "GeographicLocation";

        public static string GetAllStates = OperationHelper.GetOperationName(GroupName, "GetAllStates");

        public static string GetCitiesByStateId = OperationHelper.GetOperationName(GroupName, "GetCitiesByStateId");

        public static string GetSelectionItems = OperationHelper.GetOperationName(GroupName, "GetSelectionItems");

        /// <summary>
        /// GetNeighborhoodsByCityId here and GetAllNeighborhoodsByCityId below are two different
        /// literals in the same group. The first is also used, with group "CustomerManaged", by
        /// CustomerManaged.
        /// </summary>
        public static string GetNeighborhoodsByCityId = OperationHelper.GetOperationName(GroupName, "GetNeighborhoodsByCityId");

        public static string GetAllCitiesWithBranchOffice
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllCitiesWithBranchOffice"); }
        }

        public static string GetAllNeighborhoodsByCityId
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllNeighborhoodsByCityId"); }
        }

    }

    /// <summary>
    /// Nombre de los servicios para inventario
    /// </summary>
    public static class Inventory
    {
        /// <summary>
        /// A field and an expression-bodied property. The two forms differ only in writing = or
        /// =&gt; before the call, yet the field calls the helper once and the property calls it on
        /// every read.
        /// </summary>
        public const string GroupName = "Inventory";

        public static string GetProductById = OperationHelper.GetOperationName(GroupName, "GetProductById");

        /// <summary>
        /// The =&gt; makes this a get-only property. Changing it to = would turn it into a field
        /// initialized once, and the reverse change would make GetProductById call the helper on
        /// every read.
        /// </summary>
        public static string GetProductInformationForStoreCart =>
            OperationHelper.GetOperationName(GroupName, "GetProductInformationForStoreCart");
    }

    /// <summary>
    /// Nombre de los servicios para LoginWith2FA
    /// </summary>
    public static class LoginWith2FA
    {
        /// <summary>
        /// Process2FA is an expression-bodied property, so every read calls the helper with
        /// "LoginWith2FA" and "Process2FA".
        /// </summary>
        public const string GroupName = "LoginWith2FA";

        public static string Process2FA =>
            OperationHelper.GetOperationName(GroupName, "Process2FA");
    }

    /// <summary>
    /// Nombre de los servicios para marcaciones
    /// </summary>
    public static class Marking
    {
        /// <summary>
        /// GetByMarkingTypeId is a field, set once. It is the only operation in the "Marking"
        /// group.
        /// </summary>
        public const string GroupName = "Marking";

        public static string GetByMarkingTypeId =
            OperationHelper.GetOperationName(GroupName, "GetByMarkingTypeId");
    }

    /// <summary>
    /// Nombre de los servicios para MenuBar
    /// </summary>
    public static class MenuBar
    {
        /// <summary>
        /// One GetAll operation, called on every read with "MenuBar".
        /// </summary>
        public const string GroupName = "MenuBar";

        public static string GetAll
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAll"); }
        }
    }

    /// <summary>
    /// Nombre del servicio para MoviiRed
    /// </summary>
    public static class MoviiRed
    {
        /// <summary>
        /// One operation, GenerateTokenWithUrl, sent with this class's GroupName.
        /// </summary>
        public const string GroupName = "MoviiRed";

        public static string GenerateTokenWithUrl
        {
            get { return OperationHelper.GetOperationName(GroupName, "GenerateTokenWithUrl"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para métodos de pago disponibles
    /// </summary>
    public static class AvailablePaymentMethod
    {
        /// <summary>
        /// One operation, GetAllAvailablePaymentMethods, which repeats the group name inside the
        /// literal.
        /// </summary>
        public const string GroupName = "AvailablePaymentMethod";

        public static string GetAllAvailablePaymentMethods
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAllAvailablePaymentMethods"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para políticas de aceptación
    /// </summary>
    public static class AcceptancePolicies
    {
        /// <summary>
        /// One GetAll operation in the "AcceptancePolicies" group.
        /// </summary>
        public const string GroupName = "AcceptancePolicies";

        public static string GetAll
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetAll"); }
        }
    }
    
    /// <summary>
    /// Four fields holding the get-all, get-by-key, save and delete operations for "OfferGroup".
    /// Each literal carries the OfferGroup suffix, so the literals alone differ from those of other
    /// groups.
    /// </summary>
    public static class OfferGroup
    {
        public const string GroupName = "OfferGroup";

        public static string GetAllOfferGroup = OperationHelper.GetOperationName(GroupName, "GetAllOfferGroup");

        public static string GetByKeyOfferGroup = OperationHelper.GetOperationName(GroupName, "GetByKeyOfferGroup");

        public static string SaveOfferGroup = OperationHelper.GetOperationName(GroupName, "SaveOfferGroup");

        public static string DeleteOfferGroup = OperationHelper.GetOperationName(GroupName, "DeleteOfferGroup");
    }

    /// <summary>
    /// Two fields for the products inside an offer group, sent with "OfferGroupProduct" rather than
    /// "OfferGroup".
    /// </summary>
    public static class OfferGroupProduct
    {
        public const string GroupName = "OfferGroupProduct";

        public static string DeleteOfferGroupProduct = OperationHelper.GetOperationName(GroupName, "DeleteOfferGroupProduct");

        public static string GetAllOfferGroupProductByOfferGroup = OperationHelper.GetOperationName(GroupName, "GetAllOfferGroupProductByOfferGroup");
    }

    /// <summary>
    /// Nombre de los servicios para CustomerSignUp
    /// </summary>
    public static class CustomerSignUp
    {
        /// <summary>
        /// The nested class CustomerSignUp, group "CustomerSignUp", has two properties. It is
        /// unrelated to the string field CustomerManaged.CustomerSignUp, which is sent with
        /// "CustomerManaged".
        /// </summary>
        public const string GroupName = "CustomerSignUp";

        public static string GetInformationForActivateUser
        {
            get { return OperationHelper.GetOperationName(GroupName, "GetInformationForActivateUser"); }
        }

        public static string SignUpB2C
        {
            get { return OperationHelper.GetOperationName(GroupName, "SignUpB2C"); }
        }
    }


    /// <summary>
    /// Nombre de los servicios para CustomerSignUpAddress
    /// </summary>
    public static class CustomerSignUpAddress
    {
        /// <summary>
        /// One operation, SignUpAddressB2C, in a group separate from CustomerSignUp above.
        /// </summary>
        public const string GroupName = "CustomerSignUpAddress";

        public static string SignUpAddressB2C
        {
            get { return OperationHelper.GetOperationName(GroupName, "SignUpAddressB2C"); }
        }
    }

    /// <summary>
    /// Nombre de los servicios para extended security
    /// </summary>
    public static class ExtendedSecurity
    {
        /// <summary>
        /// Four fields, each computed once. SignUp here is sent with "ExtendedSecurity" and is not
        /// the same call as CustomerManaged.CustomerSignUp or CustomerSignUp.SignUpB2C.
        /// </summary>
        public const string GroupName = "ExtendedSecurity";

        public static string GetUser = OperationHelper.GetOperationName(GroupName, "GetUser");

        public static string GenerateNewPassword = OperationHelper.GetOperationName(GroupName, "GenerateNewPassword");

        public static string SignUp = OperationHelper.GetOperationName(GroupName, "SignUp");

        public static string GetIdentificationTypes = OperationHelper.GetOperationName(GroupName, "GetIdentificationTypes");
    }

    /// <summary>
    /// Five fields of the "Notification" group. GetKnowledgeLibrary is sent with "Notification",
    /// while the KnowledgeLibrary class at the end of the file passes "KnowledgeLibrary".
    /// </summary>
    public static class Notification
    {
        public const string GroupName = "Notification";

        public static string SendEmail = OperationHelper.GetOperationName(GroupName, "SendEmail");

        public static string GetImageNotification = OperationHelper.GetOperationName(GroupName, "GetImageNotification");

        public static string SendPassword = OperationHelper.GetOperationName(GroupName, "SendPassword");

        public static string SendUser = OperationHelper.GetOperationName(GroupName, "SendUser");

        public static string GetKnowledgeLibrary = OperationHelper.GetOperationName(GroupName, "GetKnowledgeLibrary");
    }

    /// <summary>
    /// The same six-field shape recurs in TaxGroup, UnitMeasure, ProductBrand,
    /// CustomerClassification, ProductContentUnitMeasure, ProductCategory and TaxCategory: a
    /// search, then Save, Add, Update, Delete and HardDelete, each literal ending with the entity
    /// name.
    /// </summary>
    public static class ProductGroup
    {
        public const string GroupName = "ProductGroup";

        public static string GetProductGroupsByFilter = OperationHelper.GetOperationName(GroupName, "GetProductGroupsByFilter");

        public static string SaveProductGroup = OperationHelper.GetOperationName(GroupName, "SaveProductGroup");

        public static string AddProductGroup = OperationHelper.GetOperationName(GroupName, "AddProductGroup");

        public static string UpdateProductGroup = OperationHelper.GetOperationName(GroupName, "UpdateProductGroup");

        public static string DeleteProductGroup = OperationHelper.GetOperationName(GroupName, "DeleteProductGroup");

        /// <summary>
        /// Delete... and HardDelete... are two separate operation strings in each of these groups.
        /// A caller picks one by the field it reads.
        /// </summary>
        public static string HardDeleteProductGroup = OperationHelper.GetOperationName(GroupName, "HardDeleteProductGroup");
    }

    /// <summary>
    /// Same shape as ProductGroup, but the search literal is GetTaxGroupsByName rather than a
    /// ByFilter form.
    /// </summary>
    public static class TaxGroup
    {
        public const string GroupName = "TaxGroup";

        public static string GetTaxGroupsByName = OperationHelper.GetOperationName(GroupName, "GetTaxGroupsByName");

        public static string SaveTaxGroup = OperationHelper.GetOperationName(GroupName, "SaveTaxGroup");

        public static string AddTaxGroup = OperationHelper.GetOperationName(GroupName, "AddTaxGroup");

        public static string UpdateTaxGroup = OperationHelper.GetOperationName(GroupName, "UpdateTaxGroup");

        public static string DeleteTaxGroup = OperationHelper.GetOperationName(GroupName, "DeleteTaxGroup");

        public static string HardDeleteTaxGroup = OperationHelper.GetOperationName(GroupName, "HardDeleteTaxGroup");
    }

    /// <summary>
    /// Search by name, then the five write operations, all sent with "UnitMeasure".
    /// Management.GetUnitMeasures is a different literal in a different group.
    /// </summary>
    public static class UnitMeasure
    {
        public const string GroupName = "UnitMeasure";

        public static string GetUnitMeasuresByName = OperationHelper.GetOperationName(GroupName, "GetUnitMeasuresByName");

        public static string SaveUnitMeasure = OperationHelper.GetOperationName(GroupName, "SaveUnitMeasure");

        public static string AddUnitMeasure = OperationHelper.GetOperationName(GroupName, "AddUnitMeasure");

        public static string UpdateUnitMeasure = OperationHelper.GetOperationName(GroupName, "UpdateUnitMeasure");

        public static string DeleteUnitMeasure = OperationHelper.GetOperationName(GroupName, "DeleteUnitMeasure");

        public static string HardDeleteUnitMeasure = OperationHelper.GetOperationName(GroupName, "HardDeleteUnitMeasure");
    }

    /// <summary>
    /// Seven fields: the usual six, plus GetProductBrandsByCategories as a second search literal.
    /// </summary>
    public static class ProductBrand
    {
        public const string GroupName = "ProductBrand";

        public static string GetProductBrandsByFilter = OperationHelper.GetOperationName(GroupName, "GetProductBrandsByFilter");

        public static string GetProductBrandsByCategories = OperationHelper.GetOperationName(GroupName, "GetProductBrandsByCategories");

        public static string SaveProductBrand = OperationHelper.GetOperationName(GroupName, "SaveProductBrand");

        public static string AddProductBrand = OperationHelper.GetOperationName(GroupName, "AddProductBrand");

        public static string UpdateProductBrand = OperationHelper.GetOperationName(GroupName, "UpdateProductBrand");

        public static string DeleteProductBrand = OperationHelper.GetOperationName(GroupName, "DeleteProductBrand");

        public static string HardDeleteProductBrand = OperationHelper.GetOperationName(GroupName, "HardDeleteProductBrand");
    }

    /// <summary>
    /// The search literal here is GetCustomerClassificationsByNameOrDescription. The other five
    /// follow the Save, Add, Update, Delete, HardDelete pattern.
    /// </summary>
    public static class CustomerClassification
    {
        public const string GroupName = "CustomerClassification";

        public static string GetCustomerClassificationsByNameOrDescription = OperationHelper.GetOperationName(GroupName, "GetCustomerClassificationsByNameOrDescription");

        public static string SaveCustomerClassification = OperationHelper.GetOperationName(GroupName, "SaveCustomerClassification");

        public static string AddCustomerClassification = OperationHelper.GetOperationName(GroupName, "AddCustomerClassification");

        public static string UpdateCustomerClassification = OperationHelper.GetOperationName(GroupName, "UpdateCustomerClassification");

        public static string DeleteCustomerClassification = OperationHelper.GetOperationName(GroupName, "DeleteCustomerClassification");

        public static string HardDeleteCustomerClassification = OperationHelper.GetOperationName(GroupName, "HardDeleteCustomerClassification");
    }

    /// <summary>
    /// Six fields sent with "ProductContentUnitMeasure". This group is separate from UnitMeasure
    /// even though both literals end in UnitMeasure.
    /// </summary>
    public static class ProductContentUnitMeasure
    {
        public const string GroupName = "ProductContentUnitMeasure";

        public static string GetProductContentUnitMeasuresByFilter = OperationHelper.GetOperationName(GroupName, "GetProductContentUnitMeasuresByFilter");

        public static string SaveProductContentUnitMeasure = OperationHelper.GetOperationName(GroupName, "SaveProductContentUnitMeasure");

        public static string AddProductContentUnitMeasure = OperationHelper.GetOperationName(GroupName, "AddProductContentUnitMeasure");

        public static string UpdateProductContentUnitMeasure = OperationHelper.GetOperationName(GroupName, "UpdateProductContentUnitMeasure");

        public static string DeleteProductContentUnitMeasure = OperationHelper.GetOperationName(GroupName, "DeleteProductContentUnitMeasure");

        public static string HardDeleteProductContentUnitMeasure = OperationHelper.GetOperationName(GroupName, "HardDeleteProductContentUnitMeasure");

    }

    /// <summary>
    /// Six fields sent with "ProductCategory". Its search literal is a ByFilter form, like
    /// ProductGroup and ProductBrand.
    /// </summary>
    public static class ProductCategory
    {
        public const string GroupName = "ProductCategory";

        public static string GetProductCategoriesByFilter = OperationHelper.GetOperationName(GroupName, "GetProductCategoriesByFilter");

        public static string SaveProductCategory = OperationHelper.GetOperationName(GroupName, "SaveProductCategory");

        public static string AddProductCategory = OperationHelper.GetOperationName(GroupName, "AddProductCategory");

        public static string UpdateProductCategory = OperationHelper.GetOperationName(GroupName, "UpdateProductCategory");

        public static string DeleteProductCategory = OperationHelper.GetOperationName(GroupName, "DeleteProductCategory");

        public static string HardDeleteProductCategory = OperationHelper.GetOperationName(GroupName, "HardDeleteProductCategory");
    }

    /// <summary>
    /// Six fields sent with "TaxCategory". The search literal uses the singular form,
    /// GetTaxCategoryByName.
    /// </summary>
    public static class TaxCategory
    {
        public const string GroupName = "TaxCategory";

        public static string GetTaxCategoryByName = OperationHelper.GetOperationName(GroupName, "GetTaxCategoryByName");

        public static string SaveTaxCategory = OperationHelper.GetOperationName(GroupName, "SaveTaxCategory");

        public static string AddTaxCategory = OperationHelper.GetOperationName(GroupName, "AddTaxCategory");

        public static string UpdateTaxCategory = OperationHelper.GetOperationName(GroupName, "UpdateTaxCategory");

        public static string DeleteTaxCategory = OperationHelper.GetOperationName(GroupName, "DeleteTaxCategory");

        public static string HardDeleteTaxCategory = OperationHelper.GetOperationName(GroupName, "HardDeleteTaxCategory");
    }

    /// <summary>
    /// One field, GetUnitMeasures, sent with "Management".
    /// </summary>
    public static class Management
    {
        public const string GroupName = "Management";

        public static string GetUnitMeasures = OperationHelper.GetOperationName(GroupName, "GetUnitMeasures");
    }

    /// <summary>
    /// Nine fields of the "Admin" group, each computed once. Their literals are spelled exactly as
    /// the field names, so any change to a name here must be made in the string as well.
    /// </summary>
    public static class Admin
    {
        public const string GroupName = "Admin";

        public static string GetBusinessUnits = OperationHelper.GetOperationName(GroupName, "GetBusinessUnits");

        public static string GetClassificationsByFather = OperationHelper.GetOperationName(GroupName, "GetClassificationsByFather");

        public static string GetBranchOffices = OperationHelper.GetOperationName(GroupName, "GetBranchOffices");

        public static string GetByBusinessUnitColletion = OperationHelper.GetOperationName(GroupName, "GetByBusinessUnitColletion");

        public static string GetBranchOfficesAll = OperationHelper.GetOperationName(GroupName, "GetBranchOfficesAll");

        public static string UpdateBranchOfficeOnlyAlternativeName = OperationHelper.GetOperationName(GroupName, "UpdateBranchOfficeOnlyAlternativeName");

        /// <summary>
        /// GetBussinesUnitSitesByCodeToBanners and GetAllProductsToBanners both end in ToBanners.
        /// They are separate literals in the same group.
        /// </summary>
        public static string GetBussinesUnitSitesByCodeToBanners = OperationHelper.GetOperationName(GroupName, "GetBussinesUnitSitesByCodeToBanners");

        public static string GetAllProductsToBanners = OperationHelper.GetOperationName(GroupName, "GetAllProductsToBanners");

        public static string GetBranchOfficesSorted = OperationHelper.GetOperationName(GroupName, "GetBranchOfficesSorted");
    }

    /// <summary>
    /// Five fields: four for customer domains, including both Delete and HardDelete forms, and
    /// GetCustomerGroupList.
    /// </summary>
    public static class BusinessUnitCustomer
    {
        public const string GroupName = "BusinessUnitCustomer";

        public static string GetCustomerDomainList = OperationHelper.GetOperationName(GroupName, "GetCustomerDomainList");

        public static string SaveCustomerDomain = OperationHelper.GetOperationName(GroupName, "SaveCustomerDomain");

        public static string DeleteCustomerDomain = OperationHelper.GetOperationName(GroupName, "DeleteCustomerDomain");

        public static string HardDeleteCustomerDomain = OperationHelper.GetOperationName(GroupName, "HardDeleteCustomerDomain");

        public static string GetCustomerGroupList = OperationHelper.GetOperationName(GroupName, "GetCustomerGroupList");
    }

    /// <summary>
    /// Send and validate operations sent with "VerificationCode". This group is distinct from the
    /// SendVerificationCode and SecurityCode classes above.
    /// </summary>
    public static class VerificationCode
    {
        public const string GroupName = "VerificationCode";

        public static string SendVerificationCode = OperationHelper.GetOperationName(GroupName, "SendVerificationCode");

        public static string ValidateVerificationCode = OperationHelper.GetOperationName(GroupName, "ValidateVerificationCode");
    }

    /// <summary>
    /// Four fields sent with "SortProduct". GetSortProductTemplate here and LoadSortProductTemplate
    /// in ManufacturerConfiguration are different literals in different groups.
    /// </summary>
    public static class SortProduct
    {
        public const string GroupName = "SortProduct";

        public static string DeleteSortProduct = OperationHelper.GetOperationName(GroupName, "DeleteSortProduct");

        public static string GetAllSortProduct = OperationHelper.GetOperationName(GroupName, "GetAllSortProduct");

        public static string GetByKeySortProduct = OperationHelper.GetOperationName(GroupName, "GetByKeySortProduct");

        public static string GetSortProductTemplate = OperationHelper.GetOperationName(GroupName, "GetSortProductTemplate");
    }

    /// <summary>
    /// Five fields of the "ManufacturerConfiguration" group, covering save, list, Excel generation,
    /// template loading and delete.
    /// </summary>
    public static class ManufacturerConfiguration
    {
        public const string GroupName = "ManufacturerConfiguration";

        public static string SaveManufacturerConfiguration = OperationHelper.GetOperationName(GroupName, "SaveManufacturerConfiguration");

        public static string GetAllManufacturerConfiguration = OperationHelper.GetOperationName(GroupName, "GetAllManufacturerConfiguration");

        public static string GenerateExcelFile = OperationHelper.GetOperationName(GroupName, "GenerateExcelFile");

        public static string LoadSortProductTemplate = OperationHelper.GetOperationName(GroupName, "LoadSortProductTemplate");

        public static string DeleteManufacturerConfiguration = OperationHelper.GetOperationName(GroupName, "DeleteManufacturerConfiguration");
    }

    /// <summary>
    /// Six fields with short literals (GetCollection, Save, Delete, Get) that other groups also
    /// use. The group "PushNotification" is what sets these calls apart.
    /// </summary>
    public static class PushNotification
    {
        public const string GroupName = "PushNotification";

        public static string GetSubscriptionsByGroup = OperationHelper.GetOperationName(GroupName, "GetSubscriptionsByGroup");

        public static string SendPushNotification = OperationHelper.GetOperationName(GroupName, "SendPushNotification");

        public static string GetCollection = OperationHelper.GetOperationName(GroupName, "GetCollection");

        public static string Save = OperationHelper.GetOperationName(GroupName, "Save");

        public static string Delete = OperationHelper.GetOperationName(GroupName, "Delete");

        public static string Get = OperationHelper.GetOperationName(GroupName, "Get");
    }

    /// <summary>
    /// The same four short literals as PushNotification plus SaveRange, all sent with
    /// "PushNotificationSchedule".
    /// </summary>
    public static class PushNotificationSchedule
    {
        public const string GroupName = "PushNotificationSchedule";

        public static string GetCollection = OperationHelper.GetOperationName(GroupName, "GetCollection");

        public static string Save = OperationHelper.GetOperationName(GroupName, "Save");

        public static string Delete = OperationHelper.GetOperationName(GroupName, "Delete");

        public static string Get = OperationHelper.GetOperationName(GroupName, "Get");

        public static string SaveRange = OperationHelper.GetOperationName(GroupName, "SaveRange");
    }

    /// <summary>
    /// Five fields of the "KnowledgeLibrary" group. DeleteById and UpdateIsDelete are two separate
    /// literals; nothing here says how their effects differ.
    /// </summary>
    public static class KnowledgeLibrary
    {
        public const string GroupName = "KnowledgeLibrary";

        public static string GetById = OperationHelper.GetOperationName(GroupName, "GetById");

        public static string DeleteById = OperationHelper.GetOperationName(GroupName, "DeleteById");

        public static string Save = OperationHelper.GetOperationName(GroupName, "Save");

        public static string GetCollection = OperationHelper.GetOperationName(GroupName, "GetCollection");

        public static string UpdateIsDelete = OperationHelper.GetOperationName(GroupName, "UpdateIsDelete");
    }
}
