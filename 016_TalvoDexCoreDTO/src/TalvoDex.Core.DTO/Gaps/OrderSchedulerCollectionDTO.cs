/*
 * List of OrderSchedulerDTO entries with no behaviour added to List<T>.
 */
namespace TalvoDex.Core.DTO
{
    public class OrderSchedulerCollectionDTO : List<OrderSchedulerDTO>
    {
    }
}
