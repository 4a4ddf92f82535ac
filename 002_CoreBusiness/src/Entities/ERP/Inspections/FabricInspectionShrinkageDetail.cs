/*
 * Maps one shrinkage-check detail row, holding a length reading, a width reading and an Input
 * flag, to a bracketed SQL Server table. The dots in the bracketed name are part of a single
 * identifier, which sits under the LOT shrinkage table's name. The row inherits the receiving id,
 * inspection request detail id and RollRequest columns from
 * FabricInspectionCheckPassFailDetail_Base, and its nested DataSource selects rows by the parent
 * shrinkage id.
 */
using System;
using System.Web;
using Core.Business.Entities.CRM;
//using Core.Business.Entities.ERP.Items;
//using Core.Business.Entities.ERP.Masters;
//using Core.Business.Entities.ERP.Masters.ColorCards;
//using Core.Business.Entities.ERP.Receivings;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Settings;
using Core.Utility;
using static Core.Business.MainDb;
using System.Linq.Expressions;
using Core.Attributes;

namespace Core.Business.Entities.ERP.Inspections
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.LOTs.Shrinkages.Details]", Name = "Fabric Inspection LOT Shrinkage Detail")]
    public class FabricInspectionShrinkageDetail : FabricInspectionCheckPassFailDetail_Base<FabricInspectionShrinkageDetail>, IModel<int>
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestLOT_ShrinkageDetailId { get; set; }
        /// <summary>
        /// Identity value of the owning shrinkage row, and the same name the nested DataSource
        /// marks [Equal].
        /// </summary>
        [Field]
        public int IPOFabricMasterGroupInspectionRequestLOT_ShrinkageId { get; set; }
        /// <summary>
        /// Nullable, so a reading that was never entered stays null instead of becoming zero.
        /// </summary>
        [Field]
        public Decimal? Length { get; set; }
        [Field]
        public Decimal? Width { get; set; }
        [Field]
        public bool? Input { get; set; }
        public class DataSource : DataSourceAuto<FabricInspectionShrinkageDetail>
        {
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestLOT_ShrinkageId { get; set; }
        }
        /// <summary>
        /// Key has no storage of its own: both accessors go through the identity property, so
        /// reading or assigning Key through IModel&lt;int&gt; reads or assigns the identity column.
        /// </summary>
        public int Key { get => IPOFabricMasterGroupInspectionRequestLOT_ShrinkageDetailId; set => IPOFabricMasterGroupInspectionRequestLOT_ShrinkageDetailId = value; }
    }
}
