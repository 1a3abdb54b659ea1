/*
 * Collection response whose items are ContentBySupplierCardDTO cards; it adds no members.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class ContentBySupplierActivesCollectionResponseDTO : QueryCollectionResponse<ContentBySupplierCardDTO>
    {
    }
}
