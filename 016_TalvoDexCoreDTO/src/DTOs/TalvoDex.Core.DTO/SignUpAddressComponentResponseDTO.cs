/*
 * Sign-up address response that adds the selectable street types to ResponseBaseDTO.
 */
namespace TalvoDex.Core.DTO
{
    public class SignUpAddressComponentResponseDTO : ResponseBaseDTO
    {
        /// <summary>
        /// Street types
        /// </summary>
        public IEnumerable<RoadTypeSelectionItemDTO> StreetTypes { get; set; }
    }
}
