using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.Treatments;
using Core.Business.Entities.ERP.Treatments.Artworks;
using Core.Business.Enums.ERP;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.Costings
{
    [TableInfo(TableName = "[ERP.Costing.Sheet.Treatment]", NeedValidateDelete = true, Name = "TreatmentCosting")]
    public class TreatmentCosting : Entity<TreatmentCosting>, IModel<int>, IVersion, IEmpty, IModelForeign<int, TreatmentCosting>, IModelForeign<int>, IEntityForLogShowName
    {
        #region Properties
        [FieldIdentity]
        public int TreatmentCostingSheetId { get; set; }

        [Field]
        public int CostingSheetId { get; set; }

        [FieldSearch(Name = "Artwork#")]
        [ValidatorLength(Max = 50)]
        public string Code { get; set; }

        [FieldSearch(Name = "UA Code"), ValidatorLength(Max = 50)]
        public string PrtUACode { get; set; }

        [Field(Name = "Length (cm)")]
        public decimal? Length { get; set; }

        [Field(Name = "Width (cm)")]
        public decimal? Width { get; set; }

        [PropertyInfo(Name = "Area (cm2)")]
        public decimal? Area => Length * Width;

        public decimal? Height { get; set; }

        [Field(Name = "NumberOfColor")]
        public int? NumberOfColor { get; set; }

        [Field(Name = "Wastage", TypeRef = typeof(Wastage))]
        public int WastageId { get; set; }

        [PropertyInfo(Name = "Wastage")]
        public string WastageName { get; set; }

        [PropertyInfo]
        public int RandomId { get; set; }

        [Field(Name = "Wastage (%)")]
        public decimal? WastagePercent { get; set; }

        [Field(Name = "Rating")]
        public decimal? Rating { get; set; }

        [Field(Name = "Quantity")]
        public decimal? Quantity { get; set; }

        [Field(Name = "Quantity")]
        public decimal? QuantityRating { get; set; }

        [Field(Name = "Price ($)")]
        public decimal? Price { get; set; }

        [Field(Name = "Total Price ($)")]
        public decimal? Total { get; set; }

        [Field(Name = "Position", TypeRef = typeof(ArtworkPosition))]
        public int ArtworkPositionId { get; set; }

        [Field]
        public string PriceRemark { get; set; }

        [PropertyInfo(Name = "Position")]
        public string CutPanelName { get; set; }
        [PropertyInfo(Name = "Position")]
        public string CutPanelNameEng { get; set; }
        [Field(Name = "Treatment Type", TypeRef = typeof(TreatmentType))]
        public int TreatmentTypeId { get; set; }
        [Field(Name = "Treatment Type")]
        public string TreatmentTypeName { get; set; }

        [Field(Name = "Section"), ValidatorDenyValue0]
        public TreatmentSection TreatmentSection { get; set; }

        [PropertyInfo(Name = "Section"), ValidatorDenyValue0]
        public string TreatmentSectionName => Core.Utility.Singleton<Core.Utility.EnumHelper<TreatmentSection, TreatmentSectionAttribute>>.Inst.GetAttribute(TreatmentSection)?.Name;

        [Field(Name = "Surcharge")]
        public decimal? Surcharge { get; set; }

        public bool IsEmpty => PrtUACode.IsNull();

        [Field]
        public int Version { get; set; }

        [Field]
        public int MockupTreatmentSummaryId { get; set; }

        [Field]
        public int FabricTypeId { get; set; }
        [Field]
        public bool? RequireInputSurcharge { get; set; }

        [Field]
        public int StyleTreatmentStrikeOffDetailArtWorkId { get; set; }
        [Field]
        public int TotalGroupSize { get; set; }
        #endregion

        #region Interfaces
        [JsonIgnore]
        public int KeyForeign
        {
            get { return CostingSheetId; }
            set { CostingSheetId = value; }
        }

        public int Stt { get; set; }

        public bool Editted { get; set; }

        [JsonIgnore]
        public int Key
        {
            get { return TreatmentCostingSheetId; }
            set { TreatmentCostingSheetId = value; }
        }

        [JsonIgnore]
        public string Name => Code;

        #endregion

        #region Methods
        public virtual List<TreatmentCosting> GetDetails(int key)
        {
            return new DataSource()
            {
                CostingSheetId = key
            }.PrepairAndGet();
        }
        #endregion

        #region Data sources
        public class DataSource : DataSourceAuto<TreatmentCosting>
        {
            [Equal]
            public int CostingSheetId { get; set; }

            [Equal]
            public TreatmentSection TreatmentSection { get; set; }

            [In(Field = nameof(CostingSheetId))]
            public List<int> CostingSheetIds { get; set; }

            protected override void OnBuilding()
            {
                JoinLeft<Wastage>().Get(w => w.Name, t => t.WastageName);
                JoinLeft<ArtworkPosition>().Get(f => f.Name, e => e.CutPanelName).Get(f => f.NameEng, e => e.CutPanelNameEng);
            }

        }
        #endregion
    }
}
