/*
 * Request type for store settings; it declares no parameters.
 */
namespace TalvoDex.Core.DTO
{
    public class UIStoreSettingRequestDTO
    {

    }
}
