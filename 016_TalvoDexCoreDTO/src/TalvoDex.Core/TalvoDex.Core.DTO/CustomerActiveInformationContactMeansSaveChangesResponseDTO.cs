/*
 * Response typed on the member-less contact-means DTO, so its payload carries no fields.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class CustomerActiveInformationContactMeansSaveChangesResponseDTO : QueryResponse<CustomerActiveInformationContactMeansDTO>
    {
    }
}
