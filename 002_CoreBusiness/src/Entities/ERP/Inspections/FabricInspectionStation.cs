/*
 * Maps a company-owned inspection station setting: which InspectionTypes value it is, plus, going
 * by the field labels, a sampling percentage and a cut-test quantity in metres.
 * InspectionStationName is computed on every read from the attribute attached to the enum value,
 * looked up through a shared EnumHelper instance. InspectionTypesAttribute extends
 * FieldInfoAttribute with fabric and trim flags, a display order, a Column string and a Name2
 * string.
 */
using System.Web;
using Core.Attributes;
using Core.Business.Entities.CRM;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using static Core.Business.MainDb;
using Core.Settings;

namespace Core.Business.Entities.ERP.Inspections
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.InspectionStations]", Name = "Fabric Inspection Station")]
    public class FabricInspectionStation : EntityAuthor<FabricInspectionStation>, IModel<int>, ICompanyValidate
    {
        [FieldIdentity]
        public int FabricInspectionStationId { get; set; }

        [Field(Name = "Station")]
        public InspectionTypes InspectionStation { get; set; }

        [PropertyInfo(Name = "Station")]
        public string InspectionStationName => Singleton<EnumHelper<InspectionTypes, FieldInfoAttribute>>.Inst.GetAttribute(InspectionStation)?.Name;

        [Field(Name = "Sampling Standard (%)")]
        public decimal SamplingStandard { get; set; }
        [Field(Name = "Cut Test Qty (m)")]
        public decimal CutTestQty { get; set; }    
        /// <summary>
        /// Owning company. The class implements ICompanyValidate, and its DataSource derives from
        /// the ForCompany variant instead of the plain DataSourceAuto that the LOT entities use.
        /// </summary>
        [Field]
        public int CompanyId { get; set; }

        public class DataSource : DataSourceAuto<FabricInspectionStation>.ForCompany
        {

        }

        public int Key { get => FabricInspectionStationId; set => FabricInspectionStationId = value; }
    }

    public class InspectionTypesAttribute : FieldInfoAttribute
    {
        public bool UseForFabric     { get; set; }
        public bool UseForTrim       { get; set; }
        public int DisplayOrder      { get; set; }
        public string Column         { get; set; }
        public string Name2         { get; set; }
    }

}
