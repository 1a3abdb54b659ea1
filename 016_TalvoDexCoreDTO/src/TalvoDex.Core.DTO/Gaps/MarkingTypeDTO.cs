/*
 * Plain data holder for a marking type: a Guid id, an internal code and the mark text.
 */
namespace TalvoDex.Core.DTO
{
    public class MarkingTypeDTO
    {
        public Guid Id { get; set; }
        public string InternalCode { get; set; }
        public string Mark { get; set; }
    }
}
