/*
 * Builds a single group store cart request from a client-side shopping cart and its
 * per-distributor checkout selections. One static method copies cart identity, customer data and
 * items, and projects each checkout entry into coupon, payment and discount lists keyed by
 * distributor reference code. The mapping mode decides how much is sent. Non-payment mode blanks
 * marking images and messages and omits policies, audit and dispatch data. Payment mode fills
 * those in and swaps in a payment list that carries card and redirect details.
 */
using Evmeria.Core.Extensions;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalvoDex.Mobile.Mapper
{
    public static class StoreCartGroupValidationsMapper
    {
        /// <summary>
        /// Both shoppingCart and checkoutInformationCollection are dereferenced without checks, so
        /// neither may be null. Each cart item needs a Product, and each kit component item needs a
        /// DynamicKitComponent.
        /// </summary>
        public static GroupStoreCartDTO MapToGroupStoreCart(ShoppingCart shoppingCart, CheckoutInformationUICollection checkoutInformationCollection,
                                                            MapToStoreCartEnum mapToStoreCartType, bool showPromotionUIMessages = true)
        {
            // The distributor lists hold one entry per checkout entry, in the same order. For
            // example, two distributors give two coupon, two payment and two discount entries.
            // ItemCollection becomes null when shoppingCart.Items is null. Components becomes null
            // when an item has no kit or no kit items. Markings is null when the cart has no
            // marking collection. Otherwise each item's markings are those whose
            // ProductBranchOfficeId equals the item's product Id. Outside Payment mode,
            // ImageContentBase64 and Message are sent as empty strings. IsText still reflects the
            // real message, so the marking flags survive without the payload.
            var groupStoreCart = new GroupStoreCartDTO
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
                CouponDataCollection = new List<DistributorCouponInformationDTO>(checkoutInformationCollection.Select(i => new DistributorCouponInformationDTO()
                {
                    DistributorReferenceCode = i.DistributorReferenceCode,
                    CouponDiscountCode = i.CouponDiscountCode,
                    CouponId = i.CouponId
                })),
                PaymentDataCollection = new List<DistributorPaymentInformationDTO>(checkoutInformationCollection.Select(i => new DistributorPaymentInformationDTO
                {
                    DistributorReferenceCode = i.DistributorReferenceCode,
                    PaymentMethodCode = i.SelectedPaymentMethod?.PurchaseAvailablePaymentMethod.InternalCode,
                    PaymentMethod = (PaymentMethodType)(i.SelectedPaymentMethod?.PurchaseAvailablePaymentMethod.PaymentMethodType ?? default)

                })),
                DiscountDataCollection = new List<DistributorDiscountsAppliedToOrderDTO>(checkoutInformationCollection.Select(i => new DistributorDiscountsAppliedToOrderDTO()
                {
                    DistributorReferenceCode = i.DistributorReferenceCode,
                    GiftBonus = i.GiftBonusValue,
                    PositiveBalance = i.PositiveBalanceValue
                })),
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
                    Markings = shoppingCart.MarkingPurchaseCollection?.Where(m => m.ProductBranchOfficeId.Equals(i.Product.Id))
                                                                        .Select(m => new StoreCartMarkingDTO
                                                                        {

                                                                            ImageContentBase64 = mapToStoreCartType.Equals(MapToStoreCartEnum.Payment) ? m.ImageContentBase64 : string.Empty,
                                                                            IsImage = m.Image,
                                                                            IsText = m.Message.IsNotNullOrWhiteSpace(),
                                                                            MarkingPositionId = m.MarkingPositionId,
                                                                            MarkingTypeId = m.MarkingTypeId,
                                                                            ProductBranchOfficeId = m.ProductBranchOfficeId,
                                                                            Quantity = m.Quantity,
                                                                            InternalId = m.Id,
                                                                            Message = mapToStoreCartType.Equals(MapToStoreCartEnum.Payment) ? m.Message : string.Empty
                                                                        }).ToList()
                }).ToList()
            };

            // Only the Payment mode adds acceptance policies, audit details and dispatch data. In
            // any other mode these properties keep whatever the DTO initialises them to.
            if (mapToStoreCartType.Equals(MapToStoreCartEnum.Payment))
            {
                groupStoreCart.AcceptancePolicies = new StoreCartAcceptanPoliciesDTO
                {
                    AcceptancePoliciesId = shoppingCart.AcceptancePoliciesId,
                    AcceptCreditTerms = shoppingCart.AcceptCreditTerms
                };
                // Device and network details are copied straight from the cart for the final order
                // request. They are not read or checked here.
                groupStoreCart.AuditInformation = new StoreCartAuditInformationDTO
                {
                    ClientIPAddress = shoppingCart.ClientIPAddress,
                    DeviceAddress = shoppingCart.DeviceAddress,
                    OperatingSystem = shoppingCart.OperatingSystem,
                    SystemVersion = shoppingCart.SystemVersion,
                    DeviceInformation = shoppingCart.DeviceInformation
                };
                // One dispatch entry is made per checkout entry. SchedulerId and SchedulerName are
                // null when no order scheduler was selected.
                groupStoreCart.DispatchDataCollection = new List<DistributorDispatchInformationDTO>(checkoutInformationCollection.
                                                                    Select(i => new DistributorDispatchInformationDTO
                                                                    {
                                                                        DistributorReferenceCode = i.DistributorReferenceCode,
                                                                        Notes = i.Notes,
                                                                        SchedulerId = i.SelectedOrderScheduler?.Id,
                                                                        SchedulerName = i.SelectedOrderScheduler?.Name
                                                                    }));
                // This replaces the payment list built above with one that also carries card and
                // redirect data. When no payment method is selected, PaymentMethodCode is null and
                // PaymentMethod falls back to PaymentMethodType's zero value. When no card is
                // selected, the card type, number and token are null and CreditCardInstallments is
                // 0.
                groupStoreCart.PaymentDataCollection = new List<DistributorPaymentInformationDTO>(checkoutInformationCollection.Select(i => new DistributorPaymentInformationDTO
                {
                    DistributorReferenceCode = i.DistributorReferenceCode,
                    PaymentMethodCode = i.SelectedPaymentMethod?.PurchaseAvailablePaymentMethod.InternalCode,
                    PaymentMethod = (PaymentMethodType)(i.SelectedPaymentMethod?.PurchaseAvailablePaymentMethod.PaymentMethodType ?? default),
                    CreditCardType = i.SelectedCreditCard?.CardInfo.CardType,
                    CreditCardNumber = i.SelectedCreditCard?.CardInfo.CardNumber,
                    CreditCardToken = i.SelectedCreditCard?.CardInfo.CardToken,
                    CreditCardInstallments = i.SelectedCreditCard?.CreditCardInstallments ?? 0,
                    SuccessUrl = i.SuccessUrl,
                    FailureUrl = i.FailureUrl
                }));
            }

            // ApplyPromotion is set to true on every result; only ShowPromotionUIMessage depends
            // on the caller.
            return groupStoreCart;
        }

    }
}
