/*
 * Company identifier, name and deletion flag, without any related offices or users.
 */
using System;

namespace Evmeria.Core.Api.DTO.Entity
{
    public class CompanyDTO
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool IsDeleted { get; set; }
    }
}
