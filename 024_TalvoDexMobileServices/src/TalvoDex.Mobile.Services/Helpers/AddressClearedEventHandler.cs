/*
 * Handler type with no arguments and no result, raised when an address is cleared.
 */
namespace TalvoDex.Mobile.Services.Helpers
{
    public delegate void AddressClearedEventHandler();
}
