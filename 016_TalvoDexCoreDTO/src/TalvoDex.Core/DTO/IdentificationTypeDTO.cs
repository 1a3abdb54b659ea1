/*
 * Identification type record with an id, a reference code, a name, a description held in
 * Decription, and a deleted flag.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class IdentificationTypeDTO
    {
        #region Properties
        public Guid Id { get; set; }
        public string ReferenceCode { get; set; }
        public string Name { get; set; }
        public string Decription { get; set; }
        public bool IsDeleted { get; set; }
        #endregion
    }
}
