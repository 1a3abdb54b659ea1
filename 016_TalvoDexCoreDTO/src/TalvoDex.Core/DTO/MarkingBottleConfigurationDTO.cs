/*
 * Marking configuration for a bottle, made of per-type position lists. The outer list starts
 * empty.
 */
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class MarkingBottleConfigurationDTO
    {
        #region Properties
        public List<MarkingBottleConfigurationBase> MarkingTypeCollection { get; set; } = new List<MarkingBottleConfigurationBase>();
        #endregion
    }
}
