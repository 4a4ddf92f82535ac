/*
 * Attribute classes that turn a filter property's value into SQL WHERE conditions and append them
 * to an IDataSource's Wheres list. Each subclass's Build receives the property's metadata and
 * current value, decides whether the value counts as set, and if so writes one condition against
 * Alias.Field, which defaults to alias e and the property name. The comparison attributes derive
 * from EqualAttribute and change only its operator strings, while NotIn reuses In's list handling.
 * Unset values such as zero, empty strings or null usually add nothing, so that filter is simply
 * left out.
 */
using System;
using System.Globalization;
using System.Reflection;
using Core.Extensions;

namespace Core.Business.Services
{
    public abstract class Where : Attribute
    {
        /// <summary>
        /// Each implementation appends at most one condition to source.Wheres.
        /// </summary>
        public abstract void Build(PropertyInfo pi,object value, IDataSource source);
        public string Alias { get; set; } = "e";
        public string Field { get; set; }

        /// <summary>
        /// Builds the column reference: alias e and property Price give e.Price, and a Field that
        /// is not IsNull replaces the property name.
        /// </summary>
        protected string GetFieldWhere(PropertyInfo pi)
        {
            return Alias + "." + (Field.IsNull() ? pi.Name : Field);
        }

        public class EqualAttribute : Where
        {
            public EqualAttribute()
            {
            }

            /// <param name="alias">The alias of the joined table the field is read from.</param>
            public EqualAttribute(string alias)
            {
                Alias = alias;
            }

            /// <summary>
            /// Subclasses override these two strings to reuse all of Build's branching with a
            /// different comparison.
            /// </summary>
            protected virtual string Operator => "=";
            protected virtual string OperatorWhenNull => "IS NULL";
            /// <summary>
            /// When true, zero, DateTime.MinValue and enum zero are filtered instead of ignored,
            /// and a null value or an IsNull string produces the OperatorWhenNull form.
            /// </summary>
            public bool AllowDefault { get; set; }
            public override void Build(PropertyInfo pi, object value, IDataSource source)
            {
                var t = pi.PropertyType;
                // Non-nullable numbers count as set only when they are positive, unless
                // AllowDefault is true: an int 3 gives e.X = 3, while 0 falls through every later
                // branch and adds nothing.
                if (t == typeof(int) && ((int)value > 0 || AllowDefault)
                 || t == typeof(byte) && ((byte)value > 0 || AllowDefault)
                 || t == typeof(decimal) && ((decimal)value > 0 || AllowDefault))
                {
                    BuildNormal(pi, value, source);
                    return;
                }

                // bool is always written as 1 or 0, so false also filters instead of being
                // skipped.
                if (t == typeof(bool))
                {
                    BuildBool(pi, value, source);
                    return;
                }

                if (t == typeof(string))
                {
                    var v = (string)value;
                    if (v.IsNull())
                    {
                        if (AllowDefault)
                        {
                            BuildWhenNull(pi, source);
                            return;
                        }

                        return;
                    }
                    // The string case then falls through, but no later branch matches a string, so
                    // only this one condition is added.
                    source.Wheres.Add(GetFieldWhere(pi) + " " + Operator + " N'" + v?.Replace("'", "''") + "'");
                }

                if (t == typeof(DateTime))
                {
                    // DateTime.MinValue counts as unset unless AllowDefault is true.
                    if (!value.Equals(DateTime.MinValue) || AllowDefault)
                    {
                        BuildDate(pi, value, source);
                        return;
                    }
                }

                if (t == typeof(Core.Utility.Bool))
                {
                    // The three-state Bool skips None, maps True to 1 and maps any other value to
                    // 0.
                    if ((Core.Utility.Bool)value != Core.Utility.Bool.None)
                        BuildBool(pi, (Core.Utility.Bool)value == Core.Utility.Bool.True, source);
                    return;
                }

                if (t.IsEnum)
                {
                    // Enums need a positive underlying int or byte value unless AllowDefault is
                    // true; enums with other underlying types fall through and add no condition.
                    if (Enum.GetUnderlyingType(t) == typeof(int) && ((int)value > 0 || AllowDefault) 
                       || Enum.GetUnderlyingType(t) == typeof(byte) && ((byte)value > 0 || AllowDefault))
                    {
                        BuildEnum(pi, value, source);
                        return;
                    }
                }

                // Null reaches this point only for reference or nullable types; with AllowDefault
                // it becomes IS NULL, or IS NOT NULL under NotEqual.
                if (value == null && AllowDefault)
                {
                    BuildWhenNull(pi, source);
                    return;
                }
                // A nullable number, bool or date that holds a value is written even when that
                // value is zero or false.
                if (t == typeof(Nullable<int>)
                  || t == typeof(Nullable<byte>)
                  || t == typeof(Nullable<decimal>))
                {
                    BuildNormal(pi, value, source);
                    return;
                }
                if (t == typeof(Nullable<bool>))
                {
                    BuildBool(pi, value, source);
                    return;
                }
                if (t == typeof(Nullable<DateTime>))
                {
                    BuildDate(pi, value, source);
                    return;
                }

                // Any other nullable, such as a nullable enum, is written as its Int32 value.
                if (Nullable.GetUnderlyingType(t) != null)
                {
                    BuildEnum(pi, value, source);
                }
            }

            private void BuildNormal(PropertyInfo pi, object value, IDataSource source)
            {
                // Invariant formatting keeps a dot as the decimal separator, so 2.5m gives e.Price
                // = 2.5.
                source.Wheres.Add(FormattableString.Invariant($"{GetFieldWhere(pi)} {Operator} {value}"));
            }

            private void BuildDate(PropertyInfo pi, object value, IDataSource source)
            {
                source.Wheres.Add($"{GetFieldWhere(pi)} {Operator} '{value:yyyy-MM-dd HH:mm:ss}'");
            }

            private void BuildWhenNull(PropertyInfo pi, IDataSource source)
            {
                source.Wheres.Add(GetFieldWhere(pi) + " " + OperatorWhenNull);
            }

            private void BuildEnum(PropertyInfo pi, object value, IDataSource source)
            {
                // Convert.ToInt32 writes the enum's numeric value, not its name.
                source.Wheres.Add($"{GetFieldWhere(pi)} {Operator} {Convert.ToInt32(value)}");
            }

            private void BuildBool(PropertyInfo pi, object value, IDataSource source)
            {
                source.Wheres.Add($"{GetFieldWhere(pi)} {Operator} {(Convert.ToBoolean(value) ? 1 : 0)}");
            }
        }

        public class LikeAttribute : Where
        {
            public override void Build(PropertyInfo pi, object value, IDataSource source)
            {
                // Null or IsNull text adds nothing; otherwise the text is wrapped in % wildcards
                // with quotes doubled, so ab gives e.Name LIKE N'%ab%'.
                if (value == null)
                {
                    return;
                }
                if (Convert.ToString(value).IsNull())
                {
                    return;
                }
                source.Wheres.Add($"{GetFieldWhere(pi)} LIKE N'%{value.ToString().Replace("'", "''")}%'");
            }
        }

        public class FuncAttribute : Where
        {
            /// <summary>
            /// A template passed to Frmat together with the value; the result is placed after the
            /// column reference.
            /// </summary>
            public string Func { get; set; }

            public override void Build(PropertyInfo pi, object value, IDataSource source)
            {
                // Only positive int or byte values apply here; a boxed enum does not match, so
                // enums go to the branch below and are passed on as Int32.
                if (value is int v && v > 0 || value is byte b && b > 0)
                {
                    source.Wheres.Add(GetFieldWhere(pi) + " " + Func.Frmat(value));
                    return;
                }
                if (pi.PropertyType.IsEnum)
                {
                    if (Enum.GetUnderlyingType(pi.PropertyType) == typeof(int) && (int)value > 0
                        || Enum.GetUnderlyingType(pi.PropertyType) == typeof(byte) && (byte)value > 0
                    )
                    {
                        source.Wheres.Add(GetFieldWhere(pi) + " " + Func.Frmat(System.Convert.ToInt32(value)));
                    }
                }
            }
        }


        public class NotEqualAttribute : EqualAttribute
        {
            /// <summary>
            /// These sealed overrides turn every EqualAttribute branch into &lt;&gt;, and the
            /// AllowDefault null form into IS NOT NULL.
            /// </summary>
            protected sealed override string Operator => "<>";

            protected sealed override string OperatorWhenNull => "IS NOT NULL";
        }


        public class GreaterAttribute : EqualAttribute
        {
            /// <summary>
            /// The ordering attributes keep EqualAttribute's rules for when a value counts as set,
            /// and their null form stays IS NULL.
            /// </summary>
            protected override string Operator => ">";
        }

        public class GreaterOrEqualAttribute : GreaterAttribute
        {
            protected override string Operator => ">=";
        }

        /// <summary>
        /// Derives from GreaterAttribute but replaces its operator, so only the shared Build rules
        /// are inherited.
        /// </summary>
        public class LesserAttribute : GreaterAttribute
        {
            protected sealed override string Operator => "<";
        }
        public class LesserOrEqualAttribute : GreaterAttribute
        {
            protected sealed override string Operator => "<=";
        }

        public class InAttribute : Where
        {
            /// <summary>
            /// Operator is used for lists of two or more items, Operator1 for a list of exactly one
            /// item.
            /// </summary>
            protected virtual string Operator => "IN";
            protected virtual string Operator1 => "=";
            public override void Build(PropertyInfo pi, object value, IDataSource source)
            {
                if (value == null)
                {
                    return;
                }
                // A null value or an empty list adds nothing.
                var @in = value.CastToList();
                if (!@in.ListEmpty())
                {
                    // The element type comes from the value's first generic argument, so the value
                    // must be a generic type such as List<T>; enum items are written as Int32, so
                    // [2] gives e.Status = 2 and [2,5] gives e.Status IN (2,5).
                    if (value.GetType().GenericTypeArguments[0].IsEnum)
                    {
                        if (@in.Count == 1)
                        {
                            source.Wheres.Add($"{GetFieldWhere(pi)} {Operator1} {Convert.ToInt32(@in[0])}");
                            return;
                        }
                        source.Wheres.Add(GetFieldWhere(pi) + " " + Operator + " (" + @in.JoinString(v => Convert.ToInt32(v), ",") + ")");
                        return;
                    }
                    if (@in.Count == 1)
                    {
                        source.Wheres.Add($"{GetFieldWhere(pi)} {Operator1} {ToSqlValue(@in[0])}");
                        return;
                    }
                    source.Wheres.Add(GetFieldWhere(pi) + " " + Operator + " (" + @in.JoinString(v => ToSqlValue(v), ",") + ")");
                }
            }

            /// <summary>
            /// Numbers are written unquoted with the invariant culture; anything else becomes a
            /// Unicode literal with quotes doubled, so a'b gives N'a''b', and null gives NULL.
            /// </summary>
            private static string ToSqlValue(object v)
            {
                if (v == null)
                {
                    return "NULL";
                }
                var t = v.GetType();
                if (t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte)
                    || t == typeof(uint) || t == typeof(ulong) || t == typeof(ushort) || t == typeof(sbyte)
                    || t == typeof(decimal) || t == typeof(double) || t == typeof(float))
                {
                    return Convert.ToString(v, CultureInfo.InvariantCulture);
                }
                return "N'" + Convert.ToString(v).Replace("'", "''") + "'";
            }
        }

        public class NotInAttribute : InAttribute
        {
            /// <summary>
            /// Gives e.X NOT IN (...) for several items and e.X &lt;&gt; v for a single item.
            /// </summary>
            protected sealed override string Operator => "NOT IN";
            protected sealed override string Operator1 => "<>";
        }

        public class InTreeCompany : Where
        {
            public override void Build(PropertyInfo pi, object value, IDataSource source)
            {
                // The property must be an int, and zero means no company filter; any other id,
                // such as 7, gives e.CompanyId IN (SELECT CompanyId FROM
                // dbo.f_GetCompanyId_InParent(7)).
                var companyId = (int)value;
                if (companyId == 0)
                {
                    return;
                }
                source.Wheres.Add($"{GetFieldWhere(pi)} IN (SELECT CompanyId FROM dbo.f_GetCompanyId_InParent({companyId}))");
            }
        }
    }
}
