/*
 * Stock-in view of an appearance-testing row. It maps the testing record and uses the Query joins
 * to pull in lot, request, receiving, master group, partner, unit, pallet and location data. It
 * then derives pass, return and status values from those joined fields. The computed properties
 * form a chain: FinalInpsDisplay feeds ReturnToSupplier, and that, with ReturnRollToSupplier and
 * StockInDate, feeds Status. So they only give sensible values on rows loaded through Query.
 * UpdateInfo moves every row carrying one pallet id to a new warehouse location in a single
 * update.
 */
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Configs;
using static Core.Business.Entities.ERP.Inspections.FabricInspectionLot;
//using Core.Business.Entities.ERP.IPO.Fabrics.Masters;
//using Core.Business.Entities.ERP.Muses;
using Core.Business.Entities.ERP.WH.Locations;
using Core.Business.Entities.ERP.WH.Pallets;
using Core.Business.Enums.ERP;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
//using Core.Web.CoreMvc.Models;
using Core.Attributes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Core.Extensions;
using Core.Business.Services;
using System.Linq;
using Core.Attributes.Validators;
//using Core.Business.Entities.ERP.IPO.Fabrics.Masters.Groups.Receivings;
//using Core.Business.Entities.ERP.IPO.Fabrics.Masters.Groups.InspectionRequests;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// Reuses the table attribute of IpoFabricMasterGroupInspectionRequestAppearanceTesting, so
    /// this class reads and writes the same table as that type.
    /// </summary>
    [IpoFabricMasterGroupInspectionRequestAppearanceTesting.TableAttribute]
    public class ForFabricStockin: BaseFabricInspectionAppearanceTesting<ForFabricStockin>, IModel<int>
    {
        /// <summary>
        /// Identity column of the testing row. Key exposes it under the IModel&lt;int&gt; contract.
        /// </summary>
        [Core.DataBase.ADOProvider.Attributes.FieldIdentity]
        [Core.Web.WebBase.HtmlBuilders.DataValueField0]
        public int IPOFabricMasterGroupInspectionRequestAppearanceTestingId { get; set; }

        /// <summary>
        /// PalletName is not stored here; the Pallet join in Query fills it from this id.
        /// </summary>
        [Field(Name = "Pallet#", TypeRef = typeof(Pallet))]
        public int PalletId { get; set; }
        [Core.Attributes.PropertyInfo(Name = "Pallet#")]
        public string PalletName { get; set; }

        [FieldSearch(Name = "QRCode#")]
        public string IdQRCode { get; set; }

        /// <summary>
        /// A value of 0 means no location has been set yet, which FirstUpdateLocation tests for.
        /// UpdateInfo changes this column for a whole pallet.
        /// </summary>
        [Field(Name = "Location", TypeRef = typeof(WarehouseLocation))]
        public int WarehouseLocationId { get; set; }
        [PropertyInfo(Name = "Transfer Location")]
        public int TransferWarehouseLocationId { get; set; }

        /// <summary>
        /// The validators make this required and cap it at 500 characters.
        /// </summary>
        [Field(Name = "Transfer Reason")]
        [ValidatorRequire]
        [ValidatorLength(Max = 500)]
        public string TransferReason { get; set; }
        [Core.Attributes.PropertyInfo(Name = "Location")]
        public string WarehouseLocationName { get; set; }
        [Field(Name = "Color Shade")]
        public ColorShadeType ColorShadeType { get; set; }
        [Core.Attributes.PropertyInfo(Name = "Color Shade")]
        public string ColorShadeTypeName
        {
            get
            {
                // Unknown is shown as blank rather than looking up an attribute name for it.
                if (this.ColorShadeType == ColorShadeType.Unknown) return string.Empty;
                // Takes Name from the FieldInfoAttribute on the enum member. The null-conditional
                // yields null when the member carries no such attribute.
                return Singleton<EnumHelper<ColorShadeType, Core.Attributes.FieldInfoAttribute>>.Inst.GetAttribute(this.ColorShadeType)?.Name;
            }
        }
        [Core.Attributes.PropertyInfo(Name = "Stock-In Date")]
        public DateTime? StockInDate { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Pur Reviewed Date")]
        public DateTime? PurReviewedDate { get; set; }
        [Core.Attributes.PropertyInfo(Name = "Revised Stock-in Date")]
        public DateTime? RevisedStockInDate { get; set; }
        /// <summary>
        /// These four values come from the lot join. A non-null ReviewPhycicalTest overrides the
        /// computed result in FinalInpsDisplay, and CommercialPass overrides that in
        /// ReturnToSupplier.
        /// </summary>
        public bool? ReviewPhycicalTest { get; set; }
        public bool? AppearanceInps { get; set; }
        public bool? PhysicalInps { get; set; }
        public bool? CommercialPass { get; set; }
        public string PathQRCode { get; set; }
        /// <summary>
        /// Both flags come from the request join. They say which inspections the request asks for,
        /// and FinalInpsDisplay ignores the result of any inspection whose flag is false.
        /// </summary>
        public bool ForPhysical { get; set; }
        public bool ForApperance { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Final Inps")]
        public bool? FinalInpsDisplay
        {
            get
            {
                // A reviewed value wins outright, even over failed appearance or physical results.
                if (ReviewPhycicalTest != null) return ReviewPhycicalTest;
                // Because && binds tighter than ||, the result stays pending (null) whenever any
                // requested inspection has no result yet.
                if (ForApperance && AppearanceInps is null || ForPhysical && PhysicalInps is null) return null;
                // Gives true only when each requested inspection passed, and an inspection not
                // requested counts as passed. Example: ForApperance true, AppearanceInps true and
                // ForPhysical false gives true. With AppearanceInps false it gives false. With
                // neither inspection requested it gives true.
                if ((ForApperance && AppearanceInps == true || !ForApperance) && (ForPhysical && PhysicalInps == true || !ForPhysical))
                {
                    return true;
                }
                return false;
            }
        }
        [Core.Attributes.PropertyInfo(Name = "Return Lot To Supplier")]
        public bool? ReturnToSupplier
        {
            get {
                // A commercial decision, when present, replaces the inspection result.
                var result = this.CommercialPass is null ? this.FinalInpsDisplay : this.CommercialPass;
                // Only approved lots report a return decision. There a pending (null) result gives
                // false, because null == false is false. Any other state yields null.
                return this.State == FabricInspectionLotStatus.Approved ? result == false : (bool?)null;
            }
        }
        /// <summary>
        /// Roll-level counterpart driven by FinalResult from the base class. It is null when the
        /// lot is not approved or FinalResult is unset; otherwise it is true exactly when
        /// FinalResult is false.
        /// </summary>
        [Core.Attributes.PropertyInfo(Name = "Return Roll To Supplier")]
        public bool? ReturnRollToSupplier => this.State == FabricInspectionLotStatus.Approved ? FinalResult == null ? (bool?)null : FinalResult == false : (bool?)null;

        // Request
        [Core.Attributes.PropertyInfo(Name = "Request#")]
        public string RequestCode { get; set; }
        [Core.Attributes.PropertyInfo(Name = "Master PO#")]
        public string IPOFabricMasterCode { get; set; }
        [Core.Attributes.PropertyInfo(Name = "Fabric Name")]
        public string FabricSupplierName { get; set; }
        [Core.Attributes.PropertyInfo]
        public int IPOFabricMasterGroupInspectionRequestIdParent { get; set; }
        [Core.Attributes.PropertyInfo(Name = "L/D Code_Option")]
        public string LDCodeOption { get; set; }
        [Core.Attributes.PropertyInfo(Name = "Actual L/D Code_Option")]
        public string LDCode_OptionActual { get; set; }

        [Core.Attributes.PropertyInfo(Name = "LOT")]
        public string LOT { get; set; }
        [Core.Attributes.PropertyInfo(Name = "Roll")]
        public string Roll { get; set; }
        [Core.Attributes.PropertyInfo(Name = "Location")]
        public string Location { get; set; }

        // MasterGroup
        [Core.Attributes.PropertyInfo(Name = "Fabric Code")]
        public string FabricSupplierCode { get; set; }
        [Core.Attributes.PropertyInfo(Name = "Supplier")]
        public int SupplierPartnerId { get; set; }
        [Core.Attributes.PropertyInfo(Name = "Supplier")]
        public string SupplierPartnerName { get; set; }
        [Core.Attributes.PropertyInfo(Name = "Customer")]
        public int CustomerPartnerId { get; set; }
        [Core.Attributes.PropertyInfo(Name = "Customer")]
        public string CustomerPartnerName { get; set; }
        [Core.Attributes.PropertyInfo(Name = "Unit")]
        public string UnitName { get; set; }
        [Core.Attributes.PropertyInfo(Name = "Fabric Types")]
        public string GroupFabricTypes { get; set; }
        [Core.Attributes.PropertyInfo(Name = "Cut Width")]
        public decimal? CutWidth { get; set; }
        [Core.Attributes.PropertyInfo(Name = "Treatment")]
        public string TreatmentTypes { get; set; }
        [Core.Attributes.PropertyInfo(Name = "Act Received Date")]
        public DateTime? ActShippingSampleReceivedDate { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Stt")]
        public int Row { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Remark")]
        public string Remark { get; set; }
        [Core.Attributes.PropertyInfo(Name = "Status")]
        public string Status
        {
            get
            {
                return GetStatus(this.ReturnToSupplier, this.ReturnRollToSupplier, this.StockInDate);
            }
        }
        /// <summary>
        /// True while WarehouseLocationId is 0, meaning the row has no location yet.
        /// </summary>
        [Core.Attributes.PropertyInfo(Name = "First Update Location")]
        public bool FirstUpdateLocation => WarehouseLocationId == 0;
        public FabricInspectionLotStatus State { get; set; }
        /// <summary>
        /// Aliases the identity column for IModel&lt;int&gt;. It is left out of JSON so the id is
        /// not written twice.
        /// </summary>
        [JsonIgnore]
        public int Key
        {
            get => IPOFabricMasterGroupInspectionRequestAppearanceTestingId;
            set => IPOFabricMasterGroupInspectionRequestAppearanceTestingId = value;
        }

        private string GetStatus(bool? returnLotToSupplier, bool? returnRollToSupplier, DateTime? stockInDate)
        {
            // Return decisions outrank stock-in state. An approved lot that failed shows "Return
            // to Supplier" even when StockInDate is set. Otherwise a missing StockInDate means
            // "Waiting Stock In" and a present one means "Stock In".
            if (returnLotToSupplier == true || returnRollToSupplier == true) return "Return to Supplier";
            if (stockInDate is null) return "Waiting Stock In";
            if (stockInDate != null) return "Stock In";
            return string.Empty;
        }
        /// <summary>
        /// Each Where.Equal property becomes an equality filter on the column of the same name.
        /// AppearanceTestingIds becomes an IN filter on the identity column. Ids carries no filter
        /// attribute.
        /// </summary>
        public class Query : DataSourceAuto<ForFabricStockin>.ForCompany
        {
            [Where.Equal]
            public int WarehouseLocationId { get; set; }
            [Where.Equal]
            public int IPOFabricMasterGroupInspectionRequestId { get; set; }
            [Where.Equal]
            public int IPOFabricMasterGroupReceivingId { get; set; }
            /// <summary>
            /// The ifmg alias points these two filters at the joined master group's columns. The
            /// alias must match the join name used in OnBuilding.
            /// </summary>
            [Where.Equal(Alias = "ifmg")]
            public int SupplierPartnerId { get; set; }
            [Where.Equal(Alias = "ifmg")]
            public int CustomerPartnerId { get; set; }
            [Where.Equal]
            public int PalletId { get; set; }
            public List<int> Ids { get; set; }
            [Where.In(Field = nameof(IPOFabricMasterGroupInspectionRequestAppearanceTestingId))]
            public List<int> AppearanceTestingIds { get; set; }
            [Where.Equal]
            public int IPOFabricMasterGroupInspectionRequestAppearanceTestingId { get; set; }
            protected override void OnBuilding()
            {
                // The lot is matched on both the request id and the receiving id. It supplies
                // State, the inspection results and CommercialPass, which FinalInpsDisplay,
                // ReturnToSupplier and Status compute from.
                this.Join<ForFabricInspectionReport>("lot", e => e.IPOFabricMasterGroupInspectionRequestId).KeyE(lot => lot.IPOFabricMasterGroupInspectionRequestId)
                    .On("IPOFabricMasterGroupReceivingId = e.IPOFabricMasterGroupReceivingId")
                    .Gets(
                    lot => lot.Remark,
                    lot => lot.StockInDate,
                    lot => lot.PurReviewedDate,
                    lot => lot.State,
                    lot => lot.ReviewPhycicalTest,
                    lot => lot.AppearanceInps,
                    lot => lot.PhysicalInps,
                    lot => lot.CommercialPass);
                // Supplies ForApperance and ForPhysical for FinalInpsDisplay. The ifmg join that
                // follows reaches the master group through this request's IPOFabricMasterGroupId.
                this.JoinLeft<IpoFabricMasterGroupInspectionRequest>("ireq")
                    .Get(ireq => ireq.RequestCode, true)
                    .Gets(ireq => ireq.ForApperance, ireq => ireq.ForPhysical);
                // Adds the receiving's LOT. The master group join after it copies supplier,
                // customer, fabric, width, treatment and date fields onto the row, and the ifmg
                // filters in this Query depend on it.
                this.JoinLeft<IpoFabricMasterGroupReceiving>("rcv")
                    .Get(rcv => rcv.LOT, true);
                //ifmg
                this.JoinLeft<IpoFabricMasterGroup, IpoFabricMasterGroupInspectionRequest>("ifmg", ireq => ireq.IPOFabricMasterGroupId)
                    .Gets(ifmg => ifmg.SupplierPartnerId)
                    .Gets(ifmg => ifmg.CustomerPartnerId)
                    .Gets(ifmg => ifmg.GroupFabricTypes)
                    .Gets(ifmg => ifmg.CutWidth)
                    .Gets(ifmg => ifmg.TreatmentTypes)
                    .Gets(ifmg => ifmg.ActShippingSampleReceivedDate)
                    .Gets(ifmg => ifmg.RevisedStockInDate)
                    .Gets(ifmg => ifmg.LDCode_OptionActual)
                    .Get(ifmg => ifmg.FabricSupplierName, e => e.FabricSupplierName, true)
                    .Get(ifmg => ifmg.FabricSupplierCode, e => e.FabricSupplierCode, true)
                    .Get(ifmg => ifmg.LDCodeOption, e => e.LDCodeOption, true);
                // Hangs off ifmg through IPOFabricMasterId, so it depends on the master group join
                // above to reach the master PO code.
                this.JoinLeft<IpoFabricMaster.ForList, IpoFabricMasterGroup>("ifm", ifmg => ifmg.IPOFabricMasterId)
                    .Get(e => e.IPOFabricMasterCode, true);
                // Partner is joined twice, once per id, so supplier and customer names land in
                // separate properties.
                this.JoinLeft<Partner, IpoFabricMasterGroup>(ifmg => ifmg.SupplierPartnerId)
                    .Get(f => f.Name, e => e.SupplierPartnerName, false);
                this.JoinLeft<Partner, IpoFabricMasterGroup>(ifmg => ifmg.CustomerPartnerId)
                    .Get(f => f.Name, e => e.CustomerPartnerName, false);
                this.JoinLeft<Unit, IpoFabricMasterGroup>(ifmg => ifmg.UnitId)
                    .Get(f => f.Name, e => e.UnitName, false);
                // These two joins fill the display names: PalletName from the pallet, and
                // WarehouseLocationName from the location's BinCode.
                this.JoinLeft<Pallet>()
                    .Get(f => f.PalletName, e => e.PalletName, false);
                this.JoinLeft<WarehouseLocation>()
                    .Get(f => f.BinCode, e => e.WarehouseLocationName, false);
                // Keeps only lots whose parent LOT id is 0 or null, so lots recorded under a
                // parent lot are left out.
                this.Sql.Wheres.Add("(lot.IPOFabricMasterGroupInspectionRequestLOTIdParent = 0 or lot.IPOFabricMasterGroupInspectionRequestLOTIdParent is null)");
            }
            /// <summary>
            /// Builds the alias-qualified master group columns used for searching. GetFieldSelects
            /// lists the same columns plus the extra display columns.
            /// </summary>
            private string GetFieldSearchs()
            {
                var model = new Dictionary<string, List<string>>()
                {
                    { "ifmg", new List<string>(){
                        nameof(IpoFabricMasterGroup.LDCodeOption),
                        nameof(IpoFabricMasterGroup.SupplierPartnerId),
                        nameof(IpoFabricMasterGroup.FabricSupplierName),
                        nameof(IpoFabricMasterGroup.CustomerPartnerId),
                        nameof(IpoFabricMasterGroup.FabricSupplierCode)}
                    },
                };
                return ConvertFieldsToString(model);
            }
            private string GetFieldSelects()
            {
                var model = new Dictionary<string, List<string>>()
                {
                    { "ifmg", new List<string>(){
                        nameof(IpoFabricMasterGroup.LDCodeOption),
                        nameof(IpoFabricMasterGroup.SupplierPartnerId),
                        nameof(IpoFabricMasterGroup.FabricSupplierName),
                        nameof(IpoFabricMasterGroup.CustomerPartnerId),
                        nameof(IpoFabricMasterGroup.FabricSupplierCode),
                        nameof(IpoFabricMasterGroup.GroupFabricTypes),
                        nameof(IpoFabricMasterGroup.CutWidth),
                        nameof(IpoFabricMasterGroup.TreatmentTypes),
                        nameof(IpoFabricMasterGroup.ActShippingSampleReceivedDate),
                        nameof(IpoFabricMasterGroup.RevisedStockInDate),
                        nameof(IpoFabricMasterGroup.LDCode_OptionActual),
                        }
                    },
                };
                return ConvertFieldsToString(model);
            }
            private string ConvertFieldsToString(Dictionary<string, List<string>> fields)
            {
                // Flattens every alias and column pair into a comma-separated list. For example,
                // {"ifmg": ["CutWidth", "UnitId"]} becomes "ifmg.CutWidth, ifmg.UnitId".
                return fields.SelectMany(field => field.Value.Select(prop => field.Key + '.' + prop)).JoinString(", ");
            }
            private string LeftJoinFabricMasterGroupQuery()
            {
                // LDCodeOption is computed here as LDCode, an underscore and LDShadeband. Under
                // SQL Server's default null handling it becomes NULL if either part is NULL.
                var masterGroupSelect = @"SELECT IPOFabricMasterGroupId, IPOFabricMasterId, UnitId, SupplierPartnerId, FabricSupplierName, CustomerPartnerId,
                                                FabricSupplierCode, LDCode, LDShadeband, GroupFabricTypes,
                                                CutWidth,TreatmentTypes,  ActShippingSampleReceivedDate, FabricSupplierId, ActualOrderQty, 
                                                LDCode+ '_' +LDShadeband LDCodeOption, RevisedStockInDate, LDCode_OptionActual 
                                                FROM [ERP.IPO.Fabrics.Masters.Groups]";
                // The subquery is aliased ifmg and matched on ireq.IPOFabricMasterGroupId, so the
                // query it goes into also needs the ireq join.
                return $@"LEFT JOIN ({masterGroupSelect}) ifmg ON ifmg.IPOFabricMasterGroupId = ireq.IPOFabricMasterGroupId";
            }
        }
        /// <summary>
        /// Update source keyed by pallet: its only filter is PalletId.
        /// </summary>
        public class UpdateInfo : DataSourceAuto<ForFabricStockin>.ForCompany
        {
            [Where.Equal]
            public int PalletId { get; set; }
            public static Services.ISourceUpdate<ForFabricStockin> UpdateWarehouseLocation(int palletId, int warehouseLocationId)
            {
                // Filters on the pallet and sets the location, so every row with that pallet id
                // moves to warehouseLocationId in one update.
                return new UpdateInfo() { PalletId = palletId }
                    .Set(e => e.WarehouseLocationId, warehouseLocationId);
            }
        }
    }
}
