/*
 * Scheduled task priorities from Low (0, the default) to High (2).
 */
namespace Evmeria.Core.Shared.Enums;

public enum ScheduledTaskPriority
{
    Low,
    Medium,
    High
}
