/*
 * A marking position: its identifier plus its position text.
 */
namespace TalvoDex.Core.DTO
{
    public class MarkingPositionDTO
    {
        public Guid Id { get; set; }
        public string Position { get; set; }
    }
}
