/*
 * Describes table joins as class attributes: each Join carries the join type, table, alias, both
 * key columns and a select fragment, and one class may carry several of them. JoinEntity fills in
 * the table and the join keys from an entity type's cached SQL metadata instead of taking them as
 * literals.
 */
using System;
using System.Linq;
using Core.Attributes;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.ShSqlCommand;
using Core.Utility;

namespace Core.Business.Services
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class Join : Attribute
    {
        public JoinType JoinType { get; set; }
        public string Table { get; set; }
        public string Alias { get; set; }
        public string KeyJoin { get; set; }
        public string KeyJoinRight { get; set; }
        public string FieldSelect { get; set; }
        /// <summary>
        /// Returns no extra join text by default; a subclass can override it to add text for the
        /// given alias.
        /// </summary>
        public virtual string ExtendJoin(string alias)
        {
            return string.Empty;
        }
        public bool Language
        { get; set; }
    }


    public class JoinTypeAttribute : FieldInfoAttribute
    {
        public string SynTax { get; set; }
    }



    public class JoinEntity : Join
    {

        private Type typeEntity;
        /// <summary>
        /// Re-declared as protected, so outside code sets the table of a JoinEntity only through
        /// TypeEntity.
        /// </summary>
        protected new string Table
        {
            get { return base.Table; }
            set { base.Table = value; }
        }
        public JoinEntity(Type typeEntity)
        {
            TypeEntity = typeEntity;
        }
        public Type TypeEntity
        {
            get { return typeEntity; }
            set
            {
                typeEntity = value;
                var tSql = TSqlBuilderCache.Inst[typeEntity];
                Table = tSql.TableInfo.TableName;
                // With no primary key, KeyJoin and KeyJoinRight keep their previous values; with
                // several keys, only the first one is used for both sides.
                if (tSql.FieldPKs.Count > 0)
                {
                    KeyJoin = KeyJoinRight = tSql.FieldPKs.FirstOrDefault().FieldName;
                }
            }
        }
    }
}
