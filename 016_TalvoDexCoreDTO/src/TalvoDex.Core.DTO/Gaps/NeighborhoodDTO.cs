/*
 * Plain neighborhood record holding a Guid id, a code, a name and the Guid of its city.
 */
namespace TalvoDex.Core.DTO
{
    public class NeighborhoodDTO
    {
        public Guid Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public Guid CityId { get; set; }
    }
}
