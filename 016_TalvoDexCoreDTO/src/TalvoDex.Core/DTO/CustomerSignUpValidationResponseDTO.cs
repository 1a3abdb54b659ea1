/*
 * Sign-up validation outcome that extends ResponseBaseDTO. It returns the customer's email and
 * phone, the user id, a CIFIN response, whether the customer exists and is active, and the
 * activation result with its message.
 */
using OnlinePayments.Core.DTO;
using System;

namespace TalvoDex.Core.DTO
{
    public class CustomerSignUpValidationResponseDTO : ResponseBaseDTO
    {
        //Customer validation process

        public string CustomerEmail { get; set; }

        public string CustomerPhone { get; set; }

        public Guid UserId { get; set; }

        public CIFINResponseDTO CIFINResponse { get; set; }

        public bool Exists { get; set; }

        public bool Active { get; set; }

        public bool ActivationProcessSuccess { get; set; }

        public string ActivationProcessMessage { get; set; }
    }
}
