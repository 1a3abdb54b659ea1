namespace Evmeria.Core.Shared.Enums;

public enum OrderByType
{
    Ascending = 1,
    Descending = 2
}
