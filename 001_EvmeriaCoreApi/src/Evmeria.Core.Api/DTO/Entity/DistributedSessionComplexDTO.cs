/*
 * Holds one stored session entry: a string key, an opaque byte payload and its expiry timing.
 */
using System;
using System.Reflection.Metadata;

namespace Evmeria.Core.Api.DTO.Entity
{
    public class DistributedSessionComplexDTO
    {
        public string Id { get; set; }
        public byte[] Value { get; set; }
        public DateTimeOffset ExpiresAtTime { get; set; }
        /// <summary>
        /// This value is counted in whole seconds and is nullable, unlike ExpiresAtTime.
        /// </summary>
        public long? SlidingExpirationInSeconds { get; set; }
        public DateTimeOffset? AbsoluteExpiration { get; set; }
    }
}
