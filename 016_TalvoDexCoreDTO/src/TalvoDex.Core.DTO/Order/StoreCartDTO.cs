/*
 * Carries a full cart as submitted for validation or calculation: order and user ids, promotion
 * switches, nested information blocks for policies, customer, coupon, audit, payment, dispatch and
 * discounts, plus the line items and cart-level markings. Every nested object and list is created
 * empty at construction, so a freshly built cart can be filled through chained property access
 * without null checks.
 */
using Evmeria.Core.Api;
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class StoreCartDTO
    {
        /// <summary>
        /// OrderId defaults to Guid.Empty until an order exists for this cart.
        /// </summary>
        public Guid OrderId { get; set; }
        public string ClientCartId { get; set; }
        public Guid UserId { get; set; }

        /// <summary>
        /// ApplyPromotion and ShowPromotionUIMessage are separate switches; one can be set without
        /// the other.
        /// </summary>
        public bool ApplyPromotion { get; set; }

        public bool ShowPromotionUIMessage { get; set; }

        public StoreCartAcceptanPoliciesDTO AcceptancePolicies { get; set; } = new StoreCartAcceptanPoliciesDTO();

        public StoreCartCustomerInformationDTO CustomerInformation { get; set; } = new StoreCartCustomerInformationDTO();

        public StoreCartCouponInformationDTO CouponInformation { get; set; } = new StoreCartCouponInformationDTO();

        public StoreCartAuditInformationDTO AuditInformation { get; set; } = new StoreCartAuditInformationDTO();

        public StoreCartPaymentInformationDTO PaymentInformation { get; set; } = new StoreCartPaymentInformationDTO();

        public List<StoreItemCartDTO> ItemCollection { get; set; } = new List<StoreItemCartDTO>();

        /// <summary>
        /// Cart-level markings, held apart from the Markings list on each StoreItemCartDTO in
        /// ItemCollection.
        /// </summary>
        public List<StoreCartMarkingDTO> StoreMarkingCollection { get; set; } = new List<StoreCartMarkingDTO>();

        public StoreCartDispatchInformationDTO StoreCartDispatchInformation { get; set; } = new StoreCartDispatchInformationDTO();

        /// <summary>
        /// Defaults to zero for both PositiveBalance and GiftBonus.
        /// </summary>
        public StoreCartDiscountsAppliedToOrderDTO StoreCartDiscountsAppliedToOrder { get; set; } = new StoreCartDiscountsAppliedToOrderDTO();
    }
}
