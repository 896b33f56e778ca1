/*
 * Turns a lambda that reads a member into that member's name. The lambda overloads check the node
 * type and pass the body to the core overload, which strips unary wrappers and requires a member
 * access.
 */
using System;
using System.Linq.Expressions;
using System.Windows;

namespace WinGuiV5.Expressions
{
	class ExpressionUtilities
	{
		public static string PropertyToString (Expression expression)
		{
			Expression tempExpression = expression;
			// Boxing a value-type member adds a Convert node: for () => count with count an int,
			// the body is Convert(count), and this loop unwraps it to the member access.
			while (tempExpression is UnaryExpression)
				tempExpression = ((UnaryExpression)tempExpression).Operand;
			MemberExpression memberExpression = tempExpression as MemberExpression;
			// Anything else left after unwrapping, such as a method call or a constant, is
			// rejected.
			if (tempExpression is MemberExpression == false)
				throw new ArgumentException ("'x' should be a member expression");
			return memberExpression.Member.Name;
		}

		public static string PropertyToString (Expression<Func<object>> expression)
		{
			if (expression.NodeType != ExpressionType.Lambda)
				throw new ArgumentException ("Value must be a lamda expression", "expression");

			return PropertyToString (expression.Body);
		}

		public static string PropertyToString<T> (Expression<Func<T, object>> expression)
		{
			if (expression.NodeType != ExpressionType.Lambda)
				throw new ArgumentException ("Value must be a lamda expression", "expression");

			return PropertyToString (expression.Body);
		}
	}
}
