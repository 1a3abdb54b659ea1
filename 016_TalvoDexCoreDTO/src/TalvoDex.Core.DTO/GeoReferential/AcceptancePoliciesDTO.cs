/*
 * Acceptance policy text with its Id, customer group and IsDeleted flag. It is the item type for
 * AcceptancePoliciesRequestDTO and AcceptancePoliciesCollectionResponseDTO.
 */
using System;
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class AcceptancePoliciesDTO
    {
        #region Public properties

        public Guid Id { get; set; }

        public Boolean IsDeleted { get; set; }

        public string AcceptancePoliciesText { get; set; }

        public string CustomerGroup { get; set; }

        #endregion
        #region Public constructors

        public AcceptancePoliciesDTO()
        {

        }

        #endregion
    }
}
