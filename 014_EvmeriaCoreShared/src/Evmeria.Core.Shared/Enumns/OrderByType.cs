/*
 * Sort direction; Asc, ASC and OrderBy all equal Ascending, which is one.
 */
namespace Evmeria.Core.Shared.Enums;

public enum OrderByType
{
    Ascending = 1,
    Descending = 2,
    Asc = Ascending,
    ASC = Ascending,
    OrderBy = Ascending
}
