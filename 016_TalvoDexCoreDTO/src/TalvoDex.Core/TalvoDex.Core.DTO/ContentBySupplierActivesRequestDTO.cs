/*
 * Standalone request, not derived from QueryRequest, that pairs a branch office Guid with an
 * Account.
 */
using System;
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class ContentBySupplierActivesRequestDTO
    {
        public Guid BranchOfficeId { get; set; }
        public Account Account { get; set; }
    }
}
