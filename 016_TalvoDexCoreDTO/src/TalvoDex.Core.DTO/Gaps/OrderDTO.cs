/*
 * Order payload that gathers the cart items, the chosen scheduler, the payment method and card
 * data, device details, the coupon and the monetary adjustments into one flat object. Items starts
 * as an empty collection. The nullable Guid and bool fields let a caller leave the acceptance and
 * coupon choices unset instead of defaulting them.
 */
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.DTO
{
    public class OrderDTO
    {
        /// <summary>
        /// Created empty, so a lookup such as Items[productId] on a fresh order returns null
        /// instead of throwing on a null list.
        /// </summary>
        public OrderItemCollectionDTO Items { get; set; } = new OrderItemCollectionDTO();
        public OrderSchedulerDTO OrderSchedulerDTO { get; set; }
        public PaymentMethodType PaymentMethod { get; set; }
        /// <summary>
        /// Nullable, so "no acceptance policy chosen" stays distinct from Guid.Empty.
        /// </summary>
        public Guid? AcceptancePoliciesId { get; set; }
        public bool? AcceptCreditTerms { get; set; }
        public string ClientIPAddress { get; set; }
        public string DeviceAddress { get; set; }
        public string OperatingSystem { get; set; }
        public string SystemVersion { get; set; }
        public string DeviceInformation { get; set; }
        public string Notes { get; set; }
        public int CreditCardInstallments { get; set; }
        public string CreditCardNumber { get; set; }
        public string CreditCardToken { get; set; }
        public string CreditCardType { get; set; }
        public string SuccessUrl { get; set; }
        public string FailureUrl { get; set; }
        public Guid Id { get; set; }
        public string ClientCartId { get; set; }
        public Guid UserId { get; set; }
        public Guid BranchOfficeId { get; set; }
        public Guid BusinessUnitId { get; set; }
        public Guid CustomerAddressId { get; set; }
        public string CustomerReferenceCode { get; set; }
        public string CouponDiscountCode { get; set; }
        public Guid? CouponId { get; set; }
        public string PaymentMethodCode { get; set; }
        public decimal PositiveBalance { get; set; }
        public decimal GiftBonusValue { get; set; }
        public decimal MarkingValue { get; set; }
        public decimal EarlyPaymentTotalAmount { get; set; }
        public string ClientImei { get; set; }
    }
}
