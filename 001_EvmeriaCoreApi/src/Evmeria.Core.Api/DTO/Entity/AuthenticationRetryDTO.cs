/*
 * Holds the same four fields as the complex variant: identifier, owning user, retry count and
 * deletion flag.
 */
using System;

namespace Evmeria.Core.Api.DTO.Entity
{
    public class AuthenticationRetryDTO
    {
        public Guid Id { get; set; }
        public Guid UserId { get; set; }
        public int RetryCount { get; set; }
        public bool IsDeleted { get; set; }
    }
}
