/*
 * Menu behaviours numbered 0 to 16 in declared order; only the first nine carry a Description,
 * each equal to the member name.
 */
using System.ComponentModel;

namespace TalvoDex.Core.Shared.Enums
{
    public enum MenuSpecificBehaviourEnum
    {
        /// <summary>
        /// Jalleno to Samsung hold 0 to 3, the same numbers as in AllianceType.
        /// </summary>
        [Description("Jalleno")]
        Jalleno,
        [Description("Moviired")]
        Moviired,
        [Description("OffCorss")]
        OffCorss,
        [Description("Samsung")]
        Samsung,
        [Description("ExternalUrl")]
        ExternalUrl,
        [Description("Ally")]
        Ally,
        [Description("Unknown")]
        Unknown,
        [Description("None")]
        None,
        [Description("BackendCallback")]
        BackendCallback,
        Alliance,
        ContentCategory,
        SubCategory,
        ContentSubCategory,
        Content,
        Product,
        ManufacturerDepartment,
        DefaultDisplayItemInSubmenu
    }
}
