namespace Evmeria.Core.Api
{
    public class BranchOffice
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string AlternativeName { get; set; }
    }
}
