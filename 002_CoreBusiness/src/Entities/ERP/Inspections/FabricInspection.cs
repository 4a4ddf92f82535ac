/*
 * Defines a company-scoped fabric inspection criterion: an inspection type, a unit of measurement,
 * an activation flag, and yes/no switches for which inspection kinds apply. Labels for the type
 * come from FabricInspectionTypeAttribute on the enum. The unit name and type come from a left
 * join in the nested DataSource, which also filters by activation and id.
 */
using Core.Business.Entities.ERP.Configs;
using Core.Business.Enums.ERP;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
//using MainDb.Services.Actives;
using Newtonsoft.Json;
using System.Linq.Expressions;
using Core.Attributes;
using Core.Attributes.Validators;
using Core.DataBase.ADOProvider;
//using Core.DataBase.ADOProvider.IDb;
//using Core.DataBase.Services.Arguments;
//using MainDb.DB;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.Entities.ERP.Configs.UnitOfMeasurement;


namespace Core.Business.Entities.ERP.Inspections
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.InspectionCriteria]", Name = "Fabric Inspection Criteria")]
    public class FabricInspection : MainDb.EntityAuthor<FabricInspection>, IModel<int>, ICompanyValidate, IEntityForLogShowName
    {
        [FieldIdentity]
        [DataValueField0]
        public int FabricInspectionId { get; set; }
        /// <summary>
        /// Both validators reject the enum's zero value, so a criterion must name a real inspection
        /// type.
        /// </summary>
        [Field(Name = "Criteria")]
        [ValidatorDenyValue0]
        [ValidatorRequire]
        public FabricInspectionType FabricInspectionType { get; set; }
        /// <summary>
        /// The default type gives an empty string; otherwise the name comes from
        /// FabricInspectionTypeAttribute, and the null-conditional yields null when the member has
        /// no such attribute.
        /// </summary>
        [PropertyInfo(Name = "Criteria")]
        [DataTextField("Inspection Criteria")]
        public string FabricInspectionTypeName => FabricInspectionType != default ? Singleton<EnumHelper<FabricInspectionType, FabricInspectionTypeAttribute>>.Inst.GetAttribute(FabricInspectionType)?.Name : string.Empty;
        /// <summary>
        /// Same lookup as the name, but reads the attribute's Column value.
        /// </summary>
        [PropertyInfo(Name = "Criteria")]
        public string FabricInspectionTypeColumn => FabricInspectionType != default ? Singleton<EnumHelper<FabricInspectionType, FabricInspectionTypeAttribute>>.Inst.GetAttribute(FabricInspectionType)?.Column : string.Empty;
        [Field(Name = "Measurement", TypeRef = typeof(UnitOfMeasurement))]
        [ValidatorDenyValue0]
        public int UnitOfMeasurementId { get; set; }
        [PropertyInfo(Name = "Measurement")]
        public string UnitOfMeasurementName { get; set; }
        /// <summary>
        /// Has no attribute here; its value comes only from the Gets call on the uom join.
        /// </summary>
        public UnitTypes UnitType { get; set; }
        [Field(Name = "Activated")]
        public bool? Activated { get; set; }
        [Field]
        public int CompanyId { get; set; }
        /// <summary>
        /// The name shown in logs through IEntityForLogShowName is the type's label, so it is empty
        /// for an unset type.
        /// </summary>
        [JsonIgnore]
        public string Name => FabricInspectionTypeName;
        [JsonIgnore]
        public int Key { get => FabricInspectionId; set => FabricInspectionId = value; }

        [Field(Name = "Basic Insp")]
        public bool? BasicInspection { get; set; }

        [Field(Name = "Appearance Insp")]
        public bool? AppearanceInspection { get; set; }

        [Field(Name = "ColorShade")]
        public bool? ColorShadeBand { get; set; }

        [Field(Name = "Blanket")]
        public bool? Blanket { get; set; }

        [Field(Name = "Printing Test")]
        public bool? PrintingTest { get; set; }

        [Field(Name = "Color Fastness")]
        public bool? Colorfastness { get; set; }

        public class DataSource : DataSourceAuto<FabricInspection>.ForCompany
        {
            [Where.Equal]
            public bool? Activated { get; set; }
            [Where.Equal]
            public int FabricInspectionId { get; set; }
            protected override void OnBuilding()
            {
                // Copies the unit of measurement's Name into UnitOfMeasurementName and its
                // UnitType unchanged.
                JoinLeft<UnitOfMeasurement>("uom").Get(f => f.Name, e => e.UnitOfMeasurementName, true).Gets(e => e.UnitType);
            }
        }
    }
}
