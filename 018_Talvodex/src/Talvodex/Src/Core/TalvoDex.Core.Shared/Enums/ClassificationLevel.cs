/*
 * Two classification levels: Category is 0 and Department is 1.
 */
namespace TalvoDex.Core.Shared.Enums
{
    public enum ClassificationLevel
    {
        Category = 0,
        Department
    }
}
