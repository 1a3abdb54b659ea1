/*
 * Holds one notification for a customer: its type, read flag, raw byte content, optional
 * referenced and expiry dates, and two free string fields.
 */
using System;

namespace TalvoDex.Core.DTO.Entity
{
    /// <summary>
    /// Notificaciones por cliente
    /// </summary>
    public class NotificationsByCustomerDTO
    {
        public Guid Id { get; set; }
        
        public Guid CustomerId { get; set; }
        
        public string Type { get; set; }
        
        public bool IsReaded { get; set; }
        
        /// <summary>
        /// Content is a byte array, so any text it carries has to be encoded and decoded by the
        /// code that uses this object.
        /// </summary>
        public byte[] Content { get; set; }
        
        public DateTime? ReferencedDate { get; set; }
        
        public string Extra1 { get; set; }
        
        public string Extra2 { get; set; }
        
        public DateTime? ExpiresOn { get; set; }
        
        public bool IsDeleted { get; set; }
    }
}
