/*
 * Provides a generic base for fabric defect lookup rows kept in one table, together with the
 * position-kind concrete class. The base carries id, kind, code, activation and company columns
 * and derives a display name for the kind. It also supplies a company-scoped Query that filters by
 * kind and activation. Each concrete subclass, this position class and the density class, adds its
 * own labelled Name column.
 */
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.IPO;
using Core.DataBase.ADOProvider.Attributes;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using Core.DataBase.ADOProvider;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.Attributes;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// Shares this table with IpoFabricDefectDensity; only the labels on Name differ between the
    /// two.
    /// </summary>
    [TableInfo(TableName = "[ERP.IPO.Fabrics.DefectPositions]", Name = "PO Fabric Defect Position")]
    public class IpoFabricDefectPosition : IpoFabricDefectPosition<IpoFabricDefectPosition>
    {
        #region ------------------ COLUMN ------------------------

        [FieldSearch(Name = "Defect Position")]
        [ValidatorRequire]
        [ValidatorLength(Max = 250)]
        [DataTextField("Fabric Defect Position")]
        public string Name { get; set; }
        #endregion ------------------ END COLUMN ------------------------
    }

    /// <summary>
    /// The self-referencing T types EntityAuthor and Query to the concrete subclass. A Query over
    /// IpoFabricDefectDensity therefore yields density objects, not base objects.
    /// </summary>
    public abstract class IpoFabricDefectPosition<T> : EntityAuthor<T>, ICompanyValidate, IModel<int>
        where T : IpoFabricDefectPosition<T>, new()
    {
        #region ------------------ COLUMN ------------------------

        /// <summary>
        /// Not Null
        /// </summary>
        [FieldIdentity]
        [DataValueField0]
        public int FabricDefectPositionId { get; set; }

        /// <summary>
        /// 1 - Position , 2 - Density
        /// </summary>
        [Field(Name = "Kind")]
        public IpoKindOfDefect KindOfDefect { get; set; }

        /// <summary>
        /// Reads the FieldInfo attribute on the current KindOfDefect value through a shared
        /// EnumHelper instance and returns its Name. It is recomputed on every read and is not a
        /// stored column.
        /// </summary>
        [PropertyInfo(Name = "Kind")]
        public string KindOfDefectName { get { return Singleton<EnumHelper<IpoKindOfDefect, Core.Attributes.FieldInfoAttribute>>.Inst.GetAttribute(KindOfDefect).Name; } }

        [Field(Name = "Code")]
        public int? Code { get; set; }

        [Field(Name = "Activated")]
        public bool? Activated { get; set; }

        [Field]
        public int CompanyId { get; set; }
        #endregion ------------------ END COLUMN ------------------------

        #region ------------------ PROPERTY ------------------------
        /// <summary>
        /// Exposes the identity for IModel&lt;int&gt; and is left out of JSON, so the id is not
        /// serialized a second time.
        /// </summary>
        [JsonIgnore]
        public int Key { get { return FabricDefectPositionId; } set { FabricDefectPositionId = value; } }
        #endregion ------------------ END PROPERTY ------------------------

        #region ------------------ CLASS ------------------------
        #region CLASS Query
        public class Query : DataSourceAuto<T>.ForCompany
        {
            [Where.Equal]
            public IpoKindOfDefect KindOfDefect { get; set; }

            /// <summary>
            /// Nullable, so Query can express "no activation filter" separately from true or false.
            /// </summary>
            [Where.Equal]
            public bool? Activated { get; set; }
        }
        #endregion Class Query
        #endregion ------------------ END CLASS ------------------------
    }
}
