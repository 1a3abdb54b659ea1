/*
 * State and city stored for a user who is not registered.
 */
using TalvoDex.Core.DTO;

namespace TalvoDex.Mobile.Entity
{
    public class UnregisteredUserLocation
    {
        public StateDTO State { get; set; }
        public CityDTO City { get; set; }
    }
}
