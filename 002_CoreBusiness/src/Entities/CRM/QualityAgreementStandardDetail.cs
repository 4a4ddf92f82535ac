/*
 * Maps one criterion line of a quality agreement standard: the fabric inspection and detail it
 * checks, its unit, a tolerance range, a standard value and a pass/fail result. Tolerances are
 * stored in three forms: percent decimals, inch text and a gray scale id. The UnitType read from
 * the joined unit of measurement chooses which form FromTolerance and ToTolerance show. The nested
 * Query loads the lines of one standard and left joins inspection, detail, unit, gray scale and
 * parent standard to fill the display-only properties.
 */
using Core.DataBase.ADOProvider.Attributes;
using System;
using Core.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using Core.Business.Services;
using Core.Business.Entities.ERP.Inspections;
using Core.Business.Enums.ERP;
using Core.Utility;
using Core.Business.Entities.ERP.IPO;
using Core.Business.Entities.ERP.Configs;
using Core.Attributes.Validators;
using static Core.Business.Entities.ERP.ShippingSample.QALabs.ShippingSample.QALabs;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Newtonsoft.Json;

namespace Core.Business.Entities.CRM
{
    [TableInfo(TableName = "[CRM.QualityAgreementStandardDetails]", Name = "Quality Agreement Standard Detail")]
    public class QualityAgreementStandardDetail : MainDb.EntityAuthor<QualityAgreementStandardDetail>, ICompanyValidate, IModel<int>, IVersion
    {
        [FieldIdentity()]
        public int QualityAgreementStandardDetailId { get; set; }
        [Field(Name = "Quality Agreement")]
        public int QualityAgreementStandardId { get; set; }

        /// <summary>
        /// ValidatorDenyValue0 rejects 0, so every line must name a criterion.
        /// </summary>
        [Field(Name = "Criteria", TypeRef = typeof(FabricInspection))]
        [ValidatorDenyValue0()]
        public int FabricInspectionId { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Inspection Type")]
        public FabricInspectionType FabricInspectionType { get; set; }

        /// <summary>
        /// Display label taken from the FieldInfo attribute on the enum member; Unknown gives an
        /// empty string.
        /// </summary>
        [Core.Attributes.PropertyInfo(Name = "Inspection Type")]
        public string FabricInspectionName => FabricInspectionType != FabricInspectionType.Unknown ? EnumHelper<FabricInspectionType, FieldInfoAttribute>.Inst
             .GetAttribute(FabricInspectionType).Name : string.Empty;


        [FieldSearch(Name = "Detail", TypeRef = typeof(FabricInspectionDetail))]
        public int FabricInspectionDetailId { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Detail")]
        public string FabricInspectionDetailName { get; set; }

        [Field(Name = "L/D Type")]
        public LDType LDTypeId { get; set; }

        /// <summary>
        /// Same lookup for the L/D type; the null-conditional gives null when the member has no
        /// attribute.
        /// </summary>
        [Core.Attributes.PropertyInfo(Name = "L/D Type")]
        public string LDTypeName => LDTypeId != LDType.Unknown ? EnumHelper<LDType, FieldInfoAttribute>.Inst.GetAttribute(LDTypeId)?.Name : string.Empty;

        [Field(Name = "UoM", TypeRef = typeof(UnitOfMeasurement))]
        public int UnitOfMeasurementId { get; set; }

        [Core.Attributes.PropertyInfo(Name = "UoM")]
        public string UnitOfMeasurementName { get; set; }

        /// <summary>
        /// UnitType is neither Field nor PropertyInfo; Query fills it from the unit join, and both
        /// tolerance getters switch on it.
        /// </summary>
        public UnitOfMeasurement.UnitTypes UnitType { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Tolerance From")]
        public string FromTolerance => GetFromTolerance(UnitType);

        [Core.Attributes.PropertyInfo(Name = "Tolerance To")]
        public string ToTolerance => GetToTolerance(UnitType);

        [Field(Name = "Tolerance From")]
        public decimal? FromTolerancePercent { get; set; }

        /// <summary>
        /// ValidatorGreater ties ToTolerancePercent to FromTolerancePercent; the inch and gray
        /// scale forms have no such comparison.
        /// </summary>
        [Field(Name = "Tolerance To")]
        [ValidatorGreater(nameof(FromTolerancePercent))]
        public decimal? ToTolerancePercent { get; set; }

        [Field(Name = "Tolerance From")]
        public string FromToleranceInch { get; set; }

        [Field(Name = "Tolerance To")]
        public string ToToleranceInch { get; set; }
        
        /// <summary>
        /// GrayScaleId shares the Tolerance From label, and through the join it supplies
        /// GrayScaleName, the From text for gray scale units.
        /// </summary>
        [Field(Name = "Tolerance From")]
        public int? GrayScaleId { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Tolerance From")]
        public string GrayScaleName { get; set; }
        
        /// <summary>
        /// DisplayOrder comes from the gray scale join in Query, not from this table.
        /// </summary>
        [Core.Attributes.PropertyInfo(Name = "Display Order")]
        public int DisplayOrder { get; set; }

        [PropertyInfo]
        public bool? HasUsed { get; set; }

        [Field(Name = "Result")]
        public bool? Result { get; set; }

        /// <summary>
        /// Only Result == true reads PASS; false and null both read FAIL.
        /// </summary>
        [PropertyInfo(Name = "Result")]
        public string ResultName { get { return Result == true ? "PASS" : "FAIL"; } }

        [Field()]
        public int CompanyId { get; set; }

        [Field()]
        public int Version { get; set; }

        [Field(Name = "Standard Value")]
        public decimal? StandardValue { get; set; }

        #region Interface
        [JsonIgnore]
        public int Key { get => QualityAgreementStandardDetailId; set => QualityAgreementStandardDetailId = value; }

        #endregion

        /// <summary>
        /// Picks the From text by unit type. Decimal gives the percent as text, and null becomes
        /// empty because a nullable's ToString returns an empty string when it has no value.
        /// Distribution gives the inch text, GrayScale gives the gray scale name, and any other
        /// type gives an empty string.
        /// </summary>
        private string GetFromTolerance(UnitOfMeasurement.UnitTypes unitType)
        {
            switch (unitType)
            {
                case UnitOfMeasurement.UnitTypes.Decimal:
                    return FromTolerancePercent.ToString();
                case UnitOfMeasurement.UnitTypes.Distribution:
                    return FromToleranceInch;
                case UnitOfMeasurement.UnitTypes.GrayScale:
                    return GrayScaleName;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Works like GetFromTolerance but has no GrayScale case, so gray scale units show an empty
        /// To value.
        /// </summary>
        private string GetToTolerance(UnitOfMeasurement.UnitTypes unitType)
        {
            switch (unitType)
            {
                case UnitOfMeasurement.UnitTypes.Decimal:
                    return ToTolerancePercent.ToString();
                case UnitOfMeasurement.UnitTypes.Distribution:
                    return ToToleranceInch;
                default:
                    return "";
            }
        }

        public class Query : DataSourceAuto<QualityAgreementStandardDetail>.ForCompany
        {
            [Equal]
            public int QualityAgreementStandardId { get; set; }

            /// <summary>
            /// Each join fills display properties: the inspection's type, the detail's name, the
            /// unit's type and name, and the gray scale's name and order, matched through
            /// GrayScaleId. The last join fills HasUsed from the parent standard.
            /// </summary>
            protected override void OnBuilding()
            {
                JoinLeft<FabricInspection>()
                    .Gets(f => f.FabricInspectionType);
                JoinLeft<FabricInspectionDetail>()
                    .Get(f => f.Name, e => e.FabricInspectionDetailName, true);
                JoinLeft<UnitOfMeasurement>()
                    .Gets(e => e.UnitType)
                    .Get(f => f.Name, e => e.UnitOfMeasurementName, false);
                JoinLeft<GrayScale>("gs", e => e.GrayScaleId)
                    .KeyE(gs => gs.GrayScaleId)
                    .Gets(gs => gs.GrayScaleName, gs => gs.DisplayOrder);
                JoinLeft<QualityAgreementStandard>()
                    .Get(f => f.HasUsed, false);
            }
        }

    }
}
