/*
 * Entity for CMP templates in [ERP.Configs.CMP.Templates]. Each template carries a required name,
 * a product type (StyleCategoryId), an Activated flag, a description, a version and author audit
 * columns. The nested DataSource lists templates for a company, can filter by category, and
 * left-joins [ERP.Configs.StyleCategories] to fill StyleCategoryName. The nested Detail class maps
 * the template's detail rows, which point back through CmpTemplateId. Detail.GetDetails loads a
 * template's rows ordered by Stt, using its own DataSource that joins machine, feature and timing
 * names.
 */
using Core.Business.Entities.ERP.Configs;
//using Core.Business.Entities.Shared.Users;
//using Core.Business.Entities.Statistics;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using static Core.Business.Entities.ERP.PO.PurchaseOrder.Style.Technical;
using static Core.Business.Entities.ERP.PO.PurchaseOrder.Style.Technical.CMP;
using Core.Attributes;
using Core.Attributes.Validators;

namespace Core.Business.Entities.ERP.CMP
{
    [TableInfo(TableName = "[ERP.Configs.CMP.Templates]", NeedValidateDelete = true, Name = "Cmp Template")]
    [TableExcludeValidateDelete(TableName = "[ERP.Configs.CMP.Templates.Details]")]
    public class CmpTemplate : BaseCMP<CmpTemplate>, ICompanyValidate, IVersion, IModel<int>, IEntityForLogShowName, IAuthor
    {
        #region Dinh danh doi tuong
        [FieldIdentity]
        public int CmpTemplateId { get; set; }
        [Field]
        public int CompanyId { get; set; }
        [FieldSearch(Name = "Name")]
        [ValidatorRequire()]
        [ValidatorLength(Max = 200)]
        public string Name { get; set; }
        /// <summary>
        /// ValidatorDenyValue0 rejects 0. A template saved with no category chosen, where the int
        /// default is 0, fails validation.
        /// </summary>
        [Field(Name = "Product Type", TypeRef = typeof(StyleCategory))]
        [ValidatorDenyValue0()]
        public int StyleCategoryId { get; set; }
        /// <summary>
        /// Not a Field. Its value comes from the join below, where FieldSelect "Name
        /// StyleCategoryName" aliases the category's Name column.
        /// </summary>
        [PropertyInfo(Name="Product Type")]
        public string StyleCategoryName { get; set; }
        [Field(Name = "Activated")]
        public bool Activated { get; set; }
        [Field(Name = "Description")]
        [ValidatorLength(Max = 500)]
        public string Description { get; set; }

        [Field]
        public int Version { get; set; }
        [JsonIgnore]
        public int Key
        {
            get
            {
                return CmpTemplateId;
            }

            set
            {
                CmpTemplateId = value;
            }
        }

        #endregion
        /// <summary>
        /// The left join keeps templates whose category has no match; StyleCategoryName is then
        /// empty for those rows.
        /// </summary>
        [Join(JoinType = JoinType.Left, Table = "[ERP.Configs.StyleCategories]", KeyJoin = "StyleCategoryId", FieldSelect = "Name StyleCategoryName")]
        public class DataSource : DataSourceAuto<CmpTemplate>.ForCompany
        {
            /// <summary>
            /// Equality filter: setting StyleCategoryId = 3 limits results to templates in category
            /// 3.
            /// </summary>
            [Where.Equal]
            public int StyleCategoryId { get; set; }
        }

        /// <summary>
        /// Row number labelled "Stt". It is a PropertyInfo, not a stored Field.
        /// </summary>
        [PropertyInfo(Name = "Stt")]
        public int Row { get; set; }

        /// <summary>
        /// The four audit columns are nullable and marked LogWhenChange = false, so edits to them
        /// are not logged as changes.
        /// </summary>
        [Field(Name = "Creator", LogWhenChange = false)]
        public int? CreatedByUserId { get; set; }
        [Field(Name = "Created Date", LogWhenChange = false)]
        public DateTime? CreatedDate { get; set; }
        [Field(Name = "Modifier", LogWhenChange = false)]
        public int? UpdatedByUserId { get; set; }
        [Field(Name = "Modified Date", LogWhenChange = false)]
        public DateTime? UpdatedDate { get; set; }

        /// <summary>
        /// Display names for the creator and modifier. They are PropertyInfo, not Field, so they
        /// are not written as columns.
        /// </summary>
        [PropertyInfo(Name = "Creator")]
        public string CreatedByUserName { get; set; }
        [PropertyInfo(Name = "Modifier")]
        public string UpdatedByUserName { get; set; }

        /// <summary>
        /// One detail row of a template. It has its own identity and a foreign key to the parent
        /// CmpTemplate.
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.CMP.Templates.Details]", Name = "Template Cmp Detail")]
        public class Detail : BaseDetail<Detail>, IModel<int>, IModelForeign<int, Detail>, IModelForeign<int>
        {
            [FieldIdentity]
            public int TemplateOperationDetailId { get; set; }
            [Field]
            public int CmpTemplateId { get; set; }

            [JsonIgnore]
            public int Key
            {
                get
                {
                    return TemplateOperationDetailId;
                }

                set
                {
                    TemplateOperationDetailId = value;
                }
            }
            /// <summary>
            /// KeyForeign aliases CmpTemplateId, which links the row to its parent through
            /// IModelForeign.
            /// </summary>
            [JsonIgnore]
            public int KeyForeign
            {
                get
                {
                    return CmpTemplateId;
                }

                set
                {
                    CmpTemplateId = value;
                }
            }

            /// <summary>
            /// Inside Detail, the name DataSource resolves to Detail.DataSource, not the outer
            /// template DataSource. GetDetails(5) therefore returns the detail rows whose
            /// CmpTemplateId is 5. The method uses none of the instance's own state.
            /// </summary>
            public List<Detail> GetDetails(int key)
            {
                var dataSource = new DataSource
                {
                    CmpTemplateId = key,
                };
                // The rows come back sorted by Stt.
                dataSource.FieldOrder = "Stt";
                // PrepairAndGet runs the query that was built and returns its rows as a list.
                return dataSource.PrepairAndGet();
            }
            /// <summary>
            /// The three left joins add display names for the machine, feature and operation
            /// timing. A detail row with no match in any of them is still returned.
            /// </summary>
            [Join(JoinType = JoinType.Left, Table = "[ERP.Configs.Machines]", KeyJoin = "MachineId", FieldSelect = "Name CmpMachineName")]
            [Join(JoinType = JoinType.Left, Table = "[ERP.Configs.CMP.Features]", KeyJoin = "CmpFeatureId", FieldSelect = "Name CmpFeatureName")]
            [Join(JoinType = JoinType.Left, Table = "[ERP.Configs.CMP.Operations.Timings]", KeyJoin = "OperationTimingId", FieldSelect = "Name OperationTimingName")]
            public class DataSource : DataSourceAuto<Detail>
            {
                /// <summary>
                /// Equality filter that restricts the detail rows to a single template.
                /// </summary>
                [Where.Equal]
                public int CmpTemplateId { get; set; }
            }
        }
    }
}
