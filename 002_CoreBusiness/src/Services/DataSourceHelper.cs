/*
 * Assembles the SQL pieces for querying an entity's table under the alias e: the column list,
 * extra joined columns, join clauses and a trailing WHERE text. The owning IDataSourceParent
 * supplies conditions and joins in a fixed order: first BeforeBuilding, then the Where and Join
 * attributes that IDataSourceExtenstion.Build reads, then AfterBuilding. Joins queued in code are
 * rendered after those. Prepair, or PrepairNoneQuery (which skips the select lists), resets the
 * collected lists, runs that build and exposes the results as ready strings. FieldAlias splits an
 * extra select string back into alias, column and output name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.DataBase.ADOProvider;
using Core.Utility;
using System.Linq.Expressions;
using Core.DataBase.ADOProvider.Attributes;
using Core.DataBase.ADOProvider.ShSqlCommand;
using System.Text;
using Core.Extensions;
using Core.Web.WebBase;
using Core.Attributes;

namespace Core.Business.Services
{
    public class DataSourceHelper<TEntity> : IDataSource where TEntity : ModelBase, new()
    {
        /// <summary>
        /// Rendered join clauses in build order; BuildJoin and each helper's Build append here, and
        /// Prepair joins them with spaces into JoinString.
        /// </summary>
        public List<string> Joins { get; private set; } = new List<string>();
        /// <summary>
        /// Joins queued by Join calls, rendered only in BuildHelper. Prepair clears this list
        /// before the parent callbacks run, so joins queued before Prepair are dropped and only
        /// those queued during the build are rendered.
        /// </summary>
        private readonly List<IJoinHelper> JoinHelpers = new List<IJoinHelper>();

        /// <summary>
        /// Backing text of Where, rebuilt from Wheres at the end of every BuildHelper.
        /// </summary>
        private string @where = string.Empty;

        /// <summary>
        /// Conditions collected during a build; each entry for which IsNotNull holds becomes one
        /// AND term of Where.
        /// </summary>
        public List<string> Wheres { get; private set; } = new List<string>();

        public DataSourceHelper()
        {
            TableName = Singleton<TEntity>.Inst.GetTableName();
            // Columns from GetFieldByFieldSearchs, each prefixed with the main alias: Id and Name
            // give "e.Id,e.Name".
            Fields = Singleton<TEntity>.Inst.GetFieldByFieldSearchs()
                .Select(f => f.FieldName)
                .JoinString(f => "e." + f, ",");
            SumFields = Singleton<TEntity>.Inst.GetFieldByFieldOperatorAttribute();
        }

        public IDataSourceParent DataSourceParent { get; set; }

        public string TableName { get; private set; }

        public string Fields
        {
            get; private set;
        }

        public string SumFields
        {
            get; private set;
        }


        /// <summary>
        /// Fields plus the searchable joined columns; set only by Prepair.
        /// </summary>
        public string FieldSearches
        {
            get; private set;
        }

        public string JoinString
        {
            get; private set;
        }

        /// <summary>
        /// Extra select items written as "alias.column outputName"; Get and BuildJoin fill this
        /// list during a build, and Prepair trims the items and joins them into ExtendFieldSelect.
        /// </summary>
        public List<string> ExtendFieldSelects { get; private set; } = new List<string>();

        /// <summary>
        /// One fluent join to entity type T's table, set up by chained calls and rendered by Build
        /// into the source's Joins; members of TE name the key on the main side.
        /// </summary>
        private class JoinHelper<T, TE> : IJoinHelper<T, TE>
            where TE : ModelBase
        {
            private readonly IDataSource source;
            private readonly Type typeEntity;

            public JoinHelper(IDataSource source, string alias)
            {
                this.source = source;
                typeEntity = typeof(T);
                Alias = alias;
                if (Alias.IsNull())
                {
                    // When IsNull holds for the alias, a name is made from two random numbers
                    // below 99999 and the current second.
                    Alias = $"t_{Singleton<Random>.Inst.Next(99999)}_{Singleton<Random>.Inst.Next(99999)}_{DateTime.Now.Second}";
                }
            }
            public string Alias { get; private set; }
            public string KeyRightJoin { get; private set; }
            public void Build()
            {
                // Table name and primary keys come from the cached metadata of T.
                var tSql = TSqlBuilderCache.Inst[typeEntity];
                var table = tSql.TableInfo.TableName;
                if (KeyRightJoin.IsNull())
                {
                    // Without KeyE, the right side of the ON uses T's first primary key field.
                    KeyRightJoin = tSql.FieldPKs.Count > 0 ? tSql.FieldPKs.FirstOrDefault().FieldName : string.Empty;
                }

                // A type with no table name or no key to join on can't be joined; both errors
                // carry the type's name.
                if (table.IsNull())
                {
                    throw new ErrorMessageException(Const.CORE_1,typeEntity.Name);
                }
                if (KeyRightJoin.IsNull())
                {
                    throw new ErrorMessageException(Const.CORE_2,typeEntity.Name);
                }

                // The main-side key defaults to the same column name on e. A bare name gets the e.
                // prefix, while a name with a dot, as Key<TT> builds it, is used as given.
                if (KeyJoin.IsNull())
                {
                    KeyJoin = "e." + KeyRightJoin;
                }
                else if (KeyJoin.IndexOf('.') < 0)
                {
                    KeyJoin = "e." + KeyJoin;
                }

                var join = Singleton<EnumHelper<JoinType, JoinTypeAttribute>>.Inst
                    .GetAttribute(JoinType).SynTax;
                // With alias c, T's key Id and KeyJoin CustomerId, the SynTax text is followed by
                // " Customer c ON c.Id = e.CustomerId".
                join += $" {table} {Alias} ON {Alias}.{KeyRightJoin} = {KeyJoin}";

                // An On text in parentheses is appended as written; any other is taken as a
                // condition on a column of T and gets the alias, so Status = 1 becomes AND
                // c.Status = 1.
                if (On.IsNotNull())
                {
                    if (On.StartsWith("("))
                    {
                        join += $" AND {On}";
                    }
                    else
                    {
                        join += $" AND {Alias}.{On}";
                    }
                }
                source.Joins.Add(join);
                // Searchable columns picked by Get reach the source only here, whereas their
                // select items were added when Get was called.
                source.ExtendFieldSearchs.AddRange(ExtendSearchs);
            }


            public string On { get; private set; }
            public JoinType JoinType { get; private set; }

            public IJoinHelper<T, TE> Inner()
            {
                JoinType = JoinType.Inner;
                return this;
            }

            public IJoinHelper<T, TE> Left()
            {
                JoinType = JoinType.Left;
                return this;
            }

            public IJoinHelper<T, TE> Right()
            {
                JoinType = JoinType.Right;
                return this;
            }
            public string KeyJoin { get; private set; }

            public IJoinHelper<T, TE> Key(string keyJoin)
            {
                KeyJoin = keyJoin;
                return this;
            }

            public IJoinHelper<T, TE> Key(Expression<Func<TE, object>> keyJoin)
            {
                return Key(keyJoin.GetName());
            }

            /// <summary>
            /// Qualifies the member with GetVariableName's result and a dot, so Build keeps the key
            /// without the e. prefix.
            /// </summary>
            public IJoinHelper<T, TE> Key<TT>(Expression<Func<TT, object>> keyJoin)
            {
                return Key(keyJoin.GetVariableName() + "." + keyJoin.GetName());
            }

            public List<string> ExtendSearchs { get; private set; } = new List<string>();

            /// <summary>
            /// Adds alias.column and the output name to the source's select items at once. An empty
            /// output name leaves a trailing space, which Prepair's Trim removes. With canSearch
            /// the column becomes searchable once Build runs.
            /// </summary>
            public IJoinHelper<T, TE> Get(Expression<Func<T, object>> ex, string alias, bool canSearch = false)
            {
                var name = ex.GetName();
                source.ExtendFieldSelects.Add(Alias + "." + name + " " + alias);
                if (canSearch)
                {
                    ExtendSearchs.Add(Alias + "." + name);
                }
                return this;
            }

            public IJoinHelper<T, TE> Get(Expression<Func<T, object>> ex, Expression<Func<TE, object>> alias, bool canSearch = false)
            {
                return Get(ex, alias.GetName(), canSearch);
            }

            public IJoinHelper<T, TE> Get(Expression<Func<T, object>> ex, bool canSearch = false)
            {
                return Get(ex, string.Empty, canSearch);
            }

            /// <summary>
            /// Each expression is selected with no output name and is not searchable.
            /// </summary>
            public IJoinHelper<T, TE> Gets(params Expression<Func<T, object>>[] exs)
            {
                exs.ForEach(ex => Get(ex));
                return this;
            }

            /// <summary>
            /// Chooses T's column for the ON instead of its first primary key.
            /// </summary>
            public IJoinHelper<T, TE> KeyE(Expression<Func<T, object>> keyE)
            {
                KeyRightJoin = keyE.GetName();
                return this;
            }

            IJoinHelper<T, TE> IJoinHelper<T, TE>.On(string on)
            {
                On = on;
                return this;
            }

            /// <summary>
            /// Renders an equality as literal text: enums as their byte value through
            /// As&lt;byte&gt;, strings as N'…' with each quote doubled, bools as 1 or 0, anything
            /// else by its ToString. A string O'Hara gives Name = N'O''Hara', and Build then
            /// prefixes the alias.
            /// </summary>
            public IJoinHelper<T, TE> OnEqual<TValue>(Expression<Func<T, TValue>> ex, TValue value)
            {
                if (typeof(TValue).IsEnum)
                {
                    On = $"{ex.GetName()} = {value.As<byte>()}";
                }
                else if (value is string text)
                {
                    On = $"{ex.GetName()} = N'{text.Replace("'", "''")}'";
                }
                else if (value is bool flag)
                {
                    On = $"{ex.GetName()} = {(flag ? 1 : 0)}";
                }
                else
                {
                    On = $"{ex.GetName()} = {value}";
                }
                return this;
            }
        }

        public string ExtendFieldSelect { get; private set; }
        public List<string> ExtendFieldSearchs { get; private set; } = new List<string>();

        /// <summary>
        /// A raw join text queued by Join(string) and copied unchanged into Joins when built.
        /// </summary>
        private class JoinStringHelper : IJoinHelper
        {
            private readonly IDataSource source;
            private string joinString = string.Empty;

            public JoinStringHelper(IDataSource source, string joinString)
            {
                this.source = source;
                this.joinString = joinString;
            }
            public void Build()
            {
                source.Joins.Add(joinString);
            }
        }
        public void Join(string join)
        {
            JoinHelpers.Add(new JoinStringHelper(this, join));
        }

        /// <summary>
        /// Queues a join to T under the given alias and returns it for chaining; nothing is
        /// rendered until the next build.
        /// </summary>
        public IJoinHelper<T, TEntity> Join<T>(string alias)
        {
            var join = new JoinHelper<T, TEntity>(this, alias);
            JoinHelpers.Add(join);
            return join;
        }

        public IJoinHelper<T, TEntity> Join<T>() where T : ModelBase, new()

        {
            return Join<T>(string.Empty);
        }
        public string Where
        {
            get { return @where; }
            // Each assignment appends rather than replaces: conditions a = 1 and b = 2 give "AND a
            // = 1 AND b = 2 ", with a leading AND and a trailing space.
            private set
            {
                @where = @where + "AND " + value + " ";
            }
        }
        /// <summary>
        /// Has effect only when called during a build, before BuildHelper recomputes Where; Prepair
        /// and PrepairNoneQuery clear Wheres first.
        /// </summary>
        public void AddWhere(string @where)
        {
            Wheres.Add(@where);
        }

        public void Select(string extendFieldSelects)
        {
            ExtendFieldSelects.Add(extendFieldSelects);
        }

        /// <summary>
        /// Resets every collected list and rebuilds, then derives the strings. ExtendFieldSelect
        /// comes from the trimmed select items, FieldSearches is Fields plus any searchable joined
        /// columns, and JoinString is the joins separated by spaces. DataSourceParent must be set
        /// beforehand, since the build calls into it.
        /// </summary>
        public void Prepair()
        {
            JoinHelpers.Clear();
            Joins.Clear();
            Wheres.Clear();
            ExtendFieldSelects.Clear();
            ExtendFieldSearchs.Clear();

            BuildHelper();
            ExtendFieldSelect = ExtendFieldSelects.JoinString(f => f.Trim(), ",");
            FieldSearches = Fields;
            if (ExtendFieldSearchs.Count > 0)
            {
                FieldSearches += "," + ExtendFieldSearchs.JoinString(f => f.Trim(), ",");
            }

            JoinString = Joins.JoinString(j => j, " ");
        }

        /// <summary>
        /// Like Prepair but without the select lists: ExtendFieldSelects and ExtendFieldSearchs are
        /// not cleared, and ExtendFieldSelect and FieldSearches keep their previous values.
        /// </summary>
        public void PrepairNoneQuery()
        {
            JoinHelpers.Clear();
            Joins.Clear();
            Wheres.Clear();

            BuildHelper();
            JoinString = Joins.JoinString(j => j, " ");
        }

        /// <summary>
        /// The parent's callbacks and the attribute-driven build run first, so their joins come
        /// before those of queued helpers. Helpers are cleared after rendering so a second build
        /// can't render them twice.
        /// </summary>
        private void BuildHelper()
        {
            DataSourceParent.BeforeBuilding();
            this.Build(DataSourceParent);
            DataSourceParent.AfterBuilding();
            
            JoinHelpers.ForEach(join => join.Build());
            JoinHelpers.Clear();

            // Reset first because the Where setter appends.
            @where = string.Empty;
            Wheres.Where(w => w.IsNotNull()).ForEach(w => Where = w);
        }
    }

    public static class IDataSourceExtenstion
    {
        /// <summary>
        /// Each property of source marked with the Where attribute contributes through the
        /// attribute's own Build; a property whose value is null adds nothing.
        /// </summary>
        public static void BuildWhere(this IDataSource sourceHelper, object source)
        {
            source.GetType().GetListPairPropertyAttribute<Where>()
                .ForEach(wa =>
                {
                    var value = wa.T1.GetValue(source);
                    if (value == null)
                    {
                        return;
                    }

                    wa.T2.Build(wa.T1, value, sourceHelper);
                });
        }

        /// <summary>
        /// Each Join attribute on the source's type gives one clause with e on the left. With
        /// KeyJoin ProductId, no KeyJoinRight and alias p, the clause reads "… p ON e.ProductId =
        /// p.ProductId", followed by ExtendJoin's text.
        /// </summary>
        public static void BuildJoin(this IDataSource sourceHelper, object source)
        {
            source.GetType().GetAttributes<Join>().ForEach(ja =>
            {
                var table = ja.Table;
                var alias = ja.Alias.IsNull() ? $"t_{Singleton<Random>.Inst.Next(99999)}_{Singleton<Random>.Inst.Next(99999)}_{DateTime.Now.Second}" : ja.Alias;
                var join = Singleton<EnumHelper<JoinType, JoinTypeAttribute>>.Inst.GetAttribute(ja.JoinType).SynTax;
                var sb = new StringBuilder(join + " " + table + " " + alias + " ON e." + ja.KeyJoin +
                                           " = " + alias + "." +
                                           (ja.KeyJoinRight.IsNull() ? ja.KeyJoin : ja.KeyJoinRight) + " " +
                                           ja.ExtendJoin(alias));
                // With the attribute's Language flag set and a source implementing ILanguage, the
                // join is narrowed to the source's LanguageId.
                if (ja.Language && source is ILanguage)
                {
                    sb.Append($" AND {alias}.LanguageId = {source.As<ILanguage>().LanguageId}");
                }
                sourceHelper.Joins.Add(sb.ToString());
                // Every comma-separated name in FieldSelect becomes a select item qualified by the
                // alias.
                sourceHelper.ExtendFieldSelects.AddRange(ja.FieldSelect.Split(',')
                    .Select(f => alias + "." + f.Trim()));
            });
        }
        /// <summary>
        /// Where conditions are built before the joins.
        /// </summary>
        public static void Build(this IDataSource sourceHelper,object source)
        {
            BuildWhere(sourceHelper,source);
            BuildJoin(sourceHelper,source);
        }
    }

    public class FieldAlias
    {
        public string RootField { get; set; }
        public string Field { get; set; }

        public string Alias { get; set; }

        /// <summary>
        /// Each comma-separated item must be alias.column, optionally followed by one output name.
        /// "t.Name CustName" gives Alias t, RootField Name and Field CustName. Without a second
        /// word, or with more than two words, Field repeats the column.
        /// </summary>
        public static List<FieldAlias> Get(string extendFieldSelect)
        {
            return extendFieldSelect.Split(',').Select(item =>
             {
                 var words = item.Trim().Split(' ');
                 var fieldAlias = new FieldAlias();
                 var aliasAndField = words[0].Split('.');
                 if (words.Length == 2)
                 {
                     fieldAlias.Field = words[1];
                 }
                 else
                 {
                     fieldAlias.Field = aliasAndField[1];
                 }

                 fieldAlias.RootField = aliasAndField[1];
                 fieldAlias.Alias = aliasAndField[0];
                 return fieldAlias;
             }).ToList();
        }
        public override string ToString()
        {
            return RootField + "." + Field;
        }
    }
}
