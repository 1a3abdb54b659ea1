/*
 * Adds nothing to BannerPopUpDTO and serves as the item type of
 * BannerPopUpSpecificPopUpResponseDTO.
 */
using TalvoDex.Core.DTO.Entity;

namespace TalvoDex.Core.DTO
{
    public class BannerPopUpSpecificPopUpDTO : BannerPopUpDTO
    {
    }
}
