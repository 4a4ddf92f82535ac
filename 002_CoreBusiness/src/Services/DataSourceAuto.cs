/*
 * Builds and runs paged, filtered queries, bulk updates, deletes and summaries over one entity
 * table, using module routines on the User Db model. Callers add joins and WHERE fragments to the
 * Sql helper. Prepair then checks Condition once and, if it is true, lets the helper build the SQL
 * pieces. GetEntities and GetTotal combine those pieces with the paging, search and sort settings
 * inherited from the base module. Delele, Update and the grouped summary prepare the helper
 * themselves. When Service is null, calls go through the shared User Db instance; otherwise they
 * go through a new one bound to Service.
 */
using Core.Business.Entities;
using Core.DataBase.ADOProvider;
using Core.Extensions;
using Core.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;

namespace Core.Business.Services
{
    public class DataSourceAuto<TEntity> : Core.Utility.DataSource<TEntity>.Module, ISourceUpdateSet<TEntity>, IDataSourceParent, IDataSourceParent<TEntity> where TEntity : ModelBase, new()
    {
        /// <summary>
        /// ForCompany only adds the company marker interfaces. Its query behaviour is inherited
        /// unchanged.
        /// </summary>
        public class ForCompany : DataSourceAuto<TEntity>, ICompanyNeedDefault, ICompanyValidate
        {
        }

        public DataSourceAuto()
        {
            // The helper gets this instance as its parent, which is the link through which the
            // IDataSourceParent hooks below can be reached.
            Sql = new DataSourceHelper<TEntity> { DataSourceParent = this };
        }

        /// <summary>
        /// Ket noi db
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataBase.ADOProvider.IDataBaseService Service { get; set; }

        /// <summary>
        /// Passed as the company argument to each module call below.
        /// </summary>
        public int CompanyId { get; set; }

        /// <summary>
        /// Where Hàm Dữ liệu ở MaiDb mới vào
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataSourceHelper<TEntity> Sql { get; private set; }

        /// <summary>
        /// Holds the SQL text from the SqlOutput parameter of the last GetEntities, Update or
        /// grouped summary call. Delele and GetTotal leave it unchanged.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string SqlQuery { get; private set; }

        #region *** SQL Expression ***
        /// <summary>
        /// Every Join overload ends in Sql.Join&lt;T&gt;. Forms without an alias pass an empty
        /// string, Key sets the join columns, and Left or Right changes the join kind.
        /// </summary>
        public IJoinHelper<T, TEntity> Join<T>(string alias)
        {
            return Sql.Join<T>(alias);
        }

        public IJoinHelper<T, TEntity> Join<T>(string alias, Expression<Func<TEntity, object>> keyJoin)
        {
            return Sql.Join<T>(alias).Key(keyJoin);
        }

        /// <summary>
        /// The TT overloads take the join key from a property of a type other than TEntity.
        /// </summary>
        public IJoinHelper<T, TEntity> Join<T, TT>(string alias, Expression<Func<TT, object>> keyJoin)
        {
            return Sql.Join<T>(alias).Key(keyJoin);
        }

        public IJoinHelper<T, TEntity> Join<T>()
        {
            return Join<T>(string.Empty);
        }

        public IJoinHelper<T, TEntity> Join<T>(Expression<Func<TEntity, object>> keyJoin)
        {
            return Join<T>(string.Empty).Key(keyJoin);
        }

        public IJoinHelper<T, TEntity> Join<T, TT>(Expression<Func<TT, object>> keyJoin)
        {
            return Join<T>(string.Empty).Key(keyJoin);
        }

        public IJoinHelper<T, TEntity> JoinLeft<T>(string alias)
        {
            return Join<T>(alias).Left();
        }

        public IJoinHelper<T, TEntity> JoinLeft<T>(string alias, Expression<Func<TEntity, object>> keyJoin)
        {
            return JoinLeft<T>(alias).Key(keyJoin);
        }

        public IJoinHelper<T, TEntity> JoinLeft<T, TT>(string alias, Expression<Func<TT, object>> keyJoin)
        {
            return JoinLeft<T>(alias).Key(keyJoin);
        }

        public IJoinHelper<T, TEntity> JoinLeft<T>()
        {
            return JoinLeft<T>(string.Empty);
        }

        public IJoinHelper<T, TEntity> JoinLeft<T>(Expression<Func<TEntity, object>> keyJoin)
        {
            return JoinLeft<T>().Key(keyJoin);
        }

        public IJoinHelper<T, TEntity> JoinLeft<T, TT>(Expression<Func<TT, object>> keyJoin)
        {
            return JoinLeft<T>().Key(keyJoin);
        }

        public IJoinHelper<T, TEntity> JoinRight<T>(string alias)
        {
            return Join<T>(alias).Right();
        }

        public IJoinHelper<T, TEntity> JoinRight<T>(string alias, Expression<Func<TEntity, object>> keyJoin)
        {
            return JoinRight<T>(alias).Key(keyJoin);
        }

        public IJoinHelper<T, TEntity> JoinRight<T, TT>(string alias, Expression<Func<TT, object>> keyJoin)
        {
            return JoinRight<T>(alias).Key(keyJoin);
        }

        public IJoinHelper<T, TEntity> JoinRight<T>()
        {
            return JoinRight<T>(string.Empty);
        }

        public IJoinHelper<T, TEntity> JoinRight<T>(Expression<Func<TEntity, object>> keyJoin)
        {
            return JoinRight<T>().Key(keyJoin);
        }

        public IJoinHelper<T, TEntity> JoinRight<T, TT>(Expression<Func<TT, object>> keyJoin)
        {
            return JoinRight<T>().Key(keyJoin);
        }

        /// <summary>
        /// The raw SQL fragment is appended to Sql.Wheres as it is. Returning this lets calls
        /// chain.
        /// </summary>
        public DataSourceAuto<TEntity> Where(string where)
        {
            Sql.Wheres.Add(where);

            return this;
        }
        #endregion

        protected virtual void OnBeforePrepair() { }

        /// <summary>
        /// This method is sealed, so subclasses customize through OnBeforePrepair and Condition
        /// instead. Condition is read once and cached, so GetEntities and GetTotal use this value
        /// even if Condition changes later. When it is false, Sql.Prepair is skipped.
        /// </summary>
        public sealed override void Prepair()
        {
            OnBeforePrepair();

            condition = Condition;

            if (condition)
                Sql.Prepair();
        }

        protected virtual bool Condition => true;

        private bool condition;

        protected virtual void OnBeforeBuilding() { }

        /// <summary>
        /// These explicit interface members route the helper's callbacks to the overridable
        /// OnBeforeBuilding and OnBuilding.
        /// </summary>
        void IDataSourceParent.BeforeBuilding()
        {
            OnBeforeBuilding();
        }

        protected virtual void OnBuilding() { }

        void IDataSourceParent.AfterBuilding()
        {
            OnBuilding();
        }

        protected override List<TEntity> GetEntities()
        {
            // If Prepair was never called, the cached condition is still false, so an empty list
            // is returned without querying.
            if (!condition)
                return new List<TEntity>();

            var asAlias = default(FieldAlias);

            // If FieldOrder matches an alias parsed from ExtendFieldSelect, FieldOrder is replaced
            // by that alias's RootField and the alias is passed on to the query. Otherwise the
            // alias argument stays empty.
            if (Sql.ExtendFieldSelect.IsNotNull())
            {
                asAlias = FieldAlias.Get(Sql.ExtendFieldSelect).FirstOrDefault(fa => fa.Field == base.FieldOrder);

                if (asAlias != null)
                    FieldOrder = asAlias.RootField;
            }

            var service = Service == null ? ModelBase<Entities.User.Db>.Inst : ModelBase<Entities.User.Db>.New.InService(Service);

            // The IAuthor flag is true for entities derived from MainDb.EntityAuthor.
            var result = service.ModuleGetData<TEntity>(KeySearch
                ,
                Sql.TableName
                ,
                Sql.FieldSearches
                ,
                CompanyId
                ,
                Singleton<TEntity>.Inst is IAuthor
                ,
                Start
                ,
                Length
                ,
                FieldOrder
                ,
                Dir
                ,
                asAlias == null ? string.Empty : asAlias.Alias
                ,
                Sql.JoinString
                ,
                Sql.Where
                ,
                Sql.ExtendFieldSelect
                );

            // T2 holds the output parameters. The one named SqlOutput carries the SQL that was
            // generated.
            SqlQuery = Convert.ToString((result.T2["SqlOutput", string.Empty] as IDbDataParameter).Value);

            return result.T1;
        }

        /// <summary>
        /// Returns 0 when the cached condition is false, which matches the empty list from
        /// GetEntities.
        /// </summary>
        protected override int GetTotal()
        {
            if (condition)
                return (Service == null ? ModelBase<Entities.User.Db>.Inst : ModelBase<Entities.User.Db>.New.InService(Service)).ModuleGetDataCount(KeySearch
                    ,
                    Sql.TableName
                    ,
                    Sql.FieldSearches
                    ,
                    CompanyId
                    ,
                    Sql.JoinString
                    ,
                    Sql.Where
                    );
            return 0;
        }

        /// <summary>
        /// Unlike the query path, this re-reads Condition directly instead of using the cached
        /// value, and it prepares the helper itself with PrepairNoneQuery. A service passed in
        /// takes priority over the Service property. The result is T1 of the module result.
        /// </summary>
        public int Delele(IDataBaseService service = null)
        {
            if (!Condition)
                return 0;

            Sql.PrepairNoneQuery();

            if (service == null)
                service = Service;

            var result = (service == null ? ModelBase<Entities.User.Db>.Inst : ModelBase<Entities.User.Db>.New.InService(service)).ModuleDelete(KeySearch
                ,
                Sql.TableName
                ,
                Sql.FieldSearches
                ,
                CompanyId
                ,
                Sql.JoinString
                ,
                Sql.Where
                );

            return result.T1;
        }

        /// <summary>
        /// The sets are joined with commas into one list. For example, "A = 1" and "B = 2" become
        /// "A = 1,B = 2".
        /// </summary>
        public int Update(List<string> sets, IDataBaseService service = null)
        {
            if (!Condition)
                return 0;

            Sql.PrepairNoneQuery();

            if (service == null)
                service = Service;

            var result = (service == null ? ModelBase<Entities.User.Db>.Inst : ModelBase<Entities.User.Db>.New.InService(service)).ModuleUpdate(KeySearch
                ,
                Sql.TableName
                ,
                Sql.FieldSearches
                ,
                CompanyId
                ,
                Sql.JoinString
                ,
                Sql.Where
                ,
                sets.JoinString(s => s, ",")
                );

            SqlQuery = Convert.ToString((result.T2["SqlOutput", string.Empty] as IDbDataParameter).Value);

            return result.T1;
        }

        /// <summary>
        /// Uses Sql.SumFields without checking condition, so the helper should already be prepared.
        /// </summary>
        public sealed override TEntity GetSummary()
        {
            return (Service == null ? ModelBase<Entities.User.Db>.Inst : ModelBase<Entities.User.Db>.New.InService(Service)).ModuleGetDataSummary<TEntity>(KeySearch, Sql.TableName, Sql.FieldSearches, Sql.SumFields, CompanyId, Sql.JoinString, Sql.Where);
        }

        /// <summary>
        /// Prepares the helper without running OnBeforePrepair or checking Condition, then returns
        /// the summary row.
        /// </summary>
        public TEntity PrepairAndSummary()
        {
            Sql.Prepair();

            return GetSummary();
        }

        /// <summary>
        /// select and groupBy are joined with a comma to form the select list, so the group columns
        /// are always selected too. For example, "SUM(Qty) Qty" and "StyleId" give "SUM(Qty)
        /// Qty,StyleId".
        /// </summary>
        public List<TSummary> PrepairAndSummary<TSummary>(string select, string groupBy) where TSummary : new()
        {
            Sql.PrepairNoneQuery();

            var result = (Service == null ? ModelBase<Entities.User.Db>.Inst : ModelBase<Entities.User.Db>.New.InService(Service)).ModuleSummary<TSummary>(CompanyId, Sql.Where, select + "," + groupBy, Sql.TableName, groupBy);

            SqlQuery = Convert.ToString((result.T2["SqlOutput", string.Empty] as IDbDataParameter).Value);

            return result.T1;
        }

        /// <summary>
        /// Each Set call starts a new SourceUpdate bound to this source, so separate calls do not
        /// share pending assignments.
        /// </summary>
        public ISourceUpdate<TEntity> Set<TValue>(Expression<Func<TEntity, TValue>> ex, TValue value)
        {
            return GetUpdater().Set(ex, value);
        }

        public ISourceUpdate<TEntity> SetE(Expression<Func<TEntity, object>> ex, string value)
        {
            return GetUpdater().SetE(ex, value);
        }

        public ISourceUpdate<TEntity> Set<TEntityJoin>(Expression<Func<TEntity, object>> ex, Expression<Func<TEntity, object>> value)
        {
            return GetUpdater().Set<TEntityJoin>(ex, value);
        }

        public ISourceUpdate<TEntity> GetUpdater()
        {
            return new SourceUpdate<TEntity> { Source = this };
        }
    }
}
