/*
 * Identifies a scheduled task by id, system definition, name and status for a scheduler operation.
 */
using Evmeria.Core.Api.Enums;
using System;

namespace Evmeria.Core.Api
{
    public class SchedulerTaskRequest
    {
        public Guid Id { get; set; }
        public Guid SystemDefId { get; set; }
        public string Name { get; set; }
        public ScheduledTaskState Status { get; set; }
    }
}
