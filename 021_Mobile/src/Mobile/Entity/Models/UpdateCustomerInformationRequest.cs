/*
 * Update request that carries only the user's id.
 */
using System;

namespace TalvoDex.Mobile.Entity
{
    public class UpdateCustomerInformationRequest
    {
        public Guid UserId { get; set; }
    }
}
