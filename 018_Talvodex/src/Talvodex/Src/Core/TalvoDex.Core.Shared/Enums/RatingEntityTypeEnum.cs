/*
 * Rated entity kinds: Seller is 0, Transporter is 1, and Order is an alias of Transporter.
 */
using TalvoDex.Core.Shared.Attributes;

namespace TalvoDex.Core.Shared.Enums
{
    public enum RatingEntityTypeEnum
    {
        [RatingEntityType("SellerId", true, false, "Asesor")]
        Seller = 0,
        [RatingEntityType("OrderReferenceCode", false, true, "Transportador")]
        Transporter,
        Order = Transporter
    }
}
