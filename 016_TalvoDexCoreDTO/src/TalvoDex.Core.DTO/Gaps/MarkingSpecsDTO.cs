/*
 * A marking spec linked to a specs type, with an IsDeleted flag.
 */
namespace TalvoDex.Core.DTO
{
    public class MarkingSpecsDTO
    {
        public Guid SpecsTypeId { get; set; }
        public bool IsDeleted { get; set; }
    }
}
