/*
 * Handler signature for navigation notifications, carrying the sender and NavigatingArgs.
 */
namespace Evmeria.Mobile.Core
{
    public delegate void NavigatingDelegate(object sender, NavigatingArgs navigatingArgs);
}
