/*
 * Customer classification record with a code, name, description and an IsDeleted flag.
 */
using System;

namespace TalvoDex.Core.DTO.Entity
{
    public class CustomerClassificationDTO
    {
        public Guid Id { get; set; }
        
        public string Code { get; set; }
        
        public string Name { get; set; }
        
        public string Description { get; set; }
        
        public bool IsDeleted { get; set; }
    }
}
