/*
 * Records a cart's acceptance of credit terms and policies; both values are nullable, so null can
 * mean "no answer given", kept apart from false or a real id.
 */
using Evmeria.Core.Api;
using System;

namespace TalvoDex.Core.DTO
{
    public class StoreCartAcceptanPoliciesDTO
    {
        public Nullable<bool> AcceptCreditTerms { get; set; }

        public Nullable<Guid> AcceptancePoliciesId { get; set; }

        public StoreCartAcceptanPoliciesDTO() { }
    }
}
