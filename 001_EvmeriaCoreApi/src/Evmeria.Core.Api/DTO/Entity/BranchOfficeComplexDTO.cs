/*
 * Describes a branch office with its names, identification and parent office id. It also carries
 * navigation to that office, to its branch-user link records and to its users.
 */
using System;
using System.Collections.Generic;

namespace Evmeria.Core.Api.DTO.Entity
{
    public class BranchOfficeComplexDTO
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Identification { get; set; }
        public Guid OfficeId { get; set; }
        public bool IsDeleted { get; set; }
        public string AlternativeName { get; set; }
        public OfficeComplexDTO Office { get; set; }
        /// <summary>
        /// Both get-only collections start as empty lists, so a new instance has non-null
        /// collections that callers fill with Add instead of replacing.
        /// </summary>
        public ICollection<BranchOfficeUserComplexDTO> BranchOfficeUsers { get; } = new List<BranchOfficeUserComplexDTO>();
        public ICollection<UserComplexDTO> Users { get; } = new List<UserComplexDTO>();
    }
}
