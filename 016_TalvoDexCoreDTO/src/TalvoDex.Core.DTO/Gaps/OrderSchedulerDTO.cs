/*
 * Scheduler entry holding a Guid id and a name; OrderDTO holds one such instance.
 */
namespace TalvoDex.Core.DTO
{
    public class OrderSchedulerDTO
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
