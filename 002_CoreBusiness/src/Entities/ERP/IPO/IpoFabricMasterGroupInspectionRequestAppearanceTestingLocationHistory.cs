//using Core.ADOProvider.Attributes;
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.WH.Locations;
using Core.Business.Enums.ERP;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using System;
using System.Linq.Expressions;
//using schema = Core.Business.Schemas.ERP;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// Records one move of an appearance-testing record from one warehouse location and pallet to
    /// another, with the reason and the creation time. Both location ids are stored as columns that
    /// reference WarehouseLocation. The From and To names are filled only when the nested Query
    /// runs. Query filters by the parent testing id and joins WarehouseLocation once per direction,
    /// taking each side's BinCode as that side's name.
    /// </summary>
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.AppearanceTestings.LocationHistories]")]
    public class IpoFabricMasterGroupInspectionRequestAppearanceTestingLocationHistory : MainDb.Entity<IpoFabricMasterGroupInspectionRequestAppearanceTestingLocationHistory>, IModel<int>

    {
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestAppearanceTestingLocationHistoryId { get; set; }
        [Field]

        public int IPOFabricMasterGroupInspectionRequestAppearanceTestingId { get; set; }

        [Field(TypeRef = typeof(WarehouseLocation))]
        public int FromWarehouseLocationId { get; set; }
        [PropertyInfo]
        public string FromWarehouseLocationName { get; set; }
        [Field(TypeRef = typeof(WarehouseLocation))]
        public int ToWarehouseLocationId { get; set; }
        [PropertyInfo]
        public string ToWarehouseLocationName { get; set; }

        /// <summary>
        /// ValidatorLength caps TransferReason at 500 characters when the model is validated.
        /// </summary>
        [Field]
        [ValidatorLength(Max = 500)]
        public string TransferReason { get; set; }
        [Field]
        [Newtonsoft.Json.JsonConverter(typeof(Utility.Json.DateTimeNullConverter))]
        public DateTime? CreatedDate { get; set; }

        [Field]
        public int FromPalletId { get; set; }
        [Field]
        public int ToPalletId { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public int Key
        {
            get
            {
                return IPOFabricMasterGroupInspectionRequestAppearanceTestingLocationHistoryId;
            }
            set
            {
                IPOFabricMasterGroupInspectionRequestAppearanceTestingLocationHistoryId = value;
            }
        }

        public class Query : DataSourceAuto<IpoFabricMasterGroupInspectionRequestAppearanceTestingLocationHistory>
        {
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestAppearanceTestingId { get; set; }


            protected override void OnBuilding()
            {
                // Both joins read the same table, so each has its own alias ("fwh", "twh") and its
                // own key column. This join pairs FromWarehouseLocationId with WarehouseLocationId
                // through KeyE, and the next join pairs ToWarehouseLocationId the same way. A
                // history row with the same location on both sides gets the same BinCode in both
                // names.
                this.JoinLeft<WarehouseLocation>(alias: "fwh", f => f.FromWarehouseLocationId)
                    .KeyE(fwh => fwh.WarehouseLocationId)
                     .Get(f => f.BinCode,
                         e => e.FromWarehouseLocationName, false);
                this.JoinLeft<WarehouseLocation>(alias: "twh", f => f.ToWarehouseLocationId)
                    .KeyE(twh => twh.WarehouseLocationId)
                    .Get(f => f.BinCode,
                         e => e.ToWarehouseLocationName, false);
            }
        }
    }
}
