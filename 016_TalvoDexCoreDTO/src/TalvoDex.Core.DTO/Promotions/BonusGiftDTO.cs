/*
 * Memberless type used as the generic item type for BonusGiftRequestDTO and BonusGiftResponseDTO.
 */
namespace TalvoDex.Core.DTO
{
    public class BonusGiftDTO
    {
    }
}
