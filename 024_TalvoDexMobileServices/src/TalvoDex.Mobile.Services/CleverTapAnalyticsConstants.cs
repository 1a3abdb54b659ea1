/*
 * Holds the fixed analytics event names and parameter keys as string constants, in two nested
 * static classes. Event holds event names, and Parameter holds the keys for the data attached to
 * an event or profile. Nothing here runs: callers pass these values wherever a name or key string
 * is expected. Every member is const, so the compiler copies each value into the code that uses
 * it, and a changed value only reaches callers that are rebuilt. A member name and its value often
 * differ, and only the value is carried by the string.
 */
using System;
using System.Collections.Generic;

namespace TalvoDex.Mobile.Services
{
    public static class CleverTapAnalyticsConstants
    {

        /// <summary>
        /// Event names, each written as a phrase with spaces and capitals. The member name often
        /// differs from its value: for example, ViewItem carries "Product Viewed" and Category
        /// carries "Category Viewed".
        /// </summary>
        public static class Event
        {
            public const string ViewItem = "Product Viewed";
            public const string ProductImage = "Product Image";
            public const string AddToCart = "Add To Cart";
            public const string RemovedProduct = "Remove From Cart";
            public const string Category = "Category Viewed";
            public const string Department = "Department";
            public const string Search = "Searched";
            public const string ShoppingCart = "Shopping Cart";
            /// <summary>
            /// Checkout and BeginCheckout carry different strings, "Checkout" and "Begin Checkout",
            /// so they are two distinct event names.
            /// </summary>
            public const string Checkout = "Checkout";
            public const string Scroll = "Scroll";
            public const string AddToWishlist = "Add To Wishlist";
            public const string ZoomImage = "Zoom Image";
            public const string ClosePopup = "Close Popup";
            public const string FilterActivate = "Filter Activate";
            public const string FilterOption = "Filter Option";
            public const string FilterClear = "Filter Clear";
            /// <summary>
            /// CreateFavoriteList carries "Create Favorite", without the word List.
            /// </summary>
            public const string CreateFavoriteList = "Create Favorite";
            public const string LogIn = "Login";
            public const string SignUp = "Sign Up";
            public const string RecoverPassword = "Recover Password";
            public const string RecoverUser = "Recover User";
            public const string ActivateAccount = "Activate Account";
            public const string BeginCheckout = "Begin Checkout";
            public const string AddPaymentInfo = "Add Payment Info";
            public const string AddShippingInfo = "Add Shipping Info";
            public const string Charged = "Charged";
            public const string ChangePassword = "Change Password";
            public const string PasswordSuccess = "Password Success";
            public const string ChatHelp = "Chat Help";
            public const string ClickOnPopup = "Click On Popup";
            public const string ScreenView = "Screen View";

            /// <summary>
            /// The value reads "Click on Main Page" with a lower-case "on", while ClickOnPopup
            /// reads "Click On Popup". String comparison is case-sensitive, so the exact casing is
            /// part of the name.
            /// </summary>
            public const string MainTabbedClick = "Click on Main Page";
            public const string AddPromoCode = "Add Promo Code";
            public const string ViewShoppingCart = "View Shopping Cart";

            /// <summary>
            /// Three separate names for the failed, attempted and successful steps of account
            /// verification.
            /// </summary>
            public const string FailedVerificationAccount = "Failed Verification Account";
            public const string IntentVerificationAccount = "Intent Verification Account";
            public const string SuccessVerificationAccount = "Success Verification Account";

            public const string OrderCompleted = "Order Completed";

            public const string BannerClick = "Banner Click";

            public const string RelatedProduct = "Related Product";

            /// <summary>
            /// Three distinct Knowledge Library event names, for download, view and rate.
            /// </summary>
            public const string DownloadKnowledgeLibrary = "Download Knowledge Library";
            public const string ViewKnowledgeLibrary = "View Knowledge Library";
            public const string RateKnowledgeLibrary = "Rate Knowledge Library";

            /// <summary>
            /// The value is "Subcategory Viewed" with a lower-case c, while the Parameter key
            /// SubCategoryName carries "SubCategory".
            /// </summary>
            public const string SubCategory = "Subcategory Viewed";

            public const string Deeplink = "Deeplink";


        }

        /// <summary>
        /// Keys for the name-value data sent with an event or profile. Unlike the Event names,
        /// several members here share one value, so two member names can yield the same key.
        /// </summary>
        public static class Parameter
        {
            public const string Amount = "Amount";
            public const string Currency = "Currency";
            public const string Quantity = "Quantity";
            public const string ViewName = "View Name";
            public const string ViewClass = "View Class";
            public const string Items = "Items";
            /// <summary>
            /// ProductName and CustomerName both carry "Name", so they produce the same key string.
            /// </summary>
            public const string ProductName = "Name";
            /// <summary>
            /// ProductReference and ProductId both carry "Id", so using either gives the same key.
            /// </summary>
            public const string ProductReference = "Id";
            public const string ProductPrice = "Price";
            public const string ProductDiscount = "Discount";
            public const string ProductDiscountPrice = "Discount Price";
            public const string ProductSource = "Source";
            public const string ProductImageName = "Image Name";
            public const string ProductImageNumber = "Image Number";
            public const string ProductId = "Id";
            /// <summary>
            /// DepartmentName carries "Department", the same text as Event.Department. One is used
            /// as a key and the other as an event name.
            /// </summary>
            public const string DepartmentName = "Department";
            public const string CategoryName = "Category";         
            public const string Keyword = "Keyword";
            public const string NavigateMethod = "Navigate Method";
            public const string NavigateTo = "Navigate To";
            public const string NavigateFrom = "Navigate From";
            public const string EmptyCart = "Empty Cart";
            public const string CustomerStatus = "Customer Status";
            public const string TotalItems = "Total Items";
            public const string CustomerIdentification = "Identification";
            public const string CustomerUsername = "Username";
            public const string CustomerName = "Name";
            public const string CustomerPhone = "Phone";
            public const string CustomerAddress = "Address";
            public const string CustomerEmail = "Email";
            public const string CustomerAddressCityCode = "City Code";
            public const string CustomerAddressCityName = "City Name";
            public const string CustomerAddressStateCode = "State Code";
            public const string CustomerAddressStateName = "State Name";
            public const string CustomerAddressLatitude = "Latitude";
            public const string CustomerAddressLongitude = "Longitude";
            /// <summary>
            /// CustomerAddressTier carries "Shipping Tier", which does not follow its member name.
            /// </summary>
            public const string CustomerAddressTier = "Shipping Tier";
            public const string InstallationId = "Installation Id";
            public const string ChargedID = "Charged ID";
            public const string FavoriteListName = "List Name";
            public const string FavoritePreviousListName = "Previous List Name";
            public const string ClosedView = "Closed View";
            public const string PaymentType = "Payment Type";
            public const string PopupType = "Popup Type";
            public const string Action = "Action";
            public const string Date = "Date";

            /// <summary>
            /// Each cart amount comes as a pair: a plain key such as "Subtotal" and a key ending in
            /// " Formatted", such as "Subtotal Formatted".
            /// </summary>
            public const string ShoppingCartSubTotal = "Subtotal";
            public const string ShoppingCartSubTotalFormatted = "Subtotal Formatted";
            public const string ShoppingCartTotalDiscount = "Total Discount";
            public const string ShoppingCartTotalDiscountFormatted = "Total Discount Formatted";
            public const string ShoppingCartTotal = "Total";
            public const string ShoppingCartTotalFormatted = "Total Formatted";

            public const string CheckoutShipping = "Shipping";           
            public const string CheckoutCoupon = "Coupon";
            public const string CheckoutCouponDiscountCode = "Coupon Discount Code";
            /// <summary>
            /// CheckoutCouponDiscountValue carries "Coupon Discount", without the word Value.
            /// </summary>
            public const string CheckoutCouponDiscountValue = "Coupon Discount";
            public const string CheckoutCouponDiscountFormatted = "Coupon Discount Formatted";
            public const string CheckoutPositiveBalance = "Positive Balance";
            public const string CheckoutPositiveBalanceFormatted = "Positive Balance Formatted";
            public const string CheckoutMarkingValue = "Marking Value";
            /// <summary>
            /// CheckoutMarkingCostFormatted carries "Marking Value Formatted", matching
            /// CheckoutMarkingValue rather than its own member name.
            /// </summary>
            public const string CheckoutMarkingCostFormatted = "Marking Value Formatted";

            public const string StoreId = "Store Id";
            public const string StoreName = "Store Name";
            public const string ClusterIs = "Cluster Is";

            public const string UserType = "User Type";

            public const string SubCategoryName = "SubCategory";

            public const string PurchaseDay = "Purchase Day";
            /// <summary>
            /// The member is named PurchaseMont, but its value is the full "Purchase Month".
            /// </summary>
            public const string PurchaseMont = "Purchase Month";
            public const string PurchaseYear = "Purchase Year";
            public const string CreatedAt = "Created At";

            public const string ClassificationName = "Classification";
            public const string ManufacturerName = "Manufacturer";

            /// <summary>
            /// ECommerceStatus joins its words with no space, unlike the other multi-word keys
            /// here.
            /// </summary>
            public const string ECommerceStatus = "ECommerceStatus";
            public const string BirthDate = "Birth Date";
            public const string BannerId = "Banner Id";
            /// <summary>
            /// BannerInteractionType carries only "Type", while the other banner keys start with
            /// "Banner" or "Product".
            /// </summary>
            public const string BannerInteractionType = "Type";
            public const string BannerDescription = "Banner Description";
            public const string BannerType = "Banner Type";
            public const string BannerByProduct = "By Product";
            public const string BannerByCategory = "By Category";
            public const string BannerProductName = "Product Name";
            public const string BannerProductPrice = "Product Price";
            public const string BannerProductId = "Product Id";
            public const string BannerProductClassification = "Product Classification";
            public const string BannerProductDepartment = "Product Department";
            public const string BannerCategoryId = "Category Id";
            public const string BannerCategoryName = "Category Name";
            public const string BannerDepartmentId = "Department Id";
            public const string BannerDepartmentName = "Department Name";

            public const string KnowledgeLibraryId = "Knowledge Library Id";
            public const string KnowledgeLibraryTitle = "Knowledge Library Title";
            public const string KnowledgeLibraryDescription = "Knowledge Library Description";
            /// <summary>
            /// ClevertapIdentity carries just "Identity".
            /// </summary>
            public const string ClevertapIdentity = "Identity";
            /// <summary>
            /// These keys repeat the product keys behind a "Related Product Source" prefix. As a
            /// result, none of them equals a plain product key such as "Name", "Id" or "Price".
            /// </summary>
            public const string RelatedProductSourceProductName = "Related Product Source Name";
            public const string RelatedProductSourceProductReference = "Related Product Source Id";
            public const string RelatedProductSourceProductPrice = "Related Product Source Price";
            public const string RelatedProductSourceProductDiscount = "Related Product Source Discount";
            public const string RelatedProductSourceProductDiscountPrice = "Related Product Source Discount Price";
            public const string RelatedProductSourceCurrency = "Related Product Source Currency";
            public const string RelatedProductSourceDepartmentName = "Related Product Source Department";
            public const string RelatedProductSourceQuantity = "Related Product Source Quantity";
            public const string RelatedProductSourceClassificationName = "Related Product Source Classification";
            public const string RelatedProductSourceManufacturerName = "Related Product Source Manufacturer";

            /// <summary>
            /// These six keys use a "MSG-" prefix joined by a hyphen, not the spaced style used
            /// above. They are compared as exact, case-sensitive text.
            /// </summary>
            public const string ClevertapMsgPush = "MSG-push";
            public const string ClevertapMsgEmail = "MSG-email";
            public const string ClevertapMsgSms = "MSG-sms";
            public const string ClevertapMsgWhatsapp = "MSG-whatsapp";
            public const string ClevertapDndPhone = "MSG-dndPhone";
            public const string ClevertapDndEmail = "MSG-dndEmail";
            public const string Rating = "Rating";
            public const string CampaignName = "Campaign Name";
            public const string Channel = "Channel";
        }
    }
}
