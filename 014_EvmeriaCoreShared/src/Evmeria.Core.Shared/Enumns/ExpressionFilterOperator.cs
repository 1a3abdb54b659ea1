/*
 * Filter combinators; AndAlso and OrElse alias And and Or, which are one and two.
 */
namespace Evmeria.Core.Shared.Enums;

public enum ExpressionFilterOperator
{
    And = 1,
    Or = 2,
    AndAlso = And,
    OrElse = Or
}
