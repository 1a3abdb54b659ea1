/*
 * Plain request naming a category, a branch office and an Account; it does not derive from
 * QueryRequest.
 */
using System;
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class ContentBySupplierSubCategoriesClassificationRequestDTO
    {
        public Guid ContentBySupplierCategoryId { get; set; }
        public Guid BranchOfficeId { get; set; }
        public Account Account { get; set; }
    }
}
