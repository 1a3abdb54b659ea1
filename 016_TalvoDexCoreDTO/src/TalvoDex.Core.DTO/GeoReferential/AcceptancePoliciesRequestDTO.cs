/*
 * Query request typed on AcceptancePoliciesDTO that adds no filters of its own.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class AcceptancePoliciesRequestDTO : QueryRequest<AcceptancePoliciesDTO>
    {
        #region constructor
        public AcceptancePoliciesRequestDTO()
        {

        }
        #endregion
    }
}
