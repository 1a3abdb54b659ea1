/*
 * Asynchronously returns the child collection for a platform option together with an error message
 * string, as a tuple.
 */
using System.Threading.Tasks;
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Services
{
    public interface IPlatformOptionService
    {
        Task<(PlatformOptionCollection PlatformOptionCollection, string ErrorMessage)> GetPlatformCollectionAsync(
            PlatformOption platformOption
        );
    }
}
