/*
 * A marking specs type: its identifier, title and IsDeleted flag.
 */
namespace TalvoDex.Core.DTO
{
    public class MarkingSpecsTypeDTO
    {
        public Guid Id { get; set; }
        public string Title { get; set; }
        public bool IsDeleted { get; set; }
    }
}
