/*
 * Adds no members; gives ProductStoreBaseDTO a mobile-side type name.
 */
using TalvoDex.Core.DTO.Entity;
using TalvoDex.Core.DTO;
using Evmeria.Core.Extensions;

namespace TalvoDex.Mobile.Entity
{
    public class RelatedProductInformationUI : ProductStoreBaseDTO
    {
    }
}
