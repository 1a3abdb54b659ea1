/*
 * Describes an application option by label, image and navigation target; SubItems nests child
 * options and Type holds its type as text.
 */
namespace TalvoDex.Mobile.Entity
{
    public class ApplicationOption
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public string ImageSource { get; set; }
        public string NavigateTo { get; set; }
        public ApplicationOptionCollection SubItems { get; set; }
        public string Type { get; set; }
        public bool Enabled { get; set; }
    }
}
