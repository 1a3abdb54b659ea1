/*
 * Joins two boolean lambda predicates over the same type into one lambda with AndAlso or OrElse,
 * using a visitor that swaps the first predicate's parameter for the second's. RemoveConvert
 * separately strips type-conversion wrappers from an expression node.
 */
using System.Linq.Expressions;
using Evmeria.Core.Shared.Enums;

namespace Evmeria.Core.Extensions;

public static class ExpressionsExtension
{
    public static Expression<Func<T, bool>> Combine<T>(this Expression<Func<T, bool>> fromExpression, Expression<Func<T, bool>> toExpression
        , ExpressionFilterOperator expressionFilterOperator)
    {
        // The first body still refers to its own parameter, so it is rewritten to use the second
        // lambda's parameter, which the combined lambda declares. For example, x => x.A > 1
        // combined with y => y.B under AndAlso becomes y => y.A > 1 && y.B.
        var visitedFromExpression = new ParameterReplaceVisitor( fromExpression.Parameters[ 0 ], toExpression.Parameters[ 0 ] ).Visit( fromExpression.Body );
        return expressionFilterOperator switch
        {
            ExpressionFilterOperator.AndAlso => Expression.Lambda<Func<T, bool>>( Expression.AndAlso( visitedFromExpression, toExpression.Body ), toExpression.Parameters ),
            ExpressionFilterOperator.OrElse => Expression.Lambda<Func<T, bool>>( Expression.OrElse( visitedFromExpression, toExpression.Body ), toExpression.Parameters ),
            _ => throw new Exception( $"The expression filter operator '{expressionFilterOperator}' is not supported." )
        };
    }

    public static Expression RemoveConvert(this Expression expression)
    {
        // Nested conversions are peeled one at a time, so (object)(long)x reduces to x. A node
        // that is not a conversion is returned unchanged.
        while ( expression.NodeType is ExpressionType.Convert or ExpressionType.ConvertChecked )
        {
            expression = ( (UnaryExpression)expression ).Operand;
        }
        return expression;
    }
}

class ParameterReplaceVisitor : ExpressionVisitor
{
    readonly Expression _fromExpression, _toExpression;

    public ParameterReplaceVisitor(Expression fromExpression, Expression toExpression)
    {
        _fromExpression = fromExpression;
        _toExpression = toExpression;
    }

    /// <summary>
    /// Nodes are matched by reference, so only that exact parameter instance is replaced. Every
    /// other node is visited normally.
    /// </summary>
    public override Expression Visit(Expression node)
        => node == _fromExpression ? _toExpression : base.Visit( node );
}
