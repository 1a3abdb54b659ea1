/*
 * Event argument type that carries no data beyond what EventArgs provides.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class CartLoadCacheEventArgs: EventArgs
    {
    }
}
