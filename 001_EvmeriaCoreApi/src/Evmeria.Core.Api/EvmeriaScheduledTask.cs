/*
 * Defines what a scheduled task exposes: ids, text fields, a start and optional end date, a
 * payload of type TPayload, status and priority.
 */
using Evmeria.Core.Api.Enums;
using Evmeria.Core.Shared.Enums;

namespace Evmeria.Core.Api
{
    public interface IScheduledTask<TPayload>
    {
        Guid Id { get; set; }
        Guid SystemDefId { get; set; }
        string? Task { get; set; }
        string? Name { get; set; }
        string? Description { get; set; }
        DateTime StartDate { get; set; }
        DateTime? EndDate { get; set; }
        TPayload? Payload { get; set; }
        string? Message { get; set; }
        string? Extra1 { get; set; }
        string? Extra2 { get; set; }
        string? Extra3 { get; set; }
        /// <summary>
        /// ScheduledTaskState is a flags enum with no zero member, so an unset Status of 0 names no
        /// state.
        /// </summary>
        ScheduledTaskState Status { get; set; }
        ScheduledTaskPriority Priority { get; set; }
    }
}
