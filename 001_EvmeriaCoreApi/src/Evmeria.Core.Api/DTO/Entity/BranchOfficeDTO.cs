/*
 * Flat form of a branch office, holding names, identification and a deletion flag, with the parent
 * office given both as an id and as a nested object.
 */
using System;

namespace Evmeria.Core.Api.DTO.Entity
{
    public class BranchOfficeDTO
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Identification { get; set; }
        public Guid OfficeId { get; set; }
        public bool IsDeleted { get; set; }
        public string AlternativeName { get; set; }
        /// <summary>
        /// Nothing in this class keeps Office in step with OfficeId.
        /// </summary>
        public OfficeDTO Office { get; set; }
    }
}
