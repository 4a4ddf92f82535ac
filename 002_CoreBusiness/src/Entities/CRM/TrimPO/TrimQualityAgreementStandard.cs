/*
 * Trim quality agreement standards: a header row tying a standard code, name and apply date to a
 * QualityAgreement, and detail rows listing inspection criteria with unit of measure, tolerances,
 * gray scale and a pass/fail result. Each entity names its table through a nested TableAttribute
 * and exposes nested query classes built on DataSourceAuto ForCompany, so results are scoped by
 * company. Query properties marked Equal, NotEqual or LesserOrEqual become filters. OnBuilding
 * adds left joins that fill the display-only PropertyInfo members. The detail's display strings
 * depend on UnitType, which only the detail Query's unit-of-measure join loads, so rows read
 * another way format as the default case.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Services;
//using Core.Business.Services.Condition;
//using Core.Business.Services.ViewSource;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;


namespace Core.Business.Entities.CRM.TrimPO
{
    /// <summary>
    /// The nested TableAttribute, applied here as an attribute, supplies the table name and display
    /// name for this entity.
    /// </summary>
    [TrimQualityAgreementStandard.Table]
    public class TrimQualityAgreementStandard : EntityAuthor<TrimQualityAgreementStandard>, ICompanyValidate, IModel<int>, IVersion
    {
        public class TableAttribute : TableInfoAttribute
        {
            public TableAttribute()
            {
                this.TableName = "[CRM.Trim.QualityAgreementStandard]";
                this.Name = "Trim Quality Agreement Standard";
            }
        }


        [FieldIdentity, DataValueField0]
        public int TrimQualityAgreementStandardId { get; set; }

        [Field(Name = "Quality Agreement", TypeRef = typeof(QualityAgreement))]
        public int QualityAgreementId { get; set; }
        [PropertyInfo(Name = "Quality Agreement")]
        public string QualityAgreementName { get; set; }

        [FieldSearch(Name = "Standard Code")]
        [DataTextField("Trim Quality Agreement Standard")]
        [ValidatorLength(Max = 50)]
        public string StandardCode { get; set; }
        [Field(Name = "Standard Name"), ValidatorRequire]
        [ValidatorLength(Max = 250)]
        public string StandardName { get; set; }

        [Field(Name = "Apply Date"), ValidatorRequire]
        public DateTime? ApplyDate { get; set; }

        [Field(Name = "Remark")]
        [ValidatorLength(Max = 500)]
        public string Remark { get; set; }

        /// <summary>
        /// Excluded from updates by FieldDenyUpdate; the detail Query reads this flag through its
        /// join to this table.
        /// </summary>
        [FieldDenyUpdate]
        public bool? HasUsed { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int Version { get; set; }

        

        /// <summary>
        /// Generic key for IModel, aliased to the identity column and left out of JSON output.
        /// </summary>
        [JsonIgnore]
        public int Key { get => this.TrimQualityAgreementStandardId; set => this.TrimQualityAgreementStandardId = value; }

        /// <summary>
        /// Lists standards of one agreement; ExcludeTrimQualityAgreementStandardId maps to the
        /// identity column with NotEqual, so a caller can leave out one given standard.
        /// </summary>
        public class Query : DataSourceAuto<TrimQualityAgreementStandard>.ForCompany
        {
            [Equal]
            public int QualityAgreementId { get; set; }

            [NotEqual(Field = "TrimQualityAgreementStandardId")]
            public int ExcludeTrimQualityAgreementStandardId { get; set; }

            protected override void OnBuilding()
            {
                this.JoinLeft<QualityAgreement>().Gets(
                q => q.QualityAgreementName
                );
            }
        }

        /// <summary>
        /// Same agreement filter, but only standards whose ApplyDate is on or before the supplied
        /// date are returned.
        /// </summary>
        public class QueryForCheckPassFail : DataSourceAuto<TrimQualityAgreementStandard>.ForCompany
        {
            [Equal]
            public int QualityAgreementId { get; set; }

            [LesserOrEqual]
            public DateTime? ApplyDate { get; set; }

            protected override void OnBuilding()
            {
                this.JoinLeft<QualityAgreement>().Gets(
                q => q.QualityAgreementName
                );
            }
        }
    }

   

   

    
}

namespace Core.Business.Entities.CRM.TrimPO
{
    using Core.Attributes.Validators;
    using Core.Business.Entities.ERP.Configs;
    //using Core.Business.Entities.ERP.ItemMat;
    using static Core.Business.Entities.ERP.ShippingSample.QALabs.ShippingSample.QALabs;
    //using Core.Business.Entities.ERP.TrimPO.FitSizes;
    using Core.Business.Entities.ERP.TrimPO.Inspections;
    //using Core.Business.Entities.ERP.TrimPO.Inspections.ConditioningA72h;
    using Core.Business.Enums.ERP;
    using Core.Web.WebBase.HtmlBuilders;
    using static MainDb;
    using Newtonsoft.Json;
    using Result_PassFail = Entities.ERP.Inspections.FabricInspectionLot.PassFail;
    using System;


    /// <summary>
    /// Detail row of a standard; the TableAttribute pattern matches the header's.
    /// </summary>
    [TrimQualityAgreementStandardDetail.Table]
    public class TrimQualityAgreementStandardDetail : EntityAuthor<TrimQualityAgreementStandardDetail>, ICompanyValidate, IModel<int>, IVersion
    {
        public class TableAttribute : TableInfoAttribute
        {
            public TableAttribute()
            {
                this.TableName = "[CRM.Trim.QualityAgreementStandardDetail]";
                this.Name = "Trim Quality Agreement Standard Detail";
            }
        }


        [FieldIdentity, DataValueField0]
        public int TrimQualityAgreementStandardDetailId { get; set; }

        /// <summary>
        /// Links the detail to its header standard despite the field's display name.
        /// </summary>
        [Field(Name = "Quality Agreement")]
        public int TrimQualityAgreementStandardId { get; set; }

        [Field(Name = "Criteria"), ValidatorDenyValue0]
        public int InspectionCriteriaId { get; set; }
        [PropertyInfo(Name = "Inspection Name")]
        public TrimInspectionType TrimInspectionType { get; set; }
        /// <summary>
        /// Empty text for Unknown; any other value shows the Name from the FieldInfoAttribute on
        /// that enum member.
        /// </summary>
        [PropertyInfo(Name = "Inspection Name")]
        public string TrimInspectionTypeName => this.TrimInspectionType == TrimInspectionType.Unknown ? string.Empty
                : Singleton<EnumHelper<TrimInspectionType, FieldInfoAttribute>>.Inst.GetAttribute(this.TrimInspectionType).Name;

        [FieldSearch(Name = "Detail")]
        public int DetailId { get; set; }
        [PropertyInfo(Name = "Detail")]
        public string DetailName { get; set; }

        [Field(Name = "Station Type")]
        public StationType StationType { get; set; }

        [Field(Name = "UoM", TypeRef = typeof(UnitOfMeasurement))]
        [ValidatorDenyValue0]
        public int UnitOfMeasurementId { get; set; }
        [PropertyInfo(Name = "UoM")]
        public string UnitOfMeasurementName { get; set; }
        /// <summary>
        /// Filled only by the Query's unit-of-measure join; it chooses how tolerances and the
        /// result are shown.
        /// </summary>
        [PropertyInfo(Name = "Unit Type")]
        public UnitOfMeasurement.UnitTypes UnitType { get; set; }

        [Field(Name = "Aql", TypeRef = typeof(ERP.TrimPO.AQLs.AQL))]
        public int AqlId { get; set; }

        [Field(Name = "Remark")]
        [ValidatorLength(Max = 500)]
        public string Remark { get; set; }


        #region Properties
        [PropertyInfo(Name = "From Tolerance")]
        public string FromToleranceDisplay => this.FormatFromTolerance(this.UnitType);
        [PropertyInfo(Name = "To Tolerance")]
        public string ToToleranceDisplay => this.FormatToTolerance(this.UnitType);

        [Field(Name = "Tolerance From")]
        public decimal? FromTolerance { get; set; }
        /// <summary>
        /// Checked by ValidatorGreater against FromTolerance.
        /// </summary>
        [Field(Name = "Tolerance To"), ValidatorGreater("FromTolerance")]
        public decimal? ToTolerance { get; set; }

        /// <summary>
        /// Text tolerances shown in place of the decimal pair when UnitType is Distribution.
        /// </summary>
        [Field(Name = "Tolerance From")]
        public string FromToleranceInch { get; set; }
        [Field(Name = "Tolerance To")]
        public string ToToleranceInch { get; set; }

        [Field(Name = "Gray Scale")]
        public int GrayScaleId { get; set; }
        [PropertyInfo(Name = "Gray Scale")]
        public string GrayScaleName { get; set; }

        [PropertyInfo(Name = "Display Order")]
        public int DisplayOrder { get; set; }

        [Field(Name = "Result")]
        public bool? Result { get; set; }
        /// <summary>
        /// Maps the nullable flag to three states: true is Pass, false is Fail, null is Unknown.
        /// </summary>
        [PropertyInfo(Name = "Result")]
        public Result_PassFail Result_PassFail => this.Result == true ? Result_PassFail.Pass : (this.Result == false ? Result_PassFail.Fail : Result_PassFail.Unknown);
        [PropertyInfo(Name = "Result")]
        public string ResultDisplay
            => this.GetResult(this.UnitType, this.Result);

        #endregion Properties

        /// <summary>
        /// AQL units always show "AQL" whatever the flag; otherwise only true gives "PASS", while
        /// false and null both give "FAIL".
        /// </summary>
        private string GetResult(UnitOfMeasurement.UnitTypes unitType, bool? result)
        {
            if (unitType == UnitOfMeasurement.UnitTypes.AQL)
                return "AQL";

            return result == true ? "PASS" : "FAIL";
        }

        /// <summary>
        /// Decimal, AQL, Standard and SampleSize show the decimal (an empty string when null),
        /// Distribution shows the text value, and GrayScale shows the grade name when GrayScaleId
        /// is above 0, else the decimal.
        /// </summary>
        private string FormatFromTolerance(UnitOfMeasurement.UnitTypes unitType)
        {
            switch (unitType)
            {
                case UnitOfMeasurement.UnitTypes.Decimal:
                case UnitOfMeasurement.UnitTypes.AQL:
                case UnitOfMeasurement.UnitTypes.Standard:
                case UnitOfMeasurement.UnitTypes.SampleSize:
                    return this.FromTolerance.ToString();
                case UnitOfMeasurement.UnitTypes.Distribution:
                    return this.FromToleranceInch;
                case UnitOfMeasurement.UnitTypes.GrayScale:
                    return this.GrayScaleId > 0 ? this.GrayScaleName : this.FromTolerance.ToString();
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Mirrors FormatFromTolerance; with a gray scale set (for example GrayScaleId 3) the grade
        /// name already fills the From column, so this column is empty.
        /// </summary>
        private string FormatToTolerance(UnitOfMeasurement.UnitTypes unitType)
        {
            switch (unitType)
            {
                case UnitOfMeasurement.UnitTypes.Decimal:
                case UnitOfMeasurement.UnitTypes.AQL:
                case UnitOfMeasurement.UnitTypes.Standard:
                case UnitOfMeasurement.UnitTypes.SampleSize:
                    return this.ToTolerance.ToString();
                case UnitOfMeasurement.UnitTypes.Distribution:
                    return this.ToToleranceInch;
                case UnitOfMeasurement.UnitTypes.GrayScale:
                    return this.GrayScaleId > 0 ? string.Empty : this.ToTolerance.ToString();
                default:
                    return string.Empty;
            }
        }



        [Field]
        public int CompanyId { get; set; }

        /// <summary>
        /// Read-only here; filled from the header table by the Query join.
        /// </summary>
        [PropertyInfo]
        public bool? HasUsed { get; set; }

        [JsonIgnore]
        public int Key { get => this.TrimQualityAgreementStandardDetailId; set => this.TrimQualityAgreementStandardDetailId = value; }

        [Field]
        public int Version { get; set; }




        /// <summary>
        /// The TrimInspectionType filter is applied under alias "tic", so it relies on the criteria
        /// join in OnBuilding using that same alias.
        /// </summary>
        public class Query : DataSourceAuto<TrimQualityAgreementStandardDetail>.ForCompany
        {
            [Equal]
            public int TrimQualityAgreementStandardId { get; set; }

            [Equal]
            public StationType StationType { get; set; }

            [Equal(Alias = "tic")]
            public TrimInspectionType TrimInspectionType { get; set; }

            protected override void OnBuilding()
            {
                this.JoinLeft<TrimInspectionCriteria>("tic").Gets(e => e.TrimInspectionType);

                // Matches DetailId to TrimInspectionDetailId and copies the detail's Name into
                // DetailName.
                this.JoinLeft<TrimInspectionDetail>("tid", e => e.DetailId)
                    .KeyE(tid => tid.TrimInspectionDetailId)
                    .Get(tid => tid.Name, e => e.DetailName, true);

                // Besides the name, this join loads UnitType, which the tolerance and result
                // display properties read.
                this.JoinLeft<UnitOfMeasurement>()
                    .Get(f => f.Name, e => e.UnitOfMeasurementName, false)
                    .Gets(f => f.UnitType);

                this.JoinLeft<TrimQualityAgreementStandard>()
                    .Get(f => f.HasUsed, false);

                // Gray scale rows match on GrayScaleId and supply both GrayScaleName and
                // DisplayOrder.
                this.JoinLeft<GrayScale>("gs", e => e.GrayScaleId)
                    .KeyE(gs => gs.GrayScaleId)
                    .Gets(gs => gs.GrayScaleName, gs => gs.DisplayOrder);
            }
        }

    }


}
