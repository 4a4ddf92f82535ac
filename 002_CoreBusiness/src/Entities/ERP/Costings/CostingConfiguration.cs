using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.Acc;
using Core.Business.Entities.ERP ;
using Core.Business.Entities.ERP.Treatments;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Costings
{
    [TableInfo(TableName = "[ERP.Costing.Configurations]", Name = "CostingConfiguration", TableId = TableId.CostingConfiguration)]
    public class CostingConfiguration : EntityAuthor<CostingConfiguration>, IModel<int>, IVersion, ICompanyValidate, IEntityForLogShowName
    {


        #region Properties
        [FieldIdentity, DataValueField0]
        public int CostingConfigurationId { get; set; }

        [JsonIgnore]
        public int Key
        {
            get { return CostingConfigurationId; }
            set { CostingConfigurationId = value; }
        }

        [FieldSearch(Name = "Costing Code"), ValidatorLength(Max = 50)]
        public string Code { get; set; }


        [FieldSearch(Name = "Costing Name"), ValidatorRequire, ValidatorLength(Max = 50)]
        public string Name { get; set; }


        [Field(Name = "Costing Type")]
        public CostingTypes CostingTypeId { get; set; }

        [PropertyInfo]
        public string CostingTypeName => Utility.Singleton<Utility.EnumHelper<CostingTypes, Core.Attributes.FieldInfoAttribute>>.Inst.GetAttribute(CostingTypeId)?.Name;

        [Field(Name = "Currency", TypeRef = typeof(Currency)), ValidatorDenyValue0, ValidatorRequire]
        public int CurrencyId { get; set; }

        [PropertyInfo(Name = "Currency")]
        public string CurrencyCode { get; set; }

        [Field(Name = "Cmp Factor (%)"), ValidatorRequire, ValidatorRange(Core.Attributes.Validators.RangeType.GreaterEqual, Min = 0)]
        public decimal? CmpFactor { get; set; }
        
        [Field(Name = "Testing (%)"), ValidatorRequire, ValidatorRange(Core.Attributes.Validators.RangeType.GreaterEqual, Min = 0)]
        public decimal? TestingPercent { get; set; }

        [Field(Name = "SG&A Factor (%)"), ValidatorRequire, ValidatorRange(Core.Attributes.Validators.RangeType.GreaterEqual, Min = 0)]
        public decimal? SgaFactor { get; set; }

        [Field(Name = "Number Of Thread"), ValidatorRange(Core.Attributes.Validators.RangeType.GreaterEqual, Min = 0)]
        public int NumberOfThread { get; set; }

        [Field(Name = "All Part Position"), ValidatorDenyValue0, ValidatorRequire]
        public int AllPartPositionId { get; set; }

        [PropertyInfo(Name = "All Part Position")]
        public string AllPartPositionName { get; set; }

        [Field]
        public int Version { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field(Name = "Standard Qty"), ValidatorDenyValue0]
        public decimal? StandardQty { get; set; }

        /// <summary>
        /// Bảng màu Heat set/Body
        /// </summary>
        [Field(Name = "Fabric Type Main"), ValidatorDenyValue0]
        public int FabricTypeMainId { get; set; }
        /// <summary>
        /// Bảng màu Heat set/RIB
        /// </summary>
        [Field(Name = "Fabric Type Rib"), ValidatorDenyValue0]
        public int FabricTypeRibId { get; set; }

        [PropertyInfo]
        public int CostingSheetId { get; set; }
        [PropertyInfo]
        public int StyleId { get; set; }
        [PropertyInfo]
        public RequestType RequestType { get => CostingSheetId > 0 ? RequestType.Update : RequestType.Create; }
        #endregion

        #region Data sources
        public class DataSource : DataSourceAuto<CostingConfiguration>.ForCompany { }
        #endregion
    }
}
