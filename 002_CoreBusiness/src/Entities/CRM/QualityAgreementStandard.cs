/*
 * Maps a quality agreement standard: a dated, coded standard that belongs to one quality agreement
 * and has its own company, version and original id. Two nested queries list the standards of an
 * agreement. Query handles general listing and can exclude one id. QueryForCheckPassFail picks the
 * standard in force on a purchase order's creation date. Both left join the agreement to fill
 * QualityAgreementName.
 */
using Core.DataBase.ADOProvider.Attributes;
using System;
using System.Globalization;
using Core.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using Core.Business.Services;
using static Core.Business.Services.Where;
//using Core.Ultities;
using Core.Extensions;
using Core.Business.Entities.ERP.PO;
using Core.Attributes.Validators;
using Core.DataBase.ADOProvider;
using Newtonsoft.Json;

namespace Core.Business.Entities.CRM
{
    [TableInfo(TableName = "[CRM.QualityAgreementStandards]", Name = "Contact In Charge")]
    public class QualityAgreementStandard : MainDb.EntityAuthor<QualityAgreementStandard>, IModel<int>, ICompanyValidate, IVersion, IOriginalId
    {
        [FieldIdentity()]
        [DataValueField0()]
        public int QualityAgreementStandardId { get; set; }

        [Field(Name = "Quality Agreement", TypeRef = typeof(QualityAgreement))]
        public int QualityAgreementId { get; set; }

        /// <summary>
        /// QualityAgreementName and the customer values are declared with PropertyInfo, not Field;
        /// the nested queries fill QualityAgreementName from the join.
        /// </summary>
        [Core.Attributes.PropertyInfo(Name = "Quality Agreement")]
        public string QualityAgreementName { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Customer")]
        public int CustomerId { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Customer")]
        public string CustomerName { get; set; }

        [FieldSearch(Name = "Standard Code")]
        [DataTextField("Quality Agreement Standard")]
        [ValidatorLength(Max = 50)]
        public string StandardCode { get; set; }

        [FieldSearch(Name = "Standard Name")]
        [ValidatorRequire]
        [ValidatorLength(Max = 250)]
        public string StandardName { get; set; }

        [Field(Name = "Apply Date")]
        [ValidatorRequire]
        public DateTime? ApplyDate { get; set; }

        [Field(Name = "Remark")]
        [ValidatorLength(Max = 500)]
        public string Remark { get; set; }

        [Field()]
        public int CompanyId { get; set; }

        [Field()]
        public int Version { get; set; }

        [FieldDenyUpdate()]
        public bool? HasUsed { get; set; }
        public class Query : DataSourceAuto<QualityAgreementStandard>.ForCompany
        {
            [Equal]
            public int QualityAgreementId { get; set; }

            /// <summary>
            /// Maps onto QualityAgreementStandardId with a not-equal test, so a given standard can
            /// be left out of the result.
            /// </summary>
            [NotEqual(Field = "QualityAgreementStandardId")]
            public int ExcludeQualityAgreementStandardId { get; set; }

            protected override void OnBuilding()
            {
                JoinLeft<QualityAgreement>()
                    .Gets(q => q.QualityAgreementName);
            }
        }

        public class QueryForCheckPassFail : DataSourceAuto<QualityAgreementStandard>.ForCompany
        {
            [Equal]
            public int QualityAgreementId { get; set; }

            public DateTime? POCreatedDate { get; set; }

            protected override void OnBuilding()
            {
                JoinLeft<QualityAgreement>()
                    .Gets(q => q.QualityAgreementName);

                // Without a PO date, no date filter is added.
                if (POCreatedDate.IsNotNull())
                {
                    // Keeps only rows whose ApplyDate equals the latest ApplyDate on or before the
                    // PO date for this agreement. For example, with standards applied on the 1st
                    // and the 20th and a PO created on the 15th, only the rows of the 1st match.
                    // The date is cut to its day and written as yyyyMMdd with invariant culture,
                    // so the time of day is ignored.
                    Sql.Wheres.Add($"e.ApplyDate = (SELECT MAX(ApplyDate) FROM [CRM.QualityAgreementStandards] WHERE ApplyDate <= '{POCreatedDate?.Date.ToString("yyyyMMdd", CultureInfo.InvariantCulture)}' and QualityAgreementId = {QualityAgreementId})");
                }
            }
        }
        #region Interface

        /// <summary>
        /// Key maps onto QualityAgreementStandardId for IModel.
        /// </summary>
        [JsonIgnore]
        public int Key { get => QualityAgreementStandardId; set => QualityAgreementStandardId = value; }

        #endregion
        [Field()]
        public int OriginalId { get; set; }
    }
}
