/*
 * Pairs a validation result with the identifier of the user checked.
 */
using System;

namespace TalvoDex.Mobile.Entity
{
    public class ConsultingUserValidate
    {
        public bool Validated { get; set; }
        public Guid UserId { get; set; }
    }
}
