namespace TalvoDex.Core.DTO
{
    /// <summary>
    /// An option card of a menu (a category, a manufacturer...), with the cards under it.
    /// </summary>
    public class PlatformOptionCardDTO
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string NameToDisplay { get; set; }
        public string ImageFullPath { get; set; }
        public Guid SourceId { get; set; }
        public string SourceType { get; set; }
        public string SourceBase { get; set; }
        public string Behaviour { get; set; }
        public List<PlatformOptionCardDTO> Items { get; set; } = new List<PlatformOptionCardDTO>();
    }
}
