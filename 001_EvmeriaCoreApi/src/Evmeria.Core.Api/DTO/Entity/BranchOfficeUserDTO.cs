/*
 * Links a user, a branch office and a system definition, giving each both as an id and as its
 * plain DTO.
 */
using System;

namespace Evmeria.Core.Api.DTO.Entity
{
    public class BranchOfficeUserDTO
    {
        public Guid Id { get; set; }
        public Guid UserId { get; set; }
        public Guid BranchOfficeId { get; set; }
        public bool IsDeleted { get; set; }
        public Guid SystemDefId { get; set; }
        public BranchOfficeDTO BranchOffice { get; set; }
        public SystemDefDTO SystemDef { get; set; }
        public UserDTO User { get; set; }
    }
}
