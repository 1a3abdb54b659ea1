/*
 * Store menu bar item kinds, Department 0 to Alliance 4; the Description of Alliance reads
 * Departamento de Alianzas.
 */
using Evmeria.Core.Configuration;
using System.ComponentModel;

namespace TalvoDex.Core.Shared.Enums
{
    public enum StoreMenuBarItemType
    {
        [Description("Departamento")]
        Department = 0,
        [Description("Ally")]
        Ally,
        [Description("Friend")]
        Friend,
        [Description("Benefit")]
        Benefit,
        [Description("Departamento de Alianzas")]
        Alliance
    }
}
