/*
 * Maps one inspection station row of a fabric group inspection request, holding the stored station
 * enum value and its percentage. It also gives a read-only station name and display order, both
 * looked up from attributes on the InspectionTypes value. The nested Query builds equality filters
 * on the station and the request id for loading rows through the data-source layer.
 */
using Core.Attributes;
using Core.Business.Entities.ERP.Inspections;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// IpoFabricMasterGroupInspectionRequestStation
    /// </summary>
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InSpectionRequests.Stations]")]
    public class IpoFabricMasterGroupInspectionRequestStation : MainDb.Entity<IpoFabricMasterGroupInspectionRequestStation>, IModel<int>
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestStationId { get; set; }
        [Field]
        public int IPOFabricMasterGroupInspectionRequestId { get; set; }
        [Field]
        public InspectionTypes Station { get; set; }
        [Field]
        public decimal? StationPercent { get; set; }
        
        [JsonIgnore]
        public int Key
        {
            get { return this.IPOFabricMasterGroupInspectionRequestStationId; }
            set { this.IPOFabricMasterGroupInspectionRequestStationId = value; }
        }

        [PropertyInfo]
        public string StationName
        {
            get
            {
                // The null-conditional gives null, not an exception, when the enum value has no
                // FieldInfoAttribute.
                return EnumHelper<InspectionTypes, FieldInfoAttribute>.Inst.GetAttribute(this.Station)?.Name;
            }
        }

        /// <summary>
        /// Marked [PropertyInfo] rather than [Field], so it is not one of the mapped columns; its
        /// value comes only from whatever code assigns it.
        /// </summary>
        [PropertyInfo(Name = "Cut Test Qty (m)")]
        public decimal CutTestQty { get; set; }


        public int StationDisPlay
        {
            get
            {
                return EnumHelper<InspectionTypes, InspectionTypesAttribute>.Inst.GetAttribute(this.Station).DisplayOrder;
            }
           
        }

        #region DataSource
        public class Query : Services.DataSourceAuto<IpoFabricMasterGroupInspectionRequestStation>
        {
            [Services.Where.Equal]
            public InspectionTypes Station { get; set; }
            [Services.Where.Equal]
            public int IPOFabricMasterGroupInspectionRequestId { get; set; }
        }

        #endregion
    }
}
