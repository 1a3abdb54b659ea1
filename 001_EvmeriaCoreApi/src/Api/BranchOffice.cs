namespace Evmeria.Core.Api
{
    public class BranchOffice
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string AlternativeName { get; set; }

        /// <summary>The name shown to the user: the alternative name when there is one (as BranchOfficeDisplayNameConverter shows it).</summary>
        public string DisplayName => string.IsNullOrWhiteSpace(AlternativeName) ? Name : AlternativeName;
    }
}
