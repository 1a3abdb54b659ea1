/*
 * Collection response of ContentBySupplierSubCategoriesClassificationDTO items with no added
 * members.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class ContentBySupplierSubCategoriesClassificationCollectionResponseDTO : QueryCollectionResponse<ContentBySupplierSubCategoriesClassificationDTO>
    {
    }
}
