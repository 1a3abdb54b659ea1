/*
 * Builds analytics payloads for shopping, account, navigation, banner and deep-link activity, and
 * sends each one to three analytics sinks. Most public Track methods fill an AnalyticsParameters
 * dictionary, often through the private product or cart-item helpers, and then pass it to
 * TrackEvent. TrackEvent does the sending on a thread-pool task: first the App Center monitoring
 * service with converted parameters, then Firebase, then CleverTap, and it reports any exception
 * through Crashes. TrackUser and TrackUserProperties skip TrackEvent and update user profiles
 * directly on the caller's thread. The only mutable state is the login flag, which TrackUserLogIn
 * sets and Reset clears.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.Network.Entity;
using Evmeria.Core.Shared;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;
using Evmeria.Mobile.Core.Interfaces;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Services.Clevertap;
using TalvoDex.Mobile.Services.Helpers;

namespace TalvoDex.Mobile.Services
{
    /// <summary>
    /// Registered with a singleton lifespan, so one instance and its login flag are shared by every
    /// caller until Reset is called.
    /// </summary>
    [RegisterDependency(Lifespan = Lifespan.Singleton)]
    public class ApplicationMonitoringService : IApplicationMonitoringService
    {
        #region Properties
        /// <summary>
        /// Monitoring sink that TrackEvent calls first; it receives the dictionary converted by
        /// AnalyticsHelper, not the original AnalyticsParameters.
        /// </summary>
        private readonly IMonitoringService _monitoringService;
        private readonly IShoppingCartService _shoppingCartService;
        private readonly IDeviceCommunicatorService _deviceCommunicatorService;
        /// <summary>
        /// Resolved through DependencyService in the constructor rather than injected, as are the
        /// two CleverTap services below.
        /// </summary>
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;
        private readonly ICleverTapAnalyticsService _cleverTapAnalyticsService;
        private readonly ICustomerCacheService _customerCacheService;
        private readonly IClevertapService _clevertapService;
        /// <summary>
        /// Set once the first login event has been queued; TrackUserLogIn checks it and Reset
        /// clears it.
        /// </summary>
        private bool _isLoginEventLogged = false;
        #endregion

        #region Constructor
        /// <summary>
        /// Four collaborators are injected, and the three platform analytics services are looked up
        /// in the MAUI DependencyService here, so their implementations must be registered before
        /// this singleton is first created.
        /// </summary>
        public ApplicationMonitoringService(IMonitoringService monitoringService, IShoppingCartService shoppingCartService, IDeviceCommunicatorService deviceCommunicatorService, ICustomerCacheService customerCacheService)
        {
            _monitoringService = monitoringService;
            _shoppingCartService = shoppingCartService;
            _customerCacheService = customerCacheService;
            _deviceCommunicatorService = deviceCommunicatorService;
            _firebaseAnalyticsService = DependencyService.Get<IFirebaseAnalyticsService>();
            _cleverTapAnalyticsService = DependencyService.Get<ICleverTapAnalyticsService>();
            _clevertapService = DependencyService.Get<IClevertapService>();
        }
        #endregion

        #region Methods
        #region Private methods
        /// <summary>
        /// Builds the ecommerce-style shape: an outer dictionary with currency, value and an items
        /// list that holds one item dictionary with quantity fixed at 1. This runs on the caller's
        /// thread before TrackEvent, so a null product throws straight back to the caller.
        /// </summary>
        private AnalyticsParameters GetProductParameters(ProductUI product, string viewName = "", string source = "")
        {
            var productParameters = new AnalyticsParameters
            {
                { "product_name", product.Name },
                { "product_reference", product.ReferenceCode },
                { "product_price", product.Price },
                { "product_discount", product.Discount },
                { "product_discount_price", product.NewPrice },
                { "currency", "COP" },
                { "department_name", product.DepartmentName },
                { "category_name", product.CategoryName },
                { "quantity", 1 },
                { "classification_name", product.ClassificationName },
                { "manufacturer_name", product.ManufacturerName }
            };
            // viewName is written under both view_name and view_class, and only when IsNullOrEmpty
            // reports false, so callers that pass "" get no view keys.
            if (viewName.IsNullOrEmpty().Equals(false))
            {
                productParameters.Add("view_name", viewName);
                productParameters.Add("view_class", viewName);
            }
            // product_source follows the same rule; an empty source leaves the key out of the
            // item.
            if (source.IsNullOrEmpty().Equals(false))
                productParameters.Add("product_source", source);

            // The view and source keys stay inside the single item, not at this outer level. value
            // is NewPrice when it is positive, otherwise Price: with NewPrice 0 and Price 12000 it
            // is 12000, and with NewPrice 9000 it is 9000.
            var analyticsParameters = new AnalyticsParameters
            {
                { "currency", "COP" },
                { "value", product.NewPrice > 0 ? product.NewPrice : product.Price },
                { "items", new AnalyticsParameterCollection { productParameters } }
            };

            return analyticsParameters;
        }

        /// <summary>
        /// Same outer shape as GetProductParameters, but the item also carries the product that led
        /// to this one, with every field prefixed related_product_source_. The viewed product's
        /// item has no category_name or currency; currency appears only under the source prefix.
        /// </summary>
        private AnalyticsParameters GetProductRelatedParameters(ProductUI product, ProductUI productSource, string viewName = "", string source = "")
        {
            var productParameters = new AnalyticsParameters
            {
                { "product_name", product.Name },
                { "product_reference", product.ReferenceCode },
                { "product_price", product.Price },
                { "product_discount", product.Discount },
                { "product_discount_price", product.NewPrice },
                { "quantity", 1 },
                { "classification_name", product.ClassificationName },
                { "department_name", product.DepartmentName },
                { "manufacturer_name", product.ManufacturerName },
                //---- Products source ----
                { "related_product_source_product_name", productSource.Name },
                { "related_product_source_product_reference", productSource.ReferenceCode },
                { "related_product_source_product_price", productSource.Price },
                { "related_product_source_product_discount", productSource.Discount },
                { "related_product_source_product_discount_price", productSource.NewPrice },
                { "related_product_source_product_currency", "COP" },
                { "related_product_source_product_quantity", 1 },
                { "related_product_source_product_classification_name", productSource.ClassificationName },
                { "related_product_source_product_department_name", productSource.DepartmentName },
                { "related_product_source_product_manufacturer_name", productSource.ManufacturerName }
            };
            // The view and source keys are added only when non-empty, in the same way as in
            // GetProductParameters.
            if (viewName.IsNullOrEmpty().Equals(false))
            {
                productParameters.Add("view_name", viewName);
                productParameters.Add("view_class", viewName);
            }
            if (source.IsNullOrEmpty().Equals(false))
                productParameters.Add("product_source", source);

            // value is taken from the viewed product, not from productSource, using the same
            // NewPrice-else-Price rule.
            var analyticsParameters = new AnalyticsParameters
            {
                { "currency", "COP" },
                { "value", product.NewPrice > 0 ? product.NewPrice : product.Price },
                { "items", new AnalyticsParameterCollection { productParameters } }
            };

            return analyticsParameters;
        }

        /// <summary>
        /// Produces one item dictionary per order line, in order; an empty collection gives an
        /// empty list. No total is computed here, so callers add their own value and total keys.
        /// </summary>
        private AnalyticsParameterCollection GetShoppingCartParameters(OrderItemCollectionDTO orderItems)
        {
            var analyticsParameterCollection = new AnalyticsParameterCollection();

            foreach (var orderItem in orderItems)
            {
                // Unlike the ProductUI helpers, quantity is the line's real quantity, and category
                // and sub-category come from ProductCategory and ProductGroup rather than
                // CategoryName.
                var productParameters = new AnalyticsParameters
                {
                    { "product_name", orderItem.Product.Name },
                    { "product_reference", orderItem.Product.ReferenceCode },
                    { "product_price", orderItem.Product.Price },
                    { "product_discount", orderItem.Product.Discount },
                    { "product_discount_price", orderItem.Product.NewPrice },
                    { "currency", "COP" },
                    { "quantity", orderItem.Quantity },
                    { "category_name", orderItem.Product.ProductCategory },
                    { "sub_category_name", orderItem.Product.ProductGroup },
                    { "department_name", orderItem.Product.DepartmentName },
                    { "classification_name", orderItem.Product.ClassificationName },
                    { "manufacturer_name", orderItem.Product.ManufacturerName }
                };

                analyticsParameterCollection.Add(productParameters);
            }

            return analyticsParameterCollection;
        }
        #endregion

        /// <summary>
        /// Clears the login flag so the next TrackUserLogIn call sends a login event again.
        /// </summary>
        public void Reset()
        {
            _isLoginEventLogged = false;
        }

        /// <summary>
        /// Sends the single-item product payload as detail_product.
        /// </summary>
        public void TrackDetailProduct(string viewName, string source, ProductUI product)
        {
            var analyticsParameters = GetProductParameters(product, viewName, source);

            TrackEvent("detail_product", analyticsParameters);
        }

        /// <summary>
        /// Sends the viewed product together with the product it was reached from, as
        /// related_product.
        /// </summary>
        public void TrackDetailRelatedProduct(string viewName, string source, ProductUI product, ProductUI productSource)
        {
            var analyticsParameters = GetProductRelatedParameters(product, productSource, viewName, source);

            TrackEvent("related_product", analyticsParameters);
        }

        /// <summary>
        /// The image name and index are added at the outer level, next to currency, value and
        /// items, and not inside the item; the index is sent as a string.
        /// </summary>
        public void TrackProductImage(string viewName, string source, ProductUI product, ProductImage productImage)
        {
            var analyticsParameters = GetProductParameters(product, viewName, source);
            analyticsParameters.Add("product_image_name", productImage.ImageName);
            analyticsParameters.Add("product_image_number", productImage.Index.ToString());

            TrackEvent("product_image", analyticsParameters);
        }

        /// <summary>
        /// A null source becomes "Catalog". An empty string is passed through, and the helper then
        /// leaves product_source out.
        /// </summary>
        public void TrackAddingProduct(ProductUI product, string viewName, string source = null)
        {
            var analyticsParameters = GetProductParameters(product, viewName, source ?? "Catalog");

            TrackEvent("added_product", analyticsParameters);
        }

        /// <summary>
        /// Uses the same added_product event name as TrackAddingProduct, with no view keys and the
        /// source fixed to "Banner", so receivers can tell the two apart only by product_source.
        /// </summary>
        public void TrackAddingBannerProduct(ProductUI product)
        {
            var analyticsParameters = GetProductParameters(product, "", "Banner");

            TrackEvent("added_product", analyticsParameters);
        }

        /// <summary>
        /// Single-product removal has no source, so its item carries only the view keys.
        /// </summary>
        public void TrackRemovingProduct(string viewName, ProductUI product)
        {
            var analyticsParameters = GetProductParameters(product, viewName);

            TrackEvent("removed_product", analyticsParameters);
        }

        /// <summary>
        /// This overload reuses the removed_product name with a cart-shaped payload that has no
        /// currency or value. total_items counts lines, not units: two lines of three units each
        /// send 2.
        /// </summary>
        public void TrackRemovingProduct(string viewName, ShoppingCart shoppingCart, bool emptyCart = false)
        {
            var analyticsParameterCollection = GetShoppingCartParameters(shoppingCart.Items);

            var analyticsParameters = new AnalyticsParameters
            {
                { "empty_cart", emptyCart },
                { "items", analyticsParameterCollection },
                { "total_items", shoppingCart.Items.Count }
            };

            TrackEvent("removed_product", analyticsParameters);
        }       

        public void TrackDepartment(PlatformOption menuItem)
        {
            // A menu item whose name equals "Actualizando" produces no event; every other name is
            // sent as department_name.
            if (menuItem.Name.Equals("Actualizando")) return;

            var analyticsParameters = new AnalyticsParameters
            {
                { "department_name", menuItem.Name }
            };

            TrackEvent("department", analyticsParameters);
        }

        public void TrackCategory(string categoryName, string departmentName)
        {
            var analyticsParameters = new AnalyticsParameters
            {
                { "category_name", categoryName },
                { "department_name", departmentName }
            };

            TrackEvent("category", analyticsParameters);
        }

        /// <summary>
        /// Forwards the caller's dictionary unchanged under the checkout event name.
        /// </summary>
        public void TrackCheckout(AnalyticsParameters parameters)
        {
            //Track Event
            TrackEvent("checkout", parameters);
        }

        /// <summary>
        /// Returns at once: the work is queued with Task.Run and never awaited, so callers see no
        /// failures, and events from separate calls may reach the sinks in any order. The task
        /// reads parameters later, so a caller should not change the dictionary after passing it
        /// in.
        /// </summary>
        public void TrackEvent(string name, AnalyticsParameters parameters)
        {
            Task.Run(() =>
            {
                try
                {
                    // Only the monitoring sink gets the converted dictionary; Firebase and
                    // CleverTap receive the original parameters.
                    var appCenterParamters = AnalyticsHelper.GetAppCenterParamters(parameters);

                    // The sinks are called in sequence inside one try block, so if an earlier sink
                    // throws, the later sinks never get this event.
                    _monitoringService.TrackEvent(name, appCenterParamters);
                    _firebaseAnalyticsService.TrackEvent(name, parameters);
                    _cleverTapAnalyticsService.TrackEvent(name, parameters);
                }
                catch (Exception ex)
                {
                    // Crash reports are tagged with the class and method name only; the event name
                    // and its parameters are not attached.
                    var parametersError = new Parameters
                    {
                        { "ApplicationMonitoringService", "TrackEvent" }
                    };

                    Crashes.TrackError(ex, parametersError);
                }
            });
        }

        public void TrackSearch(string searchValue, string viewName)
        {
            var analyticsParameters = new AnalyticsParameters
            {
                { "keyword", searchValue },
                { "view_name", viewName },
                { "view_class", viewName }
            };

            TrackEvent("searched_product", analyticsParameters);
        }

        /// <summary>
        /// Returns silently when account or customer is null. A null branchOffice becomes empty
        /// strings. There is no try/catch and no background task here, so exceptions reach the
        /// caller.
        /// </summary>
        public void TrackUser(Evmeria.Core.Api.Account account, CustomerActiveInformationDTO customer, Evmeria.Core.Api.BranchOffice branchOffice)
        {
            if (account is null || customer is null)
            {
                return;
            }

            // If BasicInformation is null, the ?. chains give null values, customer_name becomes a
            // single space and customer_phone becomes just "+57".
            var analyticsParameters = new AnalyticsParameters
            {
                { "customer_identification", customer.BasicInformation?.Identification },
                { "clevertap_identity", customer.BasicInformation?.Identification },
                { "customer_username", account.User.Username },
                { "customer_name", $"{customer.BasicInformation?.FirstName} {customer.BasicInformation?.LastName}" },
                { "installation_id", Evmeria.Mobile.Core.Application.InstallationId },
                { "customer_email", customer.BasicInformation?.Email },
                { "customer_phone", $"+57{customer.BasicInformation?.PhoneNumber}" },

                { "customer_branch_office_code", branchOffice?.Name ?? string.Empty },
                { "customer_branch_office_description", branchOffice?.Description ?? string.Empty },
                { "customer_cluster", customer.BasicInformation?.BusinessUnitName },
                { "user_type", account.User.UserType },
                { "created_at", customer.BasicInformation?.CreatedAt.ToString()},
                { "birth_date", customer.BasicInformation?.BirthDate.ToString()},

                { "clevertap_msg_push", customer.BasicInformation?.ReceivePromotionalCommunications},
                { "clevertap_msg_email", customer.BasicInformation?.ReceivePromotionalCommunications},
                { "clevertap_msg_sms", customer.BasicInformation?.ReceivePromotionalCommunications},
                { "clevertap_msg_whatsapp", customer.BasicInformation?.ReceivePromotionalCommunications},
                { "clevertap_msg_dnd_phone", false},
                { "clevertap_msg_dnd_email", false}
            };
    
              // Firebase and CleverTap get the same profile dictionary, keyed by account.User.Id
              // rather than by the customer identification number.
              _firebaseAnalyticsService.SetUserId(account.User.Id.ToString(), analyticsParameters);
              _cleverTapAnalyticsService.SetUserId(account.User.Id.ToString(), analyticsParameters);
            
        }

        /// <summary>
        /// Page index and page count are sent as raw integers, not as strings.
        /// </summary>
        public void TrackScroll(string viewName, int pageIndex, int pageCount)
        {
            var analyticsParameters = new AnalyticsParameters
            {
                { "view_name", viewName },
                { "view_class", viewName },
                { "index", pageIndex },
                { "page_count", pageCount }
            };

            TrackEvent("scroll", analyticsParameters);
        }

        /// <summary>
        /// Sends the single-item product payload as added_to_favorite_list; the overload at 362
        /// handles list-level actions.
        /// </summary>
        public void TrackFavoriteList(string viewName, ProductUI product)
        {
            var analyticsParameters = GetProductParameters(product, viewName);

            TrackEvent("added_to_favorite_list", analyticsParameters);
        }

        /// <summary>
        /// Sends only the image name and index, with no product or view context.
        /// </summary>
        public void TrackZoom(ProductImage productImage)
        {
            var analyticsParameters = new AnalyticsParameters
            {
                { "product_image_name", productImage.ImageName },
                { "product_image_number", productImage.Index.ToString() }
            };

            TrackEvent("zoom_image", analyticsParameters);
        }

        /// <summary>
        /// The event name comes from the caller, so different filter actions share this payload
        /// shape under different names.
        /// </summary>
        public void TrackFilter(string viewName, string eventName, string action)
        {
            var analyticsParameters = new AnalyticsParameters
            {
                { "view_name", viewName },
                { "view_class", viewName },
                { "action", action }
            };

            TrackEvent(eventName, analyticsParameters);
        }

        /// <summary>
        /// The event name is always create_favorite_list, whatever the action. previous_list_name
        /// is added only when previousName is non-empty.
        /// </summary>
        public void TrackFavoriteList(string action, string listName, string previousName = "")
        {
            var analyticsParameters = new AnalyticsParameters
            {
                { "action", action },
                { "list_name", listName }
            };

            if (previousName.IsNullOrEmpty().Equals(false))
                analyticsParameters.Add("previous_list_name", previousName);

            TrackEvent("create_favorite_list", analyticsParameters);
        }

        /// <summary>
        /// Sends at most one login event until Reset is called. The flag is set once the event is
        /// queued, so a later delivery failure does not make the next call send it again.
        /// </summary>
        public void TrackUserLogIn(string userName)
        {
            if (_isLoginEventLogged == false)
            {
                var analyticsParameters = new AnalyticsParameters
                {
                    { "customer_username", userName },
                    { "date", DateTime.Now.ToString() }
                };

                TrackEvent("login", analyticsParameters);

                _isLoginEventLogged = true;
            }
        }

        /// <summary>
        /// Same sign_up event as the two-argument overload, but without navigate_from.
        /// </summary>
        public void TrackSignUp(string userName)
        {
            var analyticsParameters = new AnalyticsParameters
            {
                { "customer_username", userName },
                { "date", DateTime.Now.ToString() }
            };

            TrackEvent("sign_up", analyticsParameters);
        }

        /// <summary>
        /// Adds navigate_from, so the screen that started sign-up can be tracked.
        /// </summary>
        public void TrackSignUp(string userName, string source)
        {
            var analyticsParameters = new AnalyticsParameters
            {
                { "customer_username", userName },
                { "date", DateTime.Now.ToString() },
                { "navigate_from", source }
            };

            TrackEvent("sign_up", analyticsParameters);
        }

        /// <summary>
        /// Both the key and the value come from the caller, so the payload always has exactly one
        /// entry.
        /// </summary>
        public void TrackAccountManagement(string eventName, string parameterName, string parameterValue)
        {
            var analyticsParameters = new AnalyticsParameters
            {
                { parameterName, parameterValue }
            };

            TrackEvent(eventName, analyticsParameters);
        }

        /// <summary>
        /// A null dictionary is replaced with a new one. View keys the caller already set are kept,
        /// and only missing ones are filled from viewName. A non-null dictionary is changed in
        /// place.
        /// </summary>
        public void TrackNavigateTo(string viewName, AnalyticsParameters parameters)
        {
            parameters = parameters ?? new AnalyticsParameters();

            if (parameters.ContainsKey("view_name").Equals(false))
                parameters.Add("view_name", viewName);

            if (parameters.ContainsKey("view_class").Equals(false))
                parameters.Add("view_class", viewName);

            TrackEvent("screen_view", parameters);
        }

        /// <summary>
        /// The payment type is sent with currency COP as add_payment_info.
        /// </summary>
        public void TrackPaymentMethod(string paymentType)
        {
            var analyticsParameters = new AnalyticsParameters
            {
                { "payment_type", paymentType },
                { "currency", "COP" }
            };

            TrackEvent("add_payment_info", analyticsParameters);
        }

        /// <summary>
        /// Differs from the next overload only in the request type and in reading
        /// IdentificationNumber instead of Identification. shipping_tier is always "Ground".
        /// </summary>
        public void TrackAddress(string cityName, string stateName, CustomerAddressRequestDTO customerAddressRequest)
        {
            var analyticsParameters = new AnalyticsParameters
            {
                { "currency", "COP" },
                { "shipping_tier", "Ground" },
                { "customer_address", customerAddressRequest.Address },
                { "customer_city_code", customerAddressRequest.City },
                { "customer_city_name", cityName},
                { "customer_state_code", customerAddressRequest.State },
                { "customer_state_name", stateName},
                { "customer_identification", customerAddressRequest.IdentificationNumber},
                { "customer_address_latitude", customerAddressRequest.Latitude.ToString()},
                { "customer_address_longitude", customerAddressRequest.Longitude.ToString()}
            };

            TrackEvent("add_shipping_info", analyticsParameters);
        }

        /// <summary>
        /// Sign-up address variant; it produces the same add_shipping_info keys, so receivers
        /// cannot tell the two sources apart.
        /// </summary>
        public void TrackAddress(string cityName, string stateName, SignUpAddressB2CRequestDTO customerAddressRequest)
        {
            var analyticsParameters = new AnalyticsParameters
            {
                { "currency", "COP" },
                { "shipping_tier", "Ground" },
                { "customer_address", customerAddressRequest.Address },
                { "customer_city_code", customerAddressRequest.City },
                { "customer_city_name", cityName},
                { "customer_state_code", customerAddressRequest.State },
                { "customer_state_name", stateName},
                { "customer_identification", customerAddressRequest.Identification},
                { "customer_address_latitude", customerAddressRequest.Latitude.ToString()},
                { "customer_address_longitude", customerAddressRequest.Longitude.ToString()}
            };

            TrackEvent("add_shipping_info", analyticsParameters);
        }

        /// <summary>
        /// Most values come from checkoutInformation, often as both a number and a formatted
        /// string. value is TotalOrderValue, while total is TotalProductsPrice.
        /// SelectedPaymentMethod and its PurchaseAvailablePaymentMethod must be set, or building
        /// the payload throws on the caller's thread.
        /// </summary>
        public void TrackPurchase(string clientCartId, CustomerInformationDTO customerInformation, CheckoutInformationUI checkoutInformation, OrderItemCollectionDTO orderItems)
        {
            var analyticsParameterCollection = GetShoppingCartParameters(orderItems);

            // coupon and coupon_discount_code carry the same code. customer_username is filled
            // from Email.
            var analyticsParameters = new AnalyticsParameters
            {
                { "currency", "COP" },
                { "transaction_id", clientCartId },
                { "value", checkoutInformation.TotalOrderValue },
                { "coupon", checkoutInformation.CouponDiscountCode },
                { "shipping", checkoutInformation.DeliveryPriceValue },
                { "items", analyticsParameterCollection },
                { "sub_total", checkoutInformation.SubTotalValue },
                { "sub_total_formatted", checkoutInformation.SubTotalOrder },
                { "total_discount", checkoutInformation.TotalDiscountValue },
                { "total_discount_formatted", checkoutInformation.TotalDiscount },
                { "total_formatted", checkoutInformation.TotalProductsPriceFormatted },
                { "total", checkoutInformation.TotalProductsPrice },
                { "total_items", checkoutInformation.TotalItems },
                { "coupon_discount_code", checkoutInformation.CouponDiscountCode },
                { "coupon_discount", checkoutInformation.CouponDiscount },
                { "coupon_discount_formatted", checkoutInformation.CouponDiscountValue },
                { "payment_type", checkoutInformation.SelectedPaymentMethod.PurchaseAvailablePaymentMethod.Name },
                { "positive_balance", checkoutInformation.PositiveBalance },
                { "positive_balance_formatted", checkoutInformation.PositiveBalanceValue },
                { "marking_value", checkoutInformation.MarkingCost },
                { "marking_value_formatted", checkoutInformation.MarkingValue },
                { "customer_identification", customerInformation.Identification },
                { "purchase_day", DateTime.Now.Day.ToString() },
                { "purchase_month", DateTime.Now.Month.ToString() },
                { "purchase_year", DateTime.Now.Year.ToString() },
                { "customer_username", customerInformation.Email }
            };

            TrackEvent("purchase", analyticsParameters);
        }

        /// <summary>
        /// value and total are both TotalProductsPrice. total_items is sent as a string here, while
        /// TrackViewShoppingCart sends it unconverted.
        /// </summary>
        public void TrackBeginCheckout(ShoppingCart shoppingCart)
        {
            var analyticsParameterCollection = GetShoppingCartParameters(shoppingCart.Items);

            var analyticsParameters = new AnalyticsParameters
            {
                { "currency", "COP" },
                { "value", shoppingCart.TotalProductsPrice },
                { "items", analyticsParameterCollection },
                { "sub_total", shoppingCart.SubTotal },
                { "sub_total_formatted", shoppingCart.SubTotalFormatted },
                { "total_discount", shoppingCart.TotalDiscount },
                { "total_discount_formatted", shoppingCart.TotalDiscountFormatted },
                { "total_formatted", shoppingCart.TotalProductsPriceFormatted },
                { "total", shoppingCart.TotalProductsPrice },
                { "total_items", shoppingCart.TotalItems.ToString() }
            };

            TrackEvent("begin_checkout", analyticsParameters);
        }

        /// <summary>
        /// The enum member name is used as view_name.
        /// </summary>
        public void TrackMainTabbedPageClick(MainTabbedPageChildrenEnum mainTabbedPageChildren)
        {
            var analyticsParameters = new AnalyticsParameters
            {
                { "view_name", mainTabbedPageChildren.ToString() }
            };

            TrackEvent("main_tabbed_click", analyticsParameters);
        }

        public void TrackPromoCode(string code)
        {
            var analyticsParameters = new AnalyticsParameters
            {
                { "coupon", code }
            };

            TrackEvent("add_promo_code", analyticsParameters);
        }

        /// <summary>
        /// Cart view payload with no currency key; value and total_items come straight from the
        /// cart.
        /// </summary>
        public void TrackViewShoppingCart(ShoppingCart shoppingCart)
        {
            var analyticsParameterCollection = GetShoppingCartParameters(shoppingCart.Items);

            var analyticsParameters = new AnalyticsParameters
            {
                { "value", shoppingCart.TotalProductsPrice },
                { "items", analyticsParameterCollection },
                { "total_items", shoppingCart.TotalItems }
            };

            TrackEvent("view_shopping_cart", analyticsParameters);
        }

        /// <summary>
        /// This and the next two methods send the same email and phone shape; only the event name
        /// marks failure, attempt or success.
        /// </summary>
        public void TrackFailedVerificationAccount(string email, string phone)
        {
            var analyticsParameters = new AnalyticsParameters
            {
                { "customer_email", email },
                { "customer_phone", phone }
            };

            TrackEvent("failed_verification_account", analyticsParameters);
        }

        public void TrackIntentVerificationAccount(string email, string phone)
        {
            var analyticsParameters = new AnalyticsParameters
            {
                { "customer_email", email },
                { "customer_phone", phone }
            };

            TrackEvent("intent_verification_account", analyticsParameters);
        }

        public void TrackSuccessVerificationAccount(string email, string phone)
        {
            var analyticsParameters = new AnalyticsParameters
            {
                { "customer_email", email },
                { "customer_phone", phone }
            };

            TrackEvent("success_verification_account", analyticsParameters);
        }

        /// <summary>
        /// Reads the identification from the customer cache on the caller's thread, without null
        /// checks, so a cached customer with BasicInformation must exist when this is called.
        /// </summary>
        public void TrackOrderCompleted(Guid orderId)
        {
            var analyticsParameters = new AnalyticsParameters
            {
                { "transaction_id", orderId.ToString() },
                { "customer_identification", _customerCacheService.Get().BasicInformation.Identification }
            };

            TrackEvent("order_completed", analyticsParameters);
        }

        /// <summary>
        /// Only the IP lookup is awaited; the event itself is still fire-and-forget. Exceptions
        /// from GetIPAddressesAsync reach the awaiting caller. A caller-supplied dictionary gets
        /// the JSON-serialized addresses under value.
        /// </summary>
        public async Task TrackGuestSession(AnalyticsParameters analyticsParameters = null)
        {
            analyticsParameters = analyticsParameters ?? new AnalyticsParameters();

            var ipAddresses = await _deviceCommunicatorService.GetIPAddressesAsync();

            analyticsParameters.Add("value", ipAddresses.ToJSON());

            TrackEvent("guest_session", analyticsParameters);
        }

        /// <summary>
        /// The enum arguments are sent by member name. Each optional analytics object adds a flag
        /// and its own details, and both blocks can apply in one call.
        /// </summary>
        public void TrackBannerClick(string bannerId, BannerInteractionType type, string viewName, string bannerDescription, BannerType bannerType, BannerByProductAnalytics bannerByProduct = null, BannerByCategoryAnalytics bannerByCategory= null)
        {
            var analyticsParameters = new AnalyticsParameters
            {
                { "banner_id", bannerId },
                { "banner_interaction_type", type.ToString() },
                { "banner_description", bannerDescription },
                { "banner_type", bannerType.ToString() },
                { "view_name", viewName }
            };

            if(bannerByProduct is not null)
            {
                analyticsParameters.Add("banner_by_product", true);
                analyticsParameters.Add("banner_product_id", bannerByProduct.ItemId);
                analyticsParameters.Add("banner_product_name", bannerByProduct.ItemName);
                analyticsParameters.Add("banner_product_price", bannerByProduct.Price);
                analyticsParameters.Add("product_department", bannerByProduct.Department);
                analyticsParameters.Add("product_classification", bannerByProduct.Classification);
                analyticsParameters.Add("manufacturer_name", bannerByProduct.Manufacturer);
            }

            if(bannerByCategory is not null)
            {
                analyticsParameters.Add("banner_by_category", true);
                analyticsParameters.Add("banner_category_name", bannerByCategory.CategoryName);
                analyticsParameters.Add("banner_category_id", bannerByCategory.CategoryId);
                analyticsParameters.Add("banner_department_id", bannerByCategory.DepartmentId);
                analyticsParameters.Add("banner_department_name", bannerByCategory.DepartmentName);
                analyticsParameters.Add("manufacturer_name", bannerByCategory.Manufacturer);
            }

            TrackEvent("banner_click", analyticsParameters);
        }

        /// <summary>
        /// Sends nothing when there is no cached customer or identification; unlike
        /// TrackOrderCompleted, the cache lookup here uses null-conditional access.
        /// </summary>
        public void TrackContentBySupplierCard(ContentBySupplierCardDTO KnowledgeLibraryDTO, ContentBySupplierAction contentBySupplierAction, decimal rating = 0)
        {
            var identification = _customerCacheService.Get()?.BasicInformation?.Identification;

            if (identification.IsNullOrEmpty())
                return;

            var analyticsParameters = new AnalyticsParameters
            {
                { "knowledge_library_id", KnowledgeLibraryDTO.Id.ToString() },
                { "knowledge_library_title", KnowledgeLibraryDTO.Title },
                { "knowledge_library_description", KnowledgeLibraryDTO.Description },
                { "customer_identification", identification }
            };

            // Each action maps to its own event name. Only Rating adds the rating value, which
            // defaults to 0, and any other enum value sends nothing.
            switch (contentBySupplierAction)
            {
                case ContentBySupplierAction.View:
                    TrackEvent("view_knowledge_library", analyticsParameters);
                    break;

                case ContentBySupplierAction.Download:
                    TrackEvent("download_knowledge_library", analyticsParameters);
                    break;

                case ContentBySupplierAction.Rating:

                    analyticsParameters.Add("rating", rating);
                    TrackEvent("rate_knowledge_library", analyticsParameters);
                    break;

                default:
                    break;
            }
        }

        public void TrackSubCategory(string subCategoryName, string categoryName, string departmentName)
        {
            var analyticsParameters = new AnalyticsParameters
            {
                { "sub_category_name", subCategoryName },
                { "category_name", categoryName },
                { "department_name", departmentName }
            };

            TrackEvent("subcategory", analyticsParameters);
        }

        /// <summary>
        /// Delegates to the CleverTap service to show its inbox; no event is sent.
        /// </summary>
        public void ShowInbox()
        {
            _clevertapService.ShowInbox();
        }

        /// <summary>
        /// Updates the CleverTap profile only, synchronously, with no Firebase call and no error
        /// handling.
        /// </summary>
        public void TrackUserProperties(AnalyticsParameters parameters)
        {
            _cleverTapAnalyticsService.SetProfile(parameters);
        }

        /// <summary>
        /// Uses the same department event as TrackDepartment, but with no check for the
        /// "Actualizando" name.
        /// </summary>
        public void TrackManufacturerDepartment(PlatformOption department)
        {
            var analyticsParameters = new AnalyticsParameters
            {
                { "department_name", department.Name }
            };

            TrackEvent("department", analyticsParameters);
        }

        /// <summary>
        /// customer and branchOffice may be null; every missing customer or branch value is
        /// replaced by the text "usuario sin información".
        /// </summary>
        public void TrackDeeplink(DeepLinkResponseDTO deepLinkResponse, CustomerActiveInformationDTO? customer, Evmeria.Core.Api.BranchOffice? branchOffice)
        {
            var analyticsParameters = new AnalyticsParameters
            {
                { "campaign_name", deepLinkResponse.CampaignName},
                { "channel", deepLinkResponse.Channel}
            };

            // Only the first response that is present adds target keys, checked in this order:
            // product, then category, then manufacturer.
            if (deepLinkResponse.ProductResponse.IsNotNull())
            {
                analyticsParameters.Add("product_reference", deepLinkResponse.ProductResponse.ReferenceCode);
            }
            else if (deepLinkResponse.CategoryResponse.IsNotNull())
            {
                analyticsParameters.Add("category_name", deepLinkResponse.CategoryResponse.Name);
                analyticsParameters.Add("department_name", deepLinkResponse.CategoryResponse.DepartmentName);
            }
            else if (deepLinkResponse.ManufacturerResponse.IsNotNull())
            {
                analyticsParameters.Add("manufacturer_name", deepLinkResponse.ManufacturerResponse.Name);
            }

            var identification = customer?.BasicInformation?.Identification ?? "usuario sin información";
            // With no customer the concatenation is a single space, and IsNullOrWhiteSpace swaps
            // it for the fallback text. With only FirstName set, the value keeps a trailing space
            // and is sent as is.
            var clientName = customer?.BasicInformation?.FirstName + " " + customer?.BasicInformation?.LastName;
            var customerName = clientName.IsNullOrWhiteSpace() ? "usuario sin información" : clientName;

            var branchOfficeName = branchOffice?.Name ?? "usuario sin información";
            var branchOfficeDescripcion = branchOffice?.Description ?? "usuario sin información";
            var customerCluster = customer?.BasicInformation?.BusinessUnitName ?? "usuario sin información";

            analyticsParameters.Add("customer_identification", identification);
            analyticsParameters.Add("customer_name", customerName);
            analyticsParameters.Add("customer_branch_office_code", branchOfficeName);
            analyticsParameters.Add("customer_branch_office_description", branchOfficeDescripcion);
            analyticsParameters.Add("customer_cluster", customerCluster);
            // The date is local time, formatted under the current culture, as in the login and
            // sign-up events.
            analyticsParameters.Add("date", DateTime.Now.ToString());

            TrackEvent("deeplink", analyticsParameters);
        }
        #endregion
    }
}
