/*
 * Product card navigation targets: Department 0, Category 1, Content 2, Group 3.
 */
namespace TalvoDex.Core.Shared.Enums
{
    public enum ProductCardNavigationTypeEnum
    {
        Department = 0,
        Category,
        Content,
        Group
    }
}
