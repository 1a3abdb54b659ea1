/*
 * A scheduler task record that carries only its identifier.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class SchedulerTaskDTO
    {
        public Guid Id { get; set; }
    }
}
