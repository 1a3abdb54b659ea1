/*
 * Collection of image save requests, shaped as a query collection response.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class RegistrationImagesByRequestCollectionRequestDTO : QueryCollectionResponse<RegistrationImagesByRequestSaveChangesRequestDTO>
    {

    }
}
