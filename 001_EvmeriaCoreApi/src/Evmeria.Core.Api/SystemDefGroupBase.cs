/*
 * Base for system definition groups. SystemDefGroupId is virtual and get-only, so it returns
 * Guid.Empty unless a subclass overrides it.
 */
using System;

namespace Evmeria.Core.Api
{
    public abstract class SystemDefGroupBase
    {
        public virtual System.Guid SystemDefGroupId { get; }
    }
}
