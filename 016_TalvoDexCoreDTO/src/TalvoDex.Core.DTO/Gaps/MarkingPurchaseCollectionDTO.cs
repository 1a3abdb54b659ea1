/*
 * A list of marking purchases under its own type name.
 */
namespace TalvoDex.Core.DTO
{
    public class MarkingPurchaseCollectionDTO : List<MarkingPurchaseDTO>
    {
    }
}
