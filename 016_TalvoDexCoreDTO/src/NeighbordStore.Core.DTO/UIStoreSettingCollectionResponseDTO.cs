/*
 * Collection response carrying UIStoreSettingDTO key/value entries; it adds no members.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class UIStoreSettingCollectionResponseDTO : QueryCollectionResponse<UIStoreSettingDTO>
    {
    }
}
