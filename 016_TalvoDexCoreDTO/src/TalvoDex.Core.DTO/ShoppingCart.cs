/*
 * Converts between the cart model the UI holds and the store-cart DTOs sent onward, and carries
 * the cart's totals. ShoppingCart extends PurchaseDTO with stored amounts and their display
 * strings, plus figures computed from Items on each read. MapToStoreCart turns a cart into a
 * StoreCartDTO, adding checkout sections only for the AddToCart mapping type. MapToProduct and
 * MapToKitProduct rebuild cart-side product and kit objects from store-cart item data.
 * MapSubtotals and MapUserMessages write data returned for an order back into the same cart
 * instance, so one mapper reads a cart and the others update it in place.
 */
using Evmeria.Core.Extensions;
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.DTO
{
    /// <summary>
    /// Cart state built on PurchaseDTO. Each decimal amount is paired with a preformatted string
    /// that is set separately, so the two only agree when both are assigned together, as
    /// MapSubtotals does for four of the pairs.
    /// </summary>
    public class ShoppingCart : PurchaseDTO
    {
        /// <summary>
        /// Filled by MapSubtotals from the order's subtotal of products due to prices.
        /// </summary>
        public decimal TotalProductsPrice { get; set; }
        public string TotalProductsPriceFormatted { get; set; }
        /// <summary>
        /// Gross subtotal by products, taken from SubtotalGrossByProducts in MapSubtotals.
        /// </summary>
        public decimal SubTotal { get; set; }
        public string SubTotalFormatted { get; set; }
        /// <summary>
        /// Whole-order total, taken from TotalOrder in MapSubtotals.
        /// </summary>
        public decimal Total { get; set; }
        public string TotalFormatted { get; set; }
        /// <summary>
        /// Product discounts subtotal, taken from SubtotalProductDiscounts in MapSubtotals.
        /// </summary>
        public decimal TotalDiscount { get; set; }
        public string TotalDiscountFormatted { get; set; }
        /// <summary>
        /// Recomputed on every read as the sum of item quantities rather than a count of lines:
        /// items with quantities 2 and 3 give 5. Reading it requires Items to be non-null.
        /// </summary>
        public int TotalItems => Items.Sum(product => product.Quantity);
        /// <summary>
        /// True when Items holds at least one entry, whatever the quantities. Like TotalItems, it
        /// dereferences Items directly, so Items must not be null.
        /// </summary>
        public bool HasItems => Items.Count > 0;
        /// <summary>
        /// None of the mappers in this file assign the display strings from here down to
        /// EarlyPaymentTotalAmountFormatted.
        /// </summary>
        public string DeliveryPriceFormatted { get; set; }
        public string CouponDiscountFormatted { get; set; }
        public string BonusGiftFormatted { get; set; }
        public string PositiveBalanceFormatted { get; set; }
        public string MarkingCostFormatted { get; set; }
        public string EarlyPaymentTotalAmountFormatted { get; set; }
        /// <summary>
        /// Also computed on read: each item's quantity times its per-unit shopping club discount,
        /// summed over all items. Quantities 2 and 1 with unit discounts 1.50 and 4.00 give 2×1.50
        /// + 1×4.00 = 7.00.
        /// </summary>
        public decimal TotalSavingsShoppingClub => Items.Sum(item => item.Quantity * item.UnitDiscountShoppingClub);
        /// <summary>
        /// Not derived from TotalSavingsShoppingClub here, so it must be assigned separately to
        /// match it.
        /// </summary>
        public string TotalSavingsShoppingClubFormatted { get; set; }
    }

    /// <summary>
    /// Outcome of a single cart-item change. It holds a success flag, a Message and an ErrorCode,
    /// the item's resulting quantity, and the recalculated cart amounts with their display strings.
    /// </summary>
    public class ShoppingCartItemChanged
    {
        public bool Successed { get; set; }
        public string Message { get; set; }
        public int ProductQuantity { get; set; }
        public decimal SubTotal { get; set; }
        public decimal Total { get; set; }
        public decimal TotalProductsPrice { get; set; }
        public decimal TotalDiscount { get; set; }
        public decimal TotalPositiveBalance { get; set; }
        public string SubTotalFormatted { get; set; }
        public string TotalFormatted { get; set; }
        public string TotalProductsPriceFormatted { get; set; }
        public string TotalDiscountFormatted { get; set; }
        public string TotalPositiveBalanceFormatted { get; set; }
        public string ErrorCode { get; set; }
    }

    /// <summary>
    /// Stateless extension methods that move data between ShoppingCart, store-cart DTOs, ProductDTO
    /// and KitProduct. The two private helpers are reached only through MapToKitProduct.
    /// </summary>
    public static class ShoppingCartMappers
    {
        /// <summary>
        /// Builds a new StoreCartDTO from the cart. The parts common to every mapping type are set
        /// in one object initializer. For AddToCart the method then adds acceptance policies, audit
        /// data, dispatch data and card payment fields; any other type returns right after the
        /// initializer without them. showPromotionUIMessages is copied straight into
        /// ShowPromotionUIMessage, and ApplyPromotion is always true.
        /// </summary>
        public static StoreCartDTO MapToStoreCart(this ShoppingCart shoppingCart, MapToStoreCartEnum mapToStoreCartType, bool showPromotionUIMessages = true)
        {
            // Items map one-to-one into ItemCollection, which is null when Items is null. Each
            // item needs a non-null Product, and each kit component a non-null
            // DynamicKitComponent, because their members are read directly. Components is null
            // when the item has no KitProduct or no component list. Markings are all cart markings
            // whose ProductBranchOfficeId equals the item's Product.Id, so two items with the same
            // product both receive the same markings. Image content and message text are kept only
            // for AddToCart and become empty strings otherwise, while IsText is still worked out
            // from the original Message.
            StoreCartDTO storeCart = new StoreCartDTO
            {
                OrderId = shoppingCart.Id,
                ClientCartId = shoppingCart.ClientCartId,
                UserId = shoppingCart.UserId,
                ApplyPromotion = true,
                ShowPromotionUIMessage = showPromotionUIMessages,
                CustomerInformation = new StoreCartCustomerInformationDTO
                {
                    BranchOfficeId = shoppingCart.BranchOfficeId,
                    BusinessUnitId = shoppingCart.BusinessUnitId,
                    CustomerAddressId = shoppingCart.CustomerAddressId,
                    CustomerReferenceCode = shoppingCart.CustomerReferenceCode,
                },
                CouponInformation = new StoreCartCouponInformationDTO
                {
                    CouponDiscountCode = shoppingCart.CouponDiscountCode,
                    CouponId = shoppingCart.CouponId
                },
                PaymentInformation = new StoreCartPaymentInformationDTO
                {
                    PaymentMethod = shoppingCart.PaymentMethod,
                    PaymentMethodCode = shoppingCart.PaymentMethodCode,
                },
                StoreCartDiscountsAppliedToOrder = new StoreCartDiscountsAppliedToOrderDTO
                {
                    PositiveBalance = shoppingCart.PositiveBalance,
                    GiftBonus = shoppingCart.GiftBonusValue
                },
                ItemCollection = shoppingCart.Items?.Select(i => new StoreItemCartDTO
                {
                    ProductBranchOfficeId = i.Product.Id,
                    Quantity = i.Quantity,
                    InternalId = i.InternalId,
                    SupplierId = i.Product.SupplierId,
                    CustomerLimit = i.Product.CustomerLimit,
                    MaxQuantity = i.Product.MaxQuantity,
                    Components = i.KitProduct?.KitComponentItems?.Select(k => new StoreItemCartBaseDTO
                    {
                        Quantity = k.Quantity,
                        InternalId = k.DynamicKitComponent.InternalId,
                        MaxQuantity = k.DynamicKitComponent.MaxQuantity,
                        ProductBranchOfficeId = k.DynamicKitComponent.ProductBranchOfficeId,
                        RecordId = k.DynamicKitComponent.RecordId,
                        SupplierId = k.DynamicKitComponent.SupplierId
                    }).ToList(),
                    Markings = shoppingCart.MarkingPurchaseCollection?
                    .Where(m => m.ProductBranchOfficeId.Equals(i.Product.Id))
                    .Select(m => new StoreCartMarkingDTO
                    {
                        ImageContentBase64 = mapToStoreCartType.Equals(MapToStoreCartEnum.AddToCart) ? m.ImageContentBase64 : string.Empty,
                        IsImage = m.Image,
                        IsText = m.Message.IsNotNullOrWhiteSpace(),
                        MarkingPositionId = m.MarkingPositionId,
                        MarkingTypeId = m.MarkingTypeId,
                        ProductBranchOfficeId = m.ProductBranchOfficeId,
                        Quantity = m.Quantity,
                        InternalId = m.Id,
                        Message = mapToStoreCartType.Equals(MapToStoreCartEnum.AddToCart) ? m.Message : string.Empty,
                    }).ToList()

                }).ToList()
            };

            // Any type other than AddToCart stops here. AcceptancePolicies, AuditInformation,
            // StoreCartDispatchInformation and the card and redirect-URL fields of
            // PaymentInformation then keep whatever StoreCartDTO gives them by default.
            if (!mapToStoreCartType.Equals(MapToStoreCartEnum.AddToCart))
            {
                return storeCart;
            }

            // From here on the mapping applies to AddToCart only; acceptance of policies and
            // credit terms is copied as is.
            storeCart.AcceptancePolicies = new StoreCartAcceptanPoliciesDTO
            {
                AcceptancePoliciesId = shoppingCart.AcceptancePoliciesId,
                AcceptCreditTerms = shoppingCart.AcceptCreditTerms
            };

            // Client address and device details from the cart are copied unchanged for audit.
            storeCart.AuditInformation = new StoreCartAuditInformationDTO
            {
                ClientIPAddress = shoppingCart.ClientIPAddress,
                DeviceAddress = shoppingCart.DeviceAddress,
                OperatingSystem = shoppingCart.OperatingSystem,
                SystemVersion = shoppingCart.SystemVersion,
                DeviceInformation = shoppingCart.DeviceInformation
            };

            // A cart with no OrderSchedulerDTO still gets a dispatch section, with SchedulerId set
            // to Guid.Empty and SchedulerName to null; Notes is copied in either case.
            storeCart.StoreCartDispatchInformation = new StoreCartDispatchInformationDTO
            {
                Notes = shoppingCart.Notes,
                SchedulerId = shoppingCart.OrderSchedulerDTO?.Id ?? Guid.Empty,
                SchedulerName = shoppingCart.OrderSchedulerDTO?.Name
            };

            // PaymentInformation was created in the initializer above, so these assignments extend
            // that same object and keep the payment method and method code already set there.
            storeCart.PaymentInformation.CreditCardInstallments = shoppingCart.CreditCardInstallments;
            storeCart.PaymentInformation.CreditCardNumber = shoppingCart.CreditCardNumber;
            storeCart.PaymentInformation.CreditCardToken = shoppingCart.CreditCardToken;
            storeCart.PaymentInformation.CreditCardType = shoppingCart.CreditCardType;
            // Success and failure redirect URLs travel with the payment data only in AddToCart
            // mappings.
            storeCart.PaymentInformation.SuccessUrl = shoppingCart.SuccessUrl;
            storeCart.PaymentInformation.FailureUrl = shoppingCart.FailureUrl;

            return storeCart;
        }

        /// <summary>
        /// Copies store-cart product information field by field into a new ProductDTO. ImageName
        /// fills ImageNames, and ImageFullPath fills ImageBaseUrl, so the base URL receives the
        /// full image path value.
        /// </summary>
        public static ProductDTO MapToProduct(this StoreCartProductInformationDTO productInformation)
        {
            return new ProductDTO
            {
                DiscountPercentage = productInformation.DiscountPercentage,
                TargetedOffer = productInformation.TargetedOffer,
                IsMarking = productInformation.IsMarking,
                IsImage = productInformation.IsImage,
                Name = productInformation.Name,
                UnitMeasure = productInformation.UnitMeasure,
                DistributorName = productInformation.DistributorName,
                SoldOut = productInformation.SoldOut,
                ReferenceCode = productInformation.ReferenceCode,
                Discount = productInformation.Discount,
                ProductCategory = productInformation.ProductCategory,
                ProductGroup = productInformation.ProductGroup,
                DepartmentName = productInformation.DepartmentName,
                ClassificationName = productInformation.ClassificationName,
                ManufacturerName = productInformation.ManufacturerName,
                ImageNames = productInformation.ImageName,
                ImageBaseUrl = productInformation.ImageFullPath,
                MaxQuantity = productInformation.MaxQuantity,
                InternalId = productInformation.InternalId,
                Price = productInformation.Price,
                NewPrice = productInformation.NewPrice,
                ProductId = productInformation.ProductId,
                SupplierId = productInformation.SupplierId
            };
        }

        /// <summary>
        /// Copies the same field set as the overload above, but from a UI cart item, whose
        /// FullImagePath becomes ImageBaseUrl. Kit data is not carried here; MapToKitProduct maps
        /// it from the same item type.
        /// </summary>
        public static ProductDTO MapToProduct(this UIStoreCartItemDTO productInformation)
        {
            return new ProductDTO
            {
                DiscountPercentage = productInformation.DiscountPercentage,
                TargetedOffer = productInformation.TargetedOffer,
                IsMarking = productInformation.IsMarking,
                IsImage = productInformation.IsImage,
                Name = productInformation.Name,
                UnitMeasure = productInformation.UnitMeasure,
                DistributorName = productInformation.DistributorName,
                SoldOut = productInformation.SoldOut,
                ReferenceCode = productInformation.ReferenceCode,
                Discount = productInformation.Discount,
                ProductCategory = productInformation.ProductCategory,
                ProductGroup = productInformation.ProductGroup,
                DepartmentName = productInformation.DepartmentName,
                ClassificationName = productInformation.ClassificationName,
                ManufacturerName = productInformation.ManufacturerName,
                ImageNames = productInformation.ImageName,
                ImageBaseUrl = productInformation.FullImagePath,
                MaxQuantity = productInformation.MaxQuantity,
                InternalId = productInformation.InternalId,
                Price = productInformation.Price,
                NewPrice = productInformation.NewPrice,
                ProductId = productInformation.ProductId,
                SupplierId = productInformation.SupplierId
            };
        }

        /// <summary>
        /// Rebuilds a KitProduct from a UI cart item, or returns null when the item has no
        /// DynamicKit. Product fields go into a StoreCartDynamicKitInformationDTO whose DynamicKit
        /// is built by MapToStoreCartDynamicKit. The kit's components are then mapped a second time
        /// into KitComponentItems with their quantities, so the kit information and the component
        /// items hold separate component objects with equal values.
        /// </summary>
        public static KitProduct MapToKitProduct(this UIStoreCartItemDTO productInformation)
        {

            // This check guards both private helpers, which read DynamicKit without testing it for
            // null.
            if (productInformation.DynamicKit == null)
                return null;

            // FullImagePath fills both ImageBaseUrl and ImageFullPath here, while the ProductDTO
            // mappings put it only in ImageBaseUrl.
            StoreCartDynamicKitInformationDTO storeCartDynamicKitInformationDTO = new StoreCartDynamicKitInformationDTO()
            {
                ClassificationName = productInformation.ClassificationName,
                ManufacturerName = productInformation.ManufacturerName,
                DepartmentName = productInformation.DepartmentName,
                ProductGroup = productInformation.ProductGroup,
                Discount = productInformation.Discount,
                ProductCategory = productInformation.ProductCategory,
                DiscountPercentage = productInformation.DiscountPercentage,
                DistributorName = productInformation.DistributorName,
                DynamicKit = MapToStoreCartDynamicKit(productInformation),
                ImageBaseUrl = productInformation.FullImagePath,
                MaxQuantity = productInformation.MaxQuantity,
                InternalId = productInformation.InternalId,
                Price = productInformation.Price,
                NewPrice = productInformation.NewPrice,
                ProductId = productInformation.ProductId,
                SupplierId = productInformation.SupplierId,
                ImageFullPath = productInformation.FullImagePath,
                ImageName = productInformation.ImageName,
                IsImage = productInformation.IsImage,
                IsMarking = productInformation.IsMarking,
                Name = productInformation.Name,
                ProductBranchOfficeId = productInformation.ProductBranchOfficeId,
                ProductType = productInformation.ProductType,
                ProductTypeId = productInformation.ProductTypeId,
                ReferenceCode = productInformation.ReferenceCode,
                SoldOut = productInformation.SoldOut,
                TargetedOffer = productInformation.TargetedOffer,
                UnitMeasure = productInformation.UnitMeasure
            };

            // Creates one KitComponentItem per component and keeps each component's quantity.
            // DynamicKitComponents must not be null, because Select is called on it directly.
            List<KitComponentItem> kitComponentItems =
                productInformation.DynamicKit.DynamicKitComponents.Select(k => new KitComponentItem
                {
                    Quantity = k.Quantity,
                    DynamicKitComponent = MapToStoreCartDynamicKitComponent(k)
                }).ToList();

            // ProductInformation carries the kit-level data and KitComponentItems the
            // per-component quantities, which MapToStoreCart reads when it builds each item's
            // Components.
            return new KitProduct
            {
                ProductInformation = storeCartDynamicKitInformationDTO,
                KitComponentItems = kitComponentItems
            };
        }

        /// <summary>
        /// Copies a UI kit component into a new StoreCartDynamicKitComponentDTO. Each call creates
        /// a fresh object, so the two mapping passes in MapToKitProduct never share instances.
        /// </summary>
        private static StoreCartDynamicKitComponentDTO MapToStoreCartDynamicKitComponent(UIStoreCartDynamicKitComponentDTO uIStoreCartDynamicKitComponent)
        {
            return new StoreCartDynamicKitComponentDTO()
            {
                BackgroundColorHexMobile = uIStoreCartDynamicKitComponent.BackgroundColorHexMobile,
                BackgroundColorHexWeb = uIStoreCartDynamicKitComponent.BackgroundColorHexWeb,
                Balance = uIStoreCartDynamicKitComponent.Balance,
                ComponentType = uIStoreCartDynamicKitComponent.ComponentType,
                ImageFullPath = uIStoreCartDynamicKitComponent.ImageFullPath,
                InternalId = uIStoreCartDynamicKitComponent.InternalId,
                IsFixed = uIStoreCartDynamicKitComponent.IsFixed,
                IsOptional = uIStoreCartDynamicKitComponent.IsOptional,
                MaxQuantity = uIStoreCartDynamicKitComponent.MaxQuantity,
                MinQuantity = uIStoreCartDynamicKitComponent.MinQuantity,
                Name = uIStoreCartDynamicKitComponent.Name,
                Price = uIStoreCartDynamicKitComponent.Price,
                ProductBranchOfficeId = uIStoreCartDynamicKitComponent.ProductBranchOfficeId,
                ReferenceCode = uIStoreCartDynamicKitComponent.ReferenceCode,
                UnitMeasure = uIStoreCartDynamicKitComponent.UnitMeasure,
                RecordId = uIStoreCartDynamicKitComponent.RecordId,
                SupplierId = uIStoreCartDynamicKitComponent.SupplierId,
            };
        }

        /// <summary>
        /// Builds the kit header and its component list. Callers must check DynamicKit for null
        /// first, as MapToKitProduct does.
        /// </summary>
        private static StoreCartDynamicKitDTO MapToStoreCartDynamicKit(UIStoreCartItemDTO productInformation)
        {
            // MaxQuantity comes from the cart item itself, not the kit; the fixed and optional
            // quantities and the observations come from DynamicKit.
            StoreCartDynamicKitDTO storeCartDynamicKitDTO = new StoreCartDynamicKitDTO()
            {
                FixedQuantity = productInformation.DynamicKit.FixedQuantity,
                OptionalQuantity = productInformation.DynamicKit.OptionalQuantity,
                Observations = productInformation.DynamicKit.Observations,
                MaxQuantity = productInformation.MaxQuantity
            };

            // The method group maps each component in order, and an empty component list gives an
            // empty, non-null list.
            List<StoreCartDynamicKitComponentDTO> storeCartDynamicKitComponentDTOs =
                productInformation.DynamicKit.DynamicKitComponents.Select(MapToStoreCartDynamicKitComponent).ToList();

            storeCartDynamicKitDTO.DynamicKitComponents = storeCartDynamicKitComponentDTOs;

            return storeCartDynamicKitDTO;
        }

        /// <summary>
        /// Writes an order's subtotals into an existing cart in place and returns nothing. Four
        /// amount and display pairs are overwritten; the other formatted fields, including
        /// TotalSavingsShoppingClubFormatted, keep their current values.
        /// </summary>
        public static void MapSubtotals(this OrderSubtotalsDTO orderSubtotals, ShoppingCart shoppingCart)
        {
            // The subtotal due to prices becomes the products total.
            shoppingCart.TotalProductsPrice = orderSubtotals.SubtotalProductsDueToPrices;
            shoppingCart.TotalProductsPriceFormatted = orderSubtotals.SubtotalProductsDueToPricesFormatted;
            // The gross subtotal by products becomes SubTotal.
            shoppingCart.SubTotal = orderSubtotals.SubtotalGrossByProducts;
            shoppingCart.SubTotalFormatted = orderSubtotals.SubtotalGrossByProductsFormatted;
            // The order total becomes the cart's Total.
            shoppingCart.Total = orderSubtotals.TotalOrder;
            shoppingCart.TotalFormatted = orderSubtotals.TotalOrderFormatted;
            // The product discount subtotal becomes the cart's TotalDiscount.
            shoppingCart.TotalDiscount = orderSubtotals.SubtotalProductDiscounts;
            shoppingCart.TotalDiscountFormatted = orderSubtotals.SubtotalProductDiscountsFormatted;
        }

        /// <summary>
        /// Attaches user-facing messages to the cart. The extension sits on the message list, so
        /// the call reads from the returned data toward the cart.
        /// </summary>
        public static void MapUserMessages(this List<StoreCartUiUserMessageDTO> uIMessageUserCollection,
      ShoppingCart shoppingCart)
        {
            // Assigns the list reference itself, so later changes to that list show up on the
            // cart, and a null list leaves UIMessageUserCollection null.
            shoppingCart.UIMessageUserCollection = uIMessageUserCollection;
        }
    }
}
