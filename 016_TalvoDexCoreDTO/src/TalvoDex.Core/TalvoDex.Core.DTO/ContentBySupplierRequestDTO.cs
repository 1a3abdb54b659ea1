/*
 * Query request for ContentBySupplierDTO keyed by an item Id, a branch office Guid, a category
 * Guid and an Account. The Guids are non-nullable and read as Guid.Empty when unset.
 */
using System;
using Evmeria.Core.Api;
using TalvoDex.Core.DTO.Entity;

namespace TalvoDex.Core.DTO
{
    public class ContentBySupplierRequestDTO : QueryRequest<ContentBySupplierDTO>
    {
        public Guid Id { get; set; }
        public Guid BranchOfficeId { get; set; }
        public Guid ContentBySupplierCategoryId { get; set; }
        public Account Account { get; set; }
    }
}
