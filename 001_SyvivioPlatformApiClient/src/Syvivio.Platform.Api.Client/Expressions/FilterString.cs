/*
 * Translates a predicate's expression tree into an OData $filter string by a recursive walk that
 * starts in Generate. Write first asks UsesParameter whether a subtree refers to the lambda's
 * parameter. Parts that do not are evaluated locally and written by Literal. The rest map node by
 * node to OData operators, not(...) or slash-separated field paths from FieldName. Operand names
 * enum values, and ParameterReplacer both detects the parameter and, in AndAlso, rebinds one
 * lambda's parameter to another's.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Newtonsoft.Json;

namespace Syvivio.Platform.Api.Client.Expressions
{
    /// <summary>
    /// Turns a C# predicate into an OData $filter
    /// </summary>
    public static class FilterString
    {
        /// <summary>
        /// Binary node types outside this map throw in Write when they touch the parameter;
        /// parameter-free ones, such as a + b, are computed before this lookup.
        /// </summary>
        private static readonly Dictionary<ExpressionType, string> Operators = new Dictionary<ExpressionType, string>
        {
            { ExpressionType.Equal, "eq" },
            { ExpressionType.NotEqual, "ne" },
            { ExpressionType.GreaterThan, "gt" },
            { ExpressionType.GreaterThanOrEqual, "ge" },
            { ExpressionType.LessThan, "lt" },
            { ExpressionType.LessThanOrEqual, "le" },
            { ExpressionType.AndAlso, "and" },
            { ExpressionType.OrElse, "or" }
        };

        /// <param name="filter">The predicate</param>
        /// <param name="camelCase">Write the field names in camel case, as the API names them</param>
        /// <param name="toReplace">Field names to write otherwise, by their C# path (e.g. "Folder.Id")</param>
        public static string Generate<T>(Expression<Func<T, bool>> filter, bool camelCase, IReadOnlyDictionary<string, string> toReplace = null)
        {
            return Write(filter.Body, filter.Parameters[0], camelCase, toReplace);
        }

        public static Expression<Func<T, bool>> AndAlso<T>(Expression<Func<T, bool>> left, Expression<Func<T, bool>> right)
        {
            // Each lambda has its own parameter object; without rebinding, Write would take the
            // right side as parameter-free and fail to evaluate it.
            var rightBody = new ParameterReplacer(right.Parameters[0], left.Parameters[0]).Visit(right.Body);
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(left.Body, rightBody), left.Parameters);
        }

        private static string Write(Expression expression, ParameterExpression parameter, bool camelCase, IReadOnlyDictionary<string, string> toReplace)
        {
            // Checked first so that a captured local, as in x.Name == name, is written as a
            // literal like 'abc'; the member case would walk it to the closure and throw.
            if (!UsesParameter(expression, parameter))
                return Literal(Evaluate(expression));

            switch (expression)
            {
                case BinaryExpression binary when Operators.TryGetValue(binary.NodeType, out var op):
                    // And/or operands are parenthesised, so x.A && (x.B || x.C) gives (a) and ((b)
                    // or (c)); comparisons stay bare.
                    if (binary.NodeType == ExpressionType.AndAlso || binary.NodeType == ExpressionType.OrElse)
                        return $"({Write(binary.Left, parameter, camelCase, toReplace)}) {op} ({Write(binary.Right, parameter, camelCase, toReplace)})";
                    return $"{Operand(binary.Left, binary.Right, parameter, camelCase, toReplace)} {op} {Operand(binary.Right, binary.Left, parameter, camelCase, toReplace)}";
                case UnaryExpression unary when unary.NodeType == ExpressionType.Not:
                    return $"not ({Write(unary.Operand, parameter, camelCase, toReplace)})";
                case UnaryExpression unary when unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked:
                    return Write(unary.Operand, parameter, camelCase, toReplace);
                case MemberExpression member:
                    return FieldName(member, parameter, camelCase, toReplace);
                default:
                    throw new NotSupportedException($"The expression {expression} can not be sent as a filter.");
            }
        }

        // A value compared with an enum field is written as the enum's name
        private static string Operand(Expression operand, Expression other, ParameterExpression parameter, bool camelCase, IReadOnlyDictionary<string, string> toReplace)
        {
            // The compiler compares an enum through a Convert to its integer, so the other side is
            // a number; the enum type comes from the Convert's operand, unwrapping Nullable.
            // Example: x.Status == OrderStatusType.Pending arrives as Convert(x.Status) == 1 and
            // becomes status eq 'Pending'.
            var enumType = other is UnaryExpression convert && convert.NodeType == ExpressionType.Convert
                ? Nullable.GetUnderlyingType(convert.Operand.Type) ?? convert.Operand.Type
                : null;
            if (enumType != null && enumType.IsEnum && !UsesParameter(operand, parameter))
            {
                var value = Evaluate(operand);
                // A number with no named member stays as digits, e.g. '7'.
                return value == null ? "null" : Literal(Enum.ToObject(enumType, value).ToString());
            }
            return Write(operand, parameter, camelCase, toReplace);
        }

        private static string FieldName(MemberExpression member, ParameterExpression parameter, bool camelCase, IReadOnlyDictionary<string, string> toReplace)
        {
            var members = new List<MemberInfo>();
            Expression current = member;
            while (current is MemberExpression m)
            {
                // Inserting at the front gives the chain from the parameter outward: x.Folder.Id
                // yields [Folder, Id].
                members.Insert(0, m.Member);
                current = m.Expression;
            }
            // A method call or an outside object in the chain stops the walk short of the
            // parameter.
            if (current != parameter)
                throw new NotSupportedException($"The expression {member} can not be sent as a filter.");

            // Matched on the dotted C# path; the replacement goes out verbatim, without camel
            // case.
            if (toReplace != null && toReplace.TryGetValue(string.Join(".", members.Select(m => m.Name)), out var replaced))
                return replaced;
            // a member's JSON name as it is, else its C# name
            return string.Join("/", members.Select(m => m.GetCustomAttribute<JsonPropertyAttribute>()?.PropertyName
                ?? (camelCase ? char.ToLowerInvariant(m.Name[0]) + m.Name.Substring(1) : m.Name)));
        }

        private static string Literal(object value)
        {
            switch (value)
            {
                case null:
                    return "null";
                case string text:
                    // Quotes are doubled: it's becomes 'it''s'.
                    return "'" + text.Replace("'", "''") + "'";
                case bool flag:
                    return flag ? "true" : "false";
                case DateTime date:
                    return date.ToString("o", CultureInfo.InvariantCulture);
                case DateTimeOffset date:
                    return date.ToString("o", CultureInfo.InvariantCulture);
                case Enum _:
                    return "'" + value + "'";
                default:
                    // Invariant culture keeps the decimal point: 12.5, never 12,5.
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        private static object Evaluate(Expression expression)
        {
            // Anything but a constant is compiled into a parameterless lambda and run.
            return expression is ConstantExpression constant
                ? constant.Value
                : Expression.Lambda(expression).Compile().DynamicInvoke();
        }

        private static bool UsesParameter(Expression expression, ParameterExpression parameter)
        {
            // Replacing the parameter with itself changes nothing; only Found is read.
            var finder = new ParameterReplacer(parameter, parameter);
            finder.Visit(expression);
            return finder.Found;
        }

        private class ParameterReplacer : ExpressionVisitor
        {
            private readonly ParameterExpression _from;
            private readonly ParameterExpression _to;

            public bool Found { get; private set; }

            public ParameterReplacer(ParameterExpression from, ParameterExpression to)
            {
                _from = from;
                _to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                // Matched by reference, so another lambda's x does not count.
                if (node != _from)
                    return node;
                Found = true;
                return _to;
            }
        }
    }
}
