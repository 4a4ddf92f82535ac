/*
 * Turns a one-parameter lambda condition into T-SQL WHERE text plus a list of named values. The
 * constructor walks the lambda body once through Visit, which splits logical operators, hands
 * comparisons to Compare, and turns anything not read from the lambda's parameter into a value
 * through Evaluate and AddParameter. Text and Parameters belong together: each @w name in Text has
 * one entry in Parameters, numbered in the order the walk meets the values.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Core.DataBase.ADOProvider.SqlExpression
{
    /// <summary>
    /// Turns a condition on a model into a T-SQL WHERE clause: a member of the model becomes its column, anything
    /// else is evaluated and sent as a parameter (@w0, @w1 ...).
    /// </summary>
    public class SqlWhere
    {
        /// <summary>
        /// Only members read directly off this parameter become column names.
        /// </summary>
        private readonly ParameterExpression row;

        public SqlWhere(LambdaExpression condition)
        {
            row = condition.Parameters[0];
            // Parameters already exists here, because property initializers run before the
            // constructor body, so the walk can fill it. Example: e => e.Age > 5 && e.Name != null
            // gives ([Age] > @w0 AND [Name] IS NOT NULL) with @w0 = 5.
            Text = Visit(condition.Body, true);
        }

        public string Text { get; }

        public List<KeyValuePair<string, object>> Parameters { get; } = new List<KeyValuePair<string, object>>();

        private string Visit(Expression expression, bool asCondition)
        {
            switch (expression)
            {
                // Conversions, such as the one C# adds when an int? column meets an int constant,
                // are looked through and leave no trace in the SQL.
                case UnaryExpression unary when unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked:
                    return Visit(unary.Operand, asCondition);
                case UnaryExpression unary when unary.NodeType == ExpressionType.Not:
                    return "NOT (" + Visit(unary.Operand, true) + ")";
                // Each AND/OR pair is bracketed, so the SQL keeps the grouping of the C#
                // expression without relying on SQL precedence.
                case BinaryExpression binary when binary.NodeType == ExpressionType.AndAlso || binary.NodeType == ExpressionType.OrElse:
                    return "(" + Visit(binary.Left, true) + (binary.NodeType == ExpressionType.AndAlso ? " AND " : " OR ") + Visit(binary.Right, true) + ")";
                case BinaryExpression binary:
                    return Compare(binary);
                case MemberExpression member when member.Expression == row:
                    // A bool member on its own is the condition "column is true".
                    return asCondition ? "[" + member.Member.Name + "] = 1" : "[" + member.Member.Name + "]";
                default:
                    // Closure variables and other values are read now, once, so the SQL carries
                    // their value at the time the condition is built.
                    return AddParameter(Evaluate(expression));
            }
        }

        private string Compare(BinaryExpression binary)
        {
            var left = binary.Left;
            var right = binary.Right;
            var type = binary.NodeType;
            // The swap happens only when the right side reads the row and the left side does not.
            if (!UsesRow(left) && UsesRow(right))
            {
                // Keep the column on the left: 5 < e.X is e.X > 5.
                (left, right) = (right, left);
                type = Mirror(type);
            }

            var column = Visit(left, false);
            // Only a null compared with = or <> becomes IS NULL or IS NOT NULL, since column =
            // NULL is never true in SQL; any other operator with null still goes out as a
            // parameter.
            if (!UsesRow(right) && Evaluate(right) == null)
            {
                switch (type)
                {
                    case ExpressionType.Equal:
                        return column + " IS NULL";
                    case ExpressionType.NotEqual:
                        return column + " IS NOT NULL";
                }
            }

            return column + " " + Operator(type) + " " + Visit(right, false);
        }

        private bool UsesRow(Expression expression)
        {
            switch (expression)
            {
                case UnaryExpression unary:
                    return UsesRow(unary.Operand);
                case MemberExpression member:
                    // Follows member chains down, so e.Address.City counts as using the row.
                    return member.Expression == row || member.Expression != null && UsesRow(member.Expression);
                case BinaryExpression binary:
                    return UsesRow(binary.Left) || UsesRow(binary.Right);
                case ParameterExpression parameter:
                    return parameter == row;
                default:
                    return false;
            }
        }

        private static object Evaluate(Expression expression)
        {
            if (expression is ConstantExpression constant)
            {
                return constant.Value;
            }

            // A constant is returned without compiling; any other expression is compiled into a
            // parameterless lambda and run, which costs one compile per value.
            return Expression.Lambda(expression).Compile().DynamicInvoke();
        }

        private string AddParameter(object value)
        {
            // The name comes from the count so far, giving @w0, @w1 and so on, unique within one
            // condition.
            var name = "@w" + Parameters.Count;
            Parameters.Add(new KeyValuePair<string, object>(name, value));
            return name;
        }

        private static string Operator(ExpressionType type)
        {
            switch (type)
            {
                case ExpressionType.Equal:
                    return "=";
                case ExpressionType.NotEqual:
                    return "<>";
                case ExpressionType.LessThan:
                    return "<";
                case ExpressionType.LessThanOrEqual:
                    return "<=";
                case ExpressionType.GreaterThan:
                    return ">";
                case ExpressionType.GreaterThanOrEqual:
                    return ">=";
                default:
                    // Arithmetic and any other binary operator end here.
                    throw new NotSupportedException($"The operator {type} cannot be turned into SQL.");
            }
        }

        private static ExpressionType Mirror(ExpressionType type)
        {
            switch (type)
            {
                case ExpressionType.LessThan:
                    return ExpressionType.GreaterThan;
                case ExpressionType.LessThanOrEqual:
                    return ExpressionType.GreaterThanOrEqual;
                case ExpressionType.GreaterThan:
                    return ExpressionType.LessThan;
                case ExpressionType.GreaterThanOrEqual:
                    return ExpressionType.LessThanOrEqual;
                default:
                    // = and <> read the same both ways round, so they are kept as they are.
                    return type;
            }
        }
    }
}
