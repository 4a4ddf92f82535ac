using System;
using System.Linq.Expressions;

namespace Core.Extensions
{
    public static class ExpressionExtension
    {
        /// <summary>
        /// The name of the member the lambda reads, e.g. f => f.Code gives "Code" (a conversion around the member,
        /// as a lambda returning object adds, is looked through).
        /// </summary>
        public static string GetName(this LambdaExpression ex)
        {
            return GetMember(ex).Member.Name;
        }

        /// <summary>
        /// The name of the variable whose member the lambda reads, e.g. sd => sd.StyleFabricId gives "sd".
        /// </summary>
        public static string GetVariableName(this LambdaExpression ex)
        {
            var member = GetMember(ex);
            if (member.Expression is ParameterExpression parameter)
            {
                return parameter.Name;
            }
            return ex.Parameters[0].Name;
        }

        private static MemberExpression GetMember(LambdaExpression ex)
        {
            var body = ex.Body;
            while (body is UnaryExpression unary && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
            {
                body = unary.Operand;
            }
            if (body is MemberExpression member)
            {
                return member;
            }
            throw new ArgumentException("The expression " + ex + " does not read a member.", nameof(ex));
        }
    }
}
