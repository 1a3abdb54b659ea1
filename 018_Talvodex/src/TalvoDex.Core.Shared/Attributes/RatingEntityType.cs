/*
 * Records, for a rated entity, its name, the entity being scored, and whether a rating can be
 * edited or must be unique. No description reaches the base, so Description keeps its default
 * value.
 */
using System.ComponentModel;
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.Shared.Attributes
{
    public class RatingEntityTypeAttribute : DescriptionAttribute
    {
        public RatingEntityTypeAttribute() : this(string.Empty, false, false, string.Empty) { }
        public RatingEntityTypeAttribute(string entity, bool isEditable, bool isUnique, string entityScored)
        {
            Entity = entity;
            IsEditable = isEditable;
            IsUnique = isUnique;
            EntityScored = entityScored;
        }

        public string Entity { get; private set; }        
        public bool IsEditable { get; private set; }
        public bool IsUnique { get; private set; }
        public string EntityScored { get; private set; }
    }
}
