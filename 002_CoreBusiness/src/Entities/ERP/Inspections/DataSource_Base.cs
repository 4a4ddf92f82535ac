/*
 * Builds the query source for fabric inspection LOT listings within one company, and it is generic
 * over the concrete LOT entity. Its public properties act as filters. OnBuilding left-joins
 * several tables and copies selected columns onto the LOT rows: the inspection request (ireq), its
 * receiving record (rcv), and the master group (ifmg) reached through the request. The fabric
 * master, the supplier and customer partners, and the unit are then reached through the group.
 * Filters tagged with an alias are compared against the table joined under that alias.
 */
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.IPO;
using Core.Business.Enums.ERP;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider.Attributes;

namespace Core.Business.Entities.ERP.Inspections
{
    /// <summary>
    /// The constraint requires the LOT type to derive from FabricInspectionLotBase of itself and to
    /// have a parameterless constructor, so this one data source can serve each concrete LOT
    /// entity.
    /// </summary>
    public class DataSource_Base<TFabricInspectionLot> : DataSourceAuto<TFabricInspectionLot>.ForCompany where TFabricInspectionLot : FabricInspectionLotBase<TFabricInspectionLot>, new()
    {
        /// <summary>
        /// Compared against the request table joined as ireq, not against the LOT table.
        /// </summary>
        [Equal(Alias = "ireq")]
        public InspectionTypes RequestType { get; set; }
        [Equal]
        public int IPOFabricMasterGroupInspectionRequestLOTId { get; set; }
        /// <summary>
        /// SupplierPartnerId and CustomerPartnerId filter on the master group joined as ifmg, not
        /// on the LOT row.
        /// </summary>
        [Equal(Alias = "ifmg")]
        public int SupplierPartnerId { get; set; }
        [Equal(Alias = "ifmg")]
        public int CustomerPartnerId { get; set; }
        [Equal(Alias = "ireq")]
        public int IPOFabricMasterGroupId { get; set; }
        [Equal]
        public FabricInspectionLotStatus State { get; set; }
        /// <summary>
        /// Nullable and virtual, defaulting to false. Only an explicit true adds the top-level
        /// condition in OnBuilding, so both null and false keep child LOTs in the result.
        /// </summary>
        public virtual bool? IsLOTIdParent { get; set; } = false;

        protected override void OnBuilding()
        {
            this.JoinLeft<IpoFabricMasterGroupInspectionRequest>("ireq")
                .Get(ireq => ireq.RequestCode, true)
                .Gets(ireq => ireq.IPOFabricMasterGroupInspectionRequestIdParent
                    , ireq => ireq.TotalRollsPerRequest
                    , ireq => ireq.CutDate
                    , ireq => ireq.Status
                    , ireq => ireq.IPOFabricMasterGroupId
                    , ireq => ireq.ForPhysical
                    , ireq => ireq.ForApperance)
                ;

            this.JoinLeft<IpoFabricMasterGroupReceiving>("rcv")
                .Gets(rcv => rcv.LOT)
                ;

            // The group is keyed on its own IPOFabricMasterGroupId and matched to the request's
            // IPOFabricMasterGroupId. Its columns, and those of the joins that go through ifmg,
            // can only appear when the ireq join finds a row.
            this.JoinLeft<IpoFabricMasterGroup, IpoFabricMasterGroupInspectionRequest>("ifmg", ireq => ireq.IPOFabricMasterGroupId)
                .KeyE(ifmg => ifmg.IPOFabricMasterGroupId)
                .Get(e => e.SupplierPartnerId, true)
                .Get(e => e.CustomerPartnerId, true)
                .Get(e => e.FabricSupplierCode, true)
                .Gets(f => f.LDCode, f => f.LDShadeband, f => f.GroupFabricTypes, f => f.FabricSupplierName
                    , f => f.CutWidth, f => f.TreatmentTypes, f => f.ActShippingSampleReceivedDate
                    , f => f.FabricSupplierId, f => f.ActualOrderQty, f => f.Balance
                    , f => f.StartQAFabricCheckedDate, f => f.RevisedStockInDate, f => f.LOTReceive
                    , f => f.LDCode_OptionActual
                )
                ;
            this.JoinLeft<IpoFabricMaster.ForList, IpoFabricMasterGroup>("ifm", ifmg => ifmg.IPOFabricMasterId)
                .Get(e => e.IPOFabricMasterCode, true)
                .Get(e => e.WorkType, false)
                ;

            // Partner is joined twice under the separate aliases sup and cus, so that each name
            // from the same table lands in its own property.
            this.JoinLeft<Partner, IpoFabricMasterGroup>("sup", ifmg => ifmg.SupplierPartnerId)
                .Get(f => f.Name, e => e.SupplierPartnerName, true)
                ;
            this.JoinLeft<Partner, IpoFabricMasterGroup>("cus", ifmg => ifmg.CustomerPartnerId)
                .Get(f => f.Name, e => e.CustomerPartnerName, true)
                ;
            this.JoinLeft<Unit, IpoFabricMasterGroup>(ifmg => ifmg.UnitId)
                .Get(f => f.Name, e => e.UnitName, false)
                ;


            if (IsLOTIdParent == true)
            {
                // Keeps only LOTs whose parent id is null or 0. The raw clause refers to the main
                // table by the alias e.
                Sql.Wheres.Add("(e.IPOFabricMasterGroupInspectionRequestLOTIdParent is null or e.IPOFabricMasterGroupInspectionRequestLOTIdParent = 0)");
            }
        }

    }
}
