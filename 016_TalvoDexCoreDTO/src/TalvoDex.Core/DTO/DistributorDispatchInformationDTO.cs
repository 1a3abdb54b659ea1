/*
 * Dispatch choice for one distributor: its reference code, an optional scheduler id and name, and
 * free-text notes.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class DistributorDispatchInformationDTO
    {
        public string DistributorReferenceCode { get; set; }
        public Guid? SchedulerId { get; set; }
        public string SchedulerName { get; set; }
        public string Notes { get; set; }
    }
}
