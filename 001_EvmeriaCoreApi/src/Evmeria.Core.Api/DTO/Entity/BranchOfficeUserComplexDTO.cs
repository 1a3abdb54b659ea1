/*
 * Links one user to one branch office under a system definition, holding the three ids and the
 * matching nested complex objects.
 */
using System;

namespace Evmeria.Core.Api.DTO.Entity
{
    public class BranchOfficeUserComplexDTO
    {
        public Guid Id { get; set; }
        public Guid UserId { get; set; }
        public Guid BranchOfficeId { get; set; }
        public bool IsDeleted { get; set; }
        public Guid SystemDefId { get; set; }
        /// <summary>
        /// BranchOffice lists these link records in turn, so a filled graph can loop back on
        /// itself.
        /// </summary>
        public BranchOfficeComplexDTO BranchOffice { get; set; }
        public SystemDefComplexDTO SystemDef { get; set; }
        public UserComplexDTO User { get; set; }
    }
}
