/*
 * Summary card for one order. It holds a Guid id and a long code, the branch office, distributor,
 * address, status and payment texts, and card details. Money values are given only as preformatted
 * strings, with the total offered both with and without the delivery cost.
 * AvailableCommandByUIModules starts as an empty list.
 */
namespace TalvoDex.Core.DTO
{
    public class OrderSummaryCardDTO
    {
        public Guid Id { get; set; }
        public long Code { get; set; }
        public string BranchOfficeName { get; set; }
        public string DistributorName { get; set; }
        public string CustomerAddress { get; set; }
        public string DateFormatted { get; set; }
        public string OrderStatusDescription { get; set; }
        public string PaymentMethodDescription { get; set; }
        /// <summary>
        /// A plain flag; nothing here derives it from CreditCardNumber or CreditCardType.
        /// </summary>
        public bool CreditCardInfoLabelVisible { get; set; }
        public string CreditCardNumber { get; set; }
        public string CreditCardType { get; set; }
        public string DeliveryPriceFormatted { get; set; }
        public string InvoiceValueFormatted { get; set; }
        public string TotalDiscountFormatted { get; set; }
        public string TotalOrderFormatted { get; set; }
        public string TotalOrderWithoutDeliveryCostFormatted { get; set; }
        public List<AvailableCommandByUIModuleSummaryDTO> AvailableCommandByUIModules { get; set; } = new();
    }
}
