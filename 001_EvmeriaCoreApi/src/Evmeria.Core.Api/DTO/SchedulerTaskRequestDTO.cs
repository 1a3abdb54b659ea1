/*
 * Query request typed to SchedulerTaskDTO, with no members of its own.
 */
using Evmeria.Core.Api.DTO.Entity;

namespace Evmeria.Core.Api.DTO
{
    public class SchedulerTaskRequestDTO : QueryRequest<SchedulerTaskDTO>
    {
    }
}
