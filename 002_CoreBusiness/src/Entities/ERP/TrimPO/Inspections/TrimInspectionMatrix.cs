/*
 * Describes an inspection matrix: a rule keyed by trim kind, optional trim type and composition,
 * and a logo mark, each with a per-company version. Each matrix owns Detail rows that link it to
 * an inspection criteria with an IsChecked flag. When DataSource loads matrices it fills the kind,
 * type and composition names through joins. Its AfterGetEntities handler then sets the fourteen
 * Boolean inspection properties from the Detail rows, picking the property by each criteria's
 * TrimInspectionType. Those fourteen properties are not mapped columns, so they hold values only
 * after a DataSource load.
 */
using Core.Business.Enums;
using Core.Business.Enums.ERP;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Newtonsoft.Json;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Attributes.Validators;
using static Core.Business.MainDb;
using Core;
using System.Collections.Generic;
using System;
using Core.Attributes;
using System.Linq.Expressions;
using System.Linq;
using Core.Extensions;
using Core.Utility;
using static Core.Business.Entities.ERP.Configs.Trim;

namespace Core.Business.Entities.ERP.TrimPO.Inspections
{
    [TableInfo(TableName = "[ERP.Trim.PO.InspectionMatrix]", Name = "TrimInspectionMatrix")]
    public class TrimInspectionMatrix : EntityAuthor<TrimInspectionMatrix>, IModel<int>,
        Business.Entities.ICompanyValidate, IVersion, IEntityForLogShowName
    {
        [FieldIdentity]
        public int TrimInspectionMatrixId { get; set; }

        [FieldSearch(Name = "Code")]
        [ValidatorLength(Max = 50)]
        public String Code { get; set; }

        [Field(Name = "Trim Kind", TypeRef = typeof (KindOfTrim))]
        [ValidatorDenyValue0]
        public int KindOfTrimId { get; set; }

        [Field(Name = "Trim Type", TypeRef = typeof (TypeOfTrim))]
        public int TypeOfTrimId { get; set; }

        [Field(Name = "Trim Type Apply All")]
        public Boolean TrimTypeApplyAll { get; set; }

        [Field(Name = "Trim Composition", TypeRef = typeof (TrimComposition))]
        public int TrimCompositionId { get; set; }

        [Field(Name = "Trim Composition Apply All")]
        public Boolean TrimCompositionApplyAll { get; set; }

        [Field(Name = "Logo")]
        public Boolean? MarkAsLogo { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int Version { get; set; }

        /// <summary>
        /// Name returns Code, so a matrix is shown by its code wherever Name is read.
        /// </summary>
        [JsonIgnore]
        public String Name
        {
            get { return Code; }
        }

        [JsonIgnore]
        public int Key
        {
            get { return TrimInspectionMatrixId; }
            set { TrimInspectionMatrixId = value; }
        }

        /// <summary>
        /// These three names are PropertyInfo, not Field, and are populated by the left joins in
        /// DataSource.OnBuilding.
        /// </summary>
        [PropertyInfo(Name = "Trim Kind")]
        public String KindOfTrimName { get; set; }

        [PropertyInfo(Name = "Trim Type")]
        public String TypeOfTrimName { get; set; }

        [PropertyInfo(Name = "Trim Composition")]
        public String TrimCompositionName { get; set; }

        /// <summary>
        /// Example: with TrimTypeApplyAll true the display is "ALL" whatever TypeOfTrimName holds;
        /// with it false the joined name is shown, possibly null.
        /// </summary>
        [PropertyInfo(Name = "Trim Type")]
        public string TypeOfTrimNameDisplay
        {
            get { return TrimTypeApplyAll ? "ALL" : TypeOfTrimName; }
        }

        /// <summary>
        /// Unlike the type display, apply-all here yields an empty string rather than "ALL".
        /// </summary>
        [PropertyInfo(Name = "Trim Composition")]
        public string TrimCompositionNameDisplay
        {
            get { return TrimCompositionApplyAll ? String.Empty : TrimCompositionName; }
        }
        /// <summary>
        /// Each inspection flag stays null unless a Detail row of the matching type exists for the
        /// matrix; then it becomes that row's IsChecked, with null mapped to false.
        /// </summary>
        [PropertyInfo(Name = "ColorChange")]
        public Boolean? ColorChange { get; set; }

        [PropertyInfo(Name = "Staining")]
        public Boolean? Staining { get; set; }

        [PropertyInfo(Name = "Printing Durability")]
        public Boolean? Printing { get; set; }

        [PropertyInfo(Name = "Readability")]
        public Boolean? Readability { get; set; }

        [PropertyInfo(Name = "Material Quality")]
        public Boolean? MaterialQuality { get; set; }

        [PropertyInfo(Name = "Color")]
        public Boolean? Color { get; set; }

        [PropertyInfo(Name = "Measurement")]
        public Boolean? Measurement { get; set; }

        [PropertyInfo(Name = "Layout")]
        public Boolean? Layout { get; set; }

        [PropertyInfo(Name = "Gauge")]
        public Boolean? Gauge { get; set; }

        [PropertyInfo(Name = "ThickNess")]
        public Boolean? ThickNess { get; set; }

        [PropertyInfo(Name = "Cecure & Good Shaping")]
        public Boolean? CecureGoodShaping { get; set; }

        [PropertyInfo(Name = "Corrosion")]
        public Boolean? Corrosion { get; set; }

        [PropertyInfo(Name = "Sticking Level/Glue")]
        public Boolean? StickingLevelGlue { get; set; }

        [PropertyInfo(Name = "Metal Detection Inspection")]
        public Boolean? MetalDetectionInspection { get; set; }

        public class DataSource : DataSourceAuto<TrimInspectionMatrix>.ForCompany
		{
            [Equal]
            public int TrimInspectionMatrixId { get; set; }

            [Equal]
            public int KindOfTrimId { get; set; }

            [Equal]
            public Boolean? MarkAsLogo { get; set; }

            /// <summary>
            /// The NotEqual filter on the same id column lets a caller drop one matrix from results
            /// while the other filters still apply.
            /// </summary>
            [NotEqual(Field = "TrimInspectionMatrixId")]
            public int NotEqualTrimInspectionMatrixId { get; set; }

            protected override void OnBuilding()
            {
                // Left joins keep matrices whose kind, type or composition has no match; the
                // corresponding name then stays unset.
                JoinLeft<KindOfTrim>("k").Get(k => k.Name, e => e.KindOfTrimName, false);
                JoinLeft<TypeOfTrim>("t").Get(t => t.Name, e => e.TypeOfTrimName, false);
                JoinLeft<TrimComposition>("c").Get(c => c.Name, e => e.TrimCompositionName, false);
            }

            /// <summary>
            /// The constructor subscribes the handler, so every load through this DataSource runs
            /// the flag fill.
            /// </summary>
            public DataSource() => AfterGetEntities += DataSource_AfterGetEntities;

            private void DataSource_AfterGetEntities(List<TrimInspectionMatrix> datas)
            {
                // The detail source is built with no filter properties assigned, and the result is
                // matched to each matrix in memory by TrimInspectionMatrixId.
                var details = new TrimInspectionMatrix.Detail.DataSourceDetail().PrepairAndGet();
                
                datas.ForEach(item =>
                {
                    // Details are applied in the order returned. If two details of one matrix
                    // share an inspection type, the later one overwrites the earlier value.
                    details.Where(dt => dt.TrimInspectionMatrixId == item.TrimInspectionMatrixId).ForEach(dt =>
                    {
                        // Types with no case here, Unknown among them, leave every flag unchanged.
                        // A row with IsChecked null still sets its flag to false, never null.
                        switch (dt.TrimInspectionType)
                        {
                            case TrimInspectionType.Staining:
                                item.Staining = dt.IsChecked ?? false;
                                break;
                            case TrimInspectionType.ColorChange:
                                item.ColorChange = dt.IsChecked ?? false;
                                break;
                            case TrimInspectionType.Printing:
                                item.Printing = dt.IsChecked ?? false;
                                break;
                            case TrimInspectionType.Readability:
                                item.Readability = dt.IsChecked ?? false;
                                break;
                            case TrimInspectionType.Color:
                                item.Color = dt.IsChecked ?? false;
                                break;
                            case TrimInspectionType.MaterialQuality:
                                item.MaterialQuality = dt.IsChecked ?? false;
                                break;
                            case TrimInspectionType.Measurement:
                                item.Measurement = dt.IsChecked ?? false;
                                break;
                            case TrimInspectionType.Layout:
                                item.Layout = dt.IsChecked ?? false;
                                break;
                            case TrimInspectionType.Gauge:
                                item.Gauge = dt.IsChecked ?? false;
                                break;
                            case TrimInspectionType.Thickness:
                                item.ThickNess = dt.IsChecked ?? false;
                                break;
                            case TrimInspectionType.CecureGoodShaping:
                                item.CecureGoodShaping = dt.IsChecked ?? false;
                                break;
                            case TrimInspectionType.Corrosion:
                                item.Corrosion = dt.IsChecked ?? false;
                                break;
                            case TrimInspectionType.StickingLevelGlue:
                                item.StickingLevelGlue = dt.IsChecked ?? false;
                                break;
                            case TrimInspectionType.MetalDetectionInspection:
                                item.MetalDetectionInspection = dt.IsChecked ?? false;
                                break;
                        }
                    });
                });
            }
        }

        /// <summary>
        /// A child row of a matrix. KeyForeign maps to TrimInspectionMatrixId and IsEmpty is always
        /// false.
        /// </summary>
        [TableInfo(TableName = "[ERP.Trim.PO.InspectionMatrixDetail]", Name = "Detail")]
		public class Detail : Entity<Detail>, IModel<int>, IEmpty, IModelForeign<int, Detail>
		{
            [FieldIdentity]
            public int TrimInspectionMatrixDetailId { get; set; }

            [Field]
            public int TrimInspectionMatrixId { get; set; }

            [Field]
            public int InspectionCriteriaId { get; set; }

            [Field]
            public Boolean? IsChecked { get; set; }

            /// <summary>
            /// StationGroup, StationType and TrimInspectionType are not mapped columns.
            /// DataSourceDetail fills them from the criteria and station joins.
            /// </summary>
            [PropertyInfo(Name = "Group")]
            public StationGroup StationGroup { get; set; }

            [PropertyInfo(Name = "Station Name")]
            public StationType StationType { get; set; }

            [PropertyInfo(Name = "Station")]
            public String InspectionStationName
            {
                // Reads the Name of the FieldInfoAttribute on the current StationType member.
                // Unlike TrimInspectionTypeName below, it has no Unknown check.
                get { return EnumHelper<StationType, FieldInfoAttribute>.Inst.GetAttribute(StationType).Name; }
            }

            [PropertyInfo(Name = "Inspection Name")]
            public TrimInspectionType TrimInspectionType { get; set; }

            [PropertyInfo(Name = "Inspection Name")]
            public String TrimInspectionTypeName
            {
                get
                {
                    return TrimInspectionType != TrimInspectionType.Unknown
                        ? EnumHelper<TrimInspectionType, FieldInfoAttribute>.Inst.GetAttribute(TrimInspectionType).Name
                        : String.Empty;
                }
            }

            [JsonIgnore]
            public int Key
            {
                get { return TrimInspectionMatrixDetailId; }
                set { TrimInspectionMatrixDetailId = value; }
            }

            /// <summary>
            /// KeyForeign points at the parent matrix through TrimInspectionMatrixId.
            /// </summary>
            [JsonIgnore]
            public int KeyForeign
            {
                get { return TrimInspectionMatrixId; }
                set { TrimInspectionMatrixId = value; }
            }

            public int Stt { get; set; }
            public Boolean Editted { get; set; }

            public class DataSourceDetail : DataSourceAuto<Detail>
            {
                [Equal] public int TrimInspectionMatrixId { get; set; }
                [Equal] public Boolean? IsChecked { get; set; }

                /// <summary>
                /// Alias "ic" is the criteria join, so Activated filters on the criteria's flag,
                /// not on a detail column.
                /// </summary>
                [Equal(Alias = "ic")]
                public Boolean? Activated { get; set; }

                /// <summary>
                /// Alias "tis" is the station join, so this filters details by the station type of
                /// their criteria.
                /// </summary>
                [Equal(Alias = "tis")] public StationType StationType { get; set; }

                protected override void OnBuilding()
                {
                    // The detail is joined to its criteria to get the inspection type. The station
                    // is then joined through the criteria's InspectionStationId, so a detail
                    // reaches its station only by way of its criteria.
                    JoinLeft<TrimInspectionCriteria>("ic").Get(ic => ic.TrimInspectionType, e => e.TrimInspectionType,
                        false);
                    JoinLeft<TrimInspectionStation, TrimInspectionCriteria>("tis", ic => ic.InspectionStationId).KeyE(
                        tis => tis.InspectionStationId)
                        .Get(tis => tis.StationType, e => e.StationType, false)
                        .Get(tis => tis.StationGroup, e => e.StationGroup, false);
                }
            }

            public bool IsEmpty
            {
                get { return false; }
            }

            #region Collections Method

            /// <summary>
            /// Loads the details of one matrix by setting the TrimInspectionMatrixId filter on a
            /// new DataSourceDetail. The instance it is called on is not used.
            /// </summary>
            public List<Detail> GetDetails(int key)
            {
                return new DataSourceDetail()
                {
                    TrimInspectionMatrixId = key
                }.PrepairAndGet();
            }

            #endregion
        }
    }
}
