/*
 * Carries a stored message record as plain settable data, with no logic, no validation and no
 * references to other records.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class MessageHistoricalDTO
    {
        public Guid Id { get; set; }
        public string? Content { get; set; }
        public string? SourcePlatformContent { get; set; }
        public string? SourceSystem { get; set; }
        public string? DestinationSystem { get; set; }
        public DateTime Date { get; set; }
        public short MessageType { get; set; }
        public string? Label { get; set; }
    }
}
