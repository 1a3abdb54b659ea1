/*
 * EF Core entity that stores one record as a string Payload, labelled by EntityName and an
 * optional PayloadKey, with status text, nullable timestamps, a cache flag and three spare string
 * columns.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace Evmeria.Mobile.Core.Entity.Models
{
    /// <summary>
    /// Separate single-column indexes and a composite index let queries filter by name, by key, or
    /// by both.
    /// </summary>
    [Index(nameof(EntityName))]
    [Index(nameof(PayloadKey))]
    [Index(nameof(EntityName), nameof(PayloadKey))]
    public class LocalEntityBase 
    {
        /// <summary>
        /// The database-generated option means the key is produced when the row is added, so
        /// callers need not assign it.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)] 
        public Guid Id { get; set; }
        
        public string EntityName { get; set; }
        
        public string Payload { get; set; }
        
        public string? PayloadKey { get; set; }
        
        public bool IsCacheEnable { get; set; }
        
        public string? FieldsToSearch { get; set; }
        
        public string? Status { get; set; }
        
        public string? StatusMessage { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? ModifiedAt { get; set; }

        public string? Extra1 { get; set; }

        public string? Extra2 { get; set; }

        public string? Extra3 { get; set; }
    }
}
