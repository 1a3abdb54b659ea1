/*
 * Holds a stored session record: its owner, system, creation and last-access times, a timeout
 * value and a perpetual flag, with no logic.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class SessionHistoricalDTO
    {

        public Guid Id { get; set; }
        public Guid UserId { get; set; }
        public Guid SystemDefId { get; set; }
        public string Username { get; set; } = null!;
        public DateTime CreatedAt { get; set; }
        public DateTime LastAccessDate { get; set; }
        public long TimeOut { get; set; }
        public bool Perpetual { get; set; }
    }
}
