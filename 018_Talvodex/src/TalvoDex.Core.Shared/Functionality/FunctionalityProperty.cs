namespace TalvoDex.Core.Shared.Functionality
{
    /// <summary>
    /// A platform functionality (module) by name, with the value that switches it.
    /// </summary>
    public class FunctionalityProperty
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
