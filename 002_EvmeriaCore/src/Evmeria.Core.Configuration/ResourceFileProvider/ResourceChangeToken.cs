/*
 * A change token that never reports a change and never registers a callback, so embedded resources
 * are treated as fixed content.
 */
using Microsoft.Extensions.Primitives;
using System;


namespace Evmeria.Core.Configuration
{
    public class ResourceChangeToken : IChangeToken
    {
        public IDisposable RegisterChangeCallback(Action<object> callback, object state)
        {
            return null;
        }
        public bool HasChanged => false;
        public bool ActiveChangeCallbacks => false;
    }
}
