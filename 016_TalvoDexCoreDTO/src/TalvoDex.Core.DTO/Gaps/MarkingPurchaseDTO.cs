/*
 * One marking purchase: product branch office, quantity, unit value and cost, and a message. It
 * also holds an optional image sent as Base64 text with its name and size, plus position, type and
 * customer address.
 */
namespace TalvoDex.Core.DTO
{
    public class MarkingPurchaseDTO
    {
        public Guid Id { get; set; }
        public Guid ProductBranchOfficeId { get; set; }
        public int Quantity { get; set; }
        public decimal MarkingUnitValue { get; set; }
        public decimal MarkingCost { get; set; }
        public string ImageContentBase64 { get; set; }
        public bool Image { get; set; }
        public string Message { get; set; }
        public Guid MarkingPositionId { get; set; }
        public Guid MarkingTypeId { get; set; }
        /// <summary>
        /// Ids and nested objects travel side by side, and nothing in this class keeps them in
        /// step.
        /// </summary>
        public MarkingTypeDTO MarkingType { get; set; }
        public MarkingPositionDTO MarkingPosition { get; set; }
        public string ImageName { get; set; }
        public long ImageSize { get; set; }
        public Guid CustomerAddressId { get; set; }
    }
}
