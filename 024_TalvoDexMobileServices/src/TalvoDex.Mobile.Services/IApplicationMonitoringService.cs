/*
 * Declares the app's tracking operations, mostly one method per user action. These cover viewing,
 * adding or removing products, searching, filtering, checking out, signing in or up, clicking
 * banners and following deep links. The general TrackEvent(name, parameters) and TrackNavigateTo
 * sit beside them, along with Reset, ShowInbox and TrackUserProperties. Most members take plain
 * values or app entities and return void, so callers get nothing back to wait on.
 * TrackGuestSession is the only member returning a Task.
 */
using System;
using Evmeria.Core.Api;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Entity.Enums;

namespace TalvoDex.Mobile.Services
{
    public interface IApplicationMonitoringService
    {
        void TrackNavigateTo(string eventName, AnalyticsParameters parameters);
        void TrackSearch(string searchValue, string viewName);
        void TrackDepartment(PlatformOption parameters);
        void TrackDetailProduct(string viewName, string source, ProductUI product);

        /// <summary>
        /// This TrackFavoriteList overload takes a view name and a product. The other overload
        /// takes an action and list names.
        /// </summary>
        void TrackFavoriteList(string viewName, ProductUI product);
        void TrackProductImage(string viewName, string source, ProductUI product, ProductImage productImage);

        /// <summary>
        /// When source is omitted it defaults to null.
        /// </summary>
        void TrackAddingProduct(ProductUI product, string viewName, string source = null);
        void TrackAddingBannerProduct(ProductUI product);
        /// <summary>
        /// This TrackRemovingProduct overload takes a single product. The other overload takes a
        /// whole ShoppingCart.
        /// </summary>
        void TrackRemovingProduct(string viewName, ProductUI product);
        void TrackCategory(string categoryName, string departmentName);
        void TrackBeginCheckout(ShoppingCart shoppingCart);
        void TrackCheckout(AnalyticsParameters parameters);
        void TrackPurchase(
            string clientCartId,
            CustomerInformationDTO customerInformation,
            CheckoutInformationUI checkoutInformation,
            OrderItemCollectionDTO orderItems
        );
        void TrackEvent(string name, AnalyticsParameters parameters);
        void TrackScroll(string viewName, int pageIndex, int pageCount);
        void TrackFilter(string viewName, string eventName, string action);
        void TrackZoom(ProductImage product);
        /// <summary>
        /// When previousName is omitted it defaults to an empty string rather than null.
        /// </summary>
        void TrackFavoriteList(string action, string listName, string previousName = "");
        void TrackUserLogIn(string userName);
        void TrackUser(Account account, CustomerActiveInformationDTO customer, BranchOffice branchOffice);
        /// <summary>
        /// This is the only member returning a Task, so callers can await it. Its parameters
        /// argument defaults to null.
        /// </summary>
        System.Threading.Tasks.Task TrackGuestSession(AnalyticsParameters analyticsParameters = null);
        /// <summary>
        /// TrackSignUp has two overloads: this one takes only a user name, and the other also takes
        /// a source.
        /// </summary>
        void TrackSignUp(string userName);
        void TrackSignUp(string userName, string source);
        void TrackAccountManagement(string eventName, string parameterName, string parameterValue);

        void TrackPaymentMethod(string paymentType);
        void TrackAddress(string cityName, string stateName, CustomerAddressRequestDTO customerAddressRequest);
        void TrackMainTabbedPageClick(MainTabbedPageChildrenEnum mainTabbedPageChildren);
        void TrackPromoCode(string code);
        void TrackViewShoppingCart(ShoppingCart shoppingCart);
        void TrackFailedVerificationAccount(string email, string phone);
        void TrackIntentVerificationAccount(string email, string phone);
        void TrackSuccessVerificationAccount(string email, string phone);

        void TrackOrderCompleted(Guid orderId);
        /// <summary>
        /// This overload takes the whole cart instead of one product. Its emptyCart flag defaults
        /// to false.
        /// </summary>
        void TrackRemovingProduct(string viewName, ShoppingCart shoppingCart, bool emptyCart = false);
        void Reset();
        /// <summary>
        /// The TrackAddress overload is chosen by the request type: this one takes a sign-up
        /// address request, and the other takes a customer address request.
        /// </summary>
        void TrackAddress(string cityName, string stateName, SignUpAddressB2CRequestDTO customerAddressRequest);

        /// <summary>
        /// Both analytics objects default to null, so a caller can pass only the one it has for the
        /// banner.
        /// </summary>
        void TrackBannerClick(string bannerId, BannerInteractionType type, string viewName, string bannerDescription, BannerType bannerType, BannerByProductAnalytics bannerByProduct = null, BannerByCategoryAnalytics bannerByCategory = null);

        void TrackDetailRelatedProduct(string viewName, string source, ProductUI product, ProductUI productSource);

        void ShowInbox();
        void TrackUserProperties(AnalyticsParameters parameters);
        /// <summary>
        /// When rating is omitted it defaults to 0.
        /// </summary>
        void TrackContentBySupplierCard(ContentBySupplierCardDTO KnowledgeLibraryDTO, ContentBySupplierAction contentBySupplierAction, decimal rating = 0);
        void TrackSubCategory(string subCategoryName, string categoryName, string departmentName);
        void TrackManufacturerDepartment(PlatformOption department);
        void TrackDeeplink(DeepLinkResponseDTO deepLinkResponse, CustomerActiveInformationDTO customer, BranchOffice branchOffice);
    }
}
