/*
 * Holds the chosen dispatch scheduler and delivery notes for a cart; SchedulerId is Guid.Empty
 * when none is chosen.
 */
using Evmeria.Core.Api;
using System;

namespace TalvoDex.Core.DTO
{
    public class StoreCartDispatchInformationDTO
    {
        public Guid SchedulerId { get; set; }

        public string SchedulerName { get; set; }

        public string Notes { get; set; }

        public StoreCartDispatchInformationDTO() { }
    }
}
