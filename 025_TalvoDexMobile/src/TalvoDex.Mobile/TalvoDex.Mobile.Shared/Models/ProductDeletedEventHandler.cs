/*
 * Declares a handler signature that receives FavoriteListProductDeletedEventArgs and returns
 * nothing.
 */
using TalvoDex.Core.Shared;

namespace TalvoDex.Mobile.Shared.Models
{
    public delegate void ProductDeletedEventHandler(FavoriteListProductDeletedEventArgs productDeletedEventArgs);
}
