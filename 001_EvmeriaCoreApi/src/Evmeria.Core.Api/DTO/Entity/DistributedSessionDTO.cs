/*
 * Session cache entry with a key, raw value bytes, a required expiry instant, and optional sliding
 * and absolute expirations.
 */
using System;

namespace Evmeria.Core.Api.DTO.Entity
{
    public class DistributedSessionDTO
    {
        public string Id { get; set; }
        public byte[] Value { get; set; }
        public DateTimeOffset ExpiresAtTime { get; set; }
        public long? SlidingExpirationInSeconds { get; set; }
        public DateTimeOffset? AbsoluteExpiration { get; set; }
    }
}
