/*
 * Turns a lambda that reads a property or field into that member's name as a string. Both lambda
 * overloads hand their body to the Expression overload, which strips wrapper nodes and then reads
 * the member name.
 */
using System;
using System.Linq.Expressions;

namespace WinGuiV5.ViewModel
{
    internal class ExpressionUtilities
    {
        public static string PropertyToString(Expression expression)
        {
            Expression unwrapped = expression;
            // A lambda returning object wraps a value-type member in a Convert node; for example,
            // () => item.Count with an int Count gives Convert(item.Count). The loop peels off any
            // number of unary layers until the member access remains.
            while (unwrapped is UnaryExpression)
            {
                unwrapped = ((UnaryExpression)unwrapped).Operand;
            }

            // Then get the property reference from it
            MemberExpression memberExpression = unwrapped as MemberExpression;
            if (!(unwrapped is MemberExpression))
            {
                throw new ArgumentException("'x' should be a member expression");
            }

            // get the property name from the expression
            return memberExpression.Member.Name;
        }

        public static string PropertyToString(Expression<Func<object>> expression)
        {
            if (expression.NodeType != ExpressionType.Lambda)
            {
                throw new ArgumentException("Value must be a lamda expression", "expression");
            }

            return PropertyToString(expression.Body);
        }

        public static string PropertyToString<T>(Expression<Func<T, object>> expression)
        {
            if (expression.NodeType != ExpressionType.Lambda)
            {
                throw new ArgumentException("Value must be a lamda expression", "expression");
            }

            return PropertyToString(expression.Body);
        }
    }
}
