/*
 * Supplier content actions; Rating aliases Rate (3), and Open aliases View (1).
 */
namespace TalvoDex.Mobile.Entity.Enums
{
    public enum ContentBySupplierAction
    {
        None,
        View,
        Download,
        Rate,
        Rating = Rate,
        Open = View
    }
}
