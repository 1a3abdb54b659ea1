using System.ComponentModel;

namespace TalvoDex.Core.Shared.Attributes
{
    public class UserRestrictionAttribute : DescriptionAttribute
    {
        public UserRestrictionAttribute() : this(string.Empty, string.Empty, string.Empty, string.Empty) { }
        public UserRestrictionAttribute(string name, string code, string descritionES, string descriptionEN) : base(descriptionEN)
        {
            Name = name;
            Code = code;
            DescritionES = descritionES;
        }

        public string Name { get; private set; }
        public string Code { get; private set; }
        public string DescritionES { get; private set; }
    }
}
