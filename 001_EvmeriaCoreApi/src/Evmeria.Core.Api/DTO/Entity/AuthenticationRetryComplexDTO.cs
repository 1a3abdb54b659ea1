/*
 * Carries a retry counter for one user, along with its own identifier and a deletion flag.
 */
using System;

namespace Evmeria.Core.Api.DTO.Entity
{
    public class AuthenticationRetryComplexDTO
    {
        public Guid Id { get; set; }
        public Guid UserId { get; set; }
        public int RetryCount { get; set; }
        public bool IsDeleted { get; set; }
    }
}
