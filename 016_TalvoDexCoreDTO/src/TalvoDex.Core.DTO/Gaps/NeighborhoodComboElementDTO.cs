namespace TalvoDex.Core.DTO
{
    public class NeighborhoodComboElementDTO
    {
        /// <summary>The neighborhood's name, shown in the address controls' suggestion lists.</summary>
        public string Name { get; set; }
        public Guid Id { get; set; }
        public string Code { get; set; }
        public Guid CityId { get; set; }
        public bool RequiresUserDefinition { get; set; }
    }
}
