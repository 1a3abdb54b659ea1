/*
 * Menu item kinds with Spanish display descriptions, numbered implicitly from AllianceDepartment 0
 * to ProductDepartment 4.
 */
using System.ComponentModel;

namespace TalvoDex.Core.Shared.Enums
{
    public enum MenuItemType
    {
        [Description("Departamento de Alianzas")]
        AllianceDepartment,
        [Description("Alianza")]
        Alliance,
        [Description("Categoría de Contenido")]
        ContentCategory,
        [Description("Categoría de Producto")]
        ProductCategory,
        [Description("Departamento de Producto")]
        ProductDepartment,
    }
}
