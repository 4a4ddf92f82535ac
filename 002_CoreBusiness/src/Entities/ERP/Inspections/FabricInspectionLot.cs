/*
 * Maps fabric inspection LOT records to several entity types that all read or write the same LOTs
 * table, because the nested TableAttribute supplies the table name. FabricInspectionLot is the
 * list row. Its DataSource left-joins the inspection request, receiving, master group, master,
 * supplier and customer partners and unit to fill the lot info. It filters on request, group
 * supplier and customer. ForFabricInspectionReport and ForColorShadeEvaluationRequest add stored
 * totals, then derive pass/fail, return-to-supplier, percentages and balance from them on every
 * read. The stored totals come from ItemSummary.Update, which aggregates one request/receiving
 * pair's appearance testing rows into the lot row, while ForSendQA, ForLotSend and
 * ForLotCheckedByPhysical are narrow projections with fixed filters for the QA lab steps.
 */
using Core.Attributes;
using Core.Business.Enums.ERP;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.IPO;
using Core.Business.Entities.ERP.PO;
//using Core.Business.Enums.Settings;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Settings;
using Core.Utility;
using System;

namespace Core.Business.Entities.ERP.Inspections
{
    /// <summary>
    /// The list row for one inspection lot. RequestCode, LOT, IPOFabricMasterCode, the L/D and
    /// fabric fields, CutDate, Status and WorkType are only filled when the row is read through the
    /// nested DataSource, which takes them from joined tables. The properties with only a getter
    /// are computed from those values on each read.
    /// </summary>
    [Table]
    public class FabricInspectionLot : FabricInspectionLotBase<FabricInspectionLot>
    {
        [FieldSearch]
        public int PurchaseOrderId { get; set; }

        [Field]
        public decimal? TotalQtyArrived { get; set; }

        [PropertyInfo(Name = "IsFromShippingSampleRequest")]
        public bool IsFromShippingSampleRequest
        {
            get
            {
                // ShippingSampleRequestId comes from the base type. Only a positive id counts as
                // linked, so both 0 and negative values read as false.
                return ShippingSampleRequestId > 0;
            }
        }

        [PropertyInfo(Name = "L/D Type")]
        public string LDTypeName
        {
            get
            {
                // Unknown is turned into an empty string before the attribute lookup, so a lot
                // with no L/D type shows a blank cell instead of the Unknown member's attribute
                // name.
                if (LDType == LDType.Unknown)
                    return string.Empty;
                return Singleton<EnumHelper<LDType, FieldInfoAttribute>>.Inst.GetAttribute(LDType)?.Name;
            }
        }
        [PropertyInfo(Name = "Request For")]
        public string FabricInspectionTypeName
        {
            get
            {
                // Unlike LDTypeName, Unknown is not blank here: it reads as "Physical test", so a
                // lot with no inspection type recorded is shown as a physical-test request.
                if (this.FabricInspectionType == FabricInspectionType.Unknown)
                    return "Physical test";
                return Singleton<EnumHelper<FabricInspectionType, FabricInspectionTypeAttribute>>.Inst.GetAttribute(FabricInspectionType)?.Name;
            }
        }

        [PropertyInfo(Name = "Request#")]
        public string RequestCode { get; set; }

        /// <summary>
        /// Filled from the request's parent id by the ireq join in DataSource. It stays 0 when the
        /// request has no parent or the join found no request.
        /// </summary>
        [PropertyInfo]
        public int IPOFabricMasterGroupInspectionRequestIdParent
        {
            get;set;
        }

        [PropertyInfo(Name = "Request Type")]
        public string RequestType
        {
            get
            {
                // Any value of 0 or below, including the default 0, reads as "NEW". A positive
                // parent id such as 57 reads as "RE-TEST".
                return IPOFabricMasterGroupInspectionRequestIdParent <= 0 ? "NEW" : "RE-TEST";
            }
        }

        [PropertyInfo(Name = "LOT")]
        public string LOT { get; set; }

        [PropertyInfo(Name = "Master PO#")]
        public string IPOFabricMasterCode { get; set; }

        [PropertyInfo(Name = "L/D Code")]
        public string LDCode { get; set; }

        [PropertyInfo(Name = "L/D Option")]
        public string LDShadeband { get; set; }

        [PropertyInfo(Name = "L/D Code Option")]
        public string LDCodeOption
        {
            get
            {
                // Plain string concatenation, so null parts become empty text. LDCode "A12" with
                // LDShadeband "B" gives "A12_B", and with both null the result is just "_".
                return this.LDCode + "_" + this.LDShadeband;
            }
        }

        [PropertyInfo(Name = "Actual L/D Code_Option")]
        public string LDCode_OptionActual { get; set; }

        [PropertyInfo(Name = "Fabric Types")]
        public string GroupFabricTypes { get; set; }

        [PropertyInfo(Name = "Fabric Code")]
        public string FabricSupplierCode { get; set; }

        [PropertyInfo(Name = "Fabric Name")]
        public string FabricSupplierName { get; set; }

        [PropertyInfo(Name = "Cut Width")]
        public decimal? CutWidth { get; set; }

        [PropertyInfo(Name = "Treatment")]
        public string TreatmentTypes { get; set; }

        [PropertyInfo(Name = "Act Received Date")]
        public DateTime? ActShippingSampleReceivedDate { get; set; }

        [PropertyInfo(Name = "Cut Test Date")]
        public DateTime? CutDate { get; set; }

        [PropertyInfo(Name = "Fabric Supplier Id")]
        public int FabricSupplierId { get; set; }

        [PropertyInfo(Name = "Actual Order Qty")]
        public decimal? ActualOrderQty { get; set; }

        /// <summary>
        /// Filled from the request's Status by the ireq join. StatusName below turns it into its
        /// attribute label, and the ?. there gives null instead of an exception when the value has
        /// no attribute.
        /// </summary>
        [PropertyInfo(Name = "Status")]
        public CutTestStatus Status { get; set; }

        [PropertyInfo(Name = "Status")]
        public string StatusName
        {
            get
            {
                return Singleton<EnumHelper<CutTestStatus, CutTestStatusAttribute>>.Inst.GetAttribute(Status)?.Name;
            }
        }

        [PropertyInfo(Name = "Printing Test")]
        public PassFail Printingtest_PassFail
        {
            get
            {
                // Three-way mapping of the nullable result: true gives Pass, false gives Fail, and
                // null (nothing recorded) gives Unknown. The PassFail enum below labels Unknown
                // with its "-- PASS/FAIL --" placeholder.
                if (Printingtest_Result != null)
                    return Printingtest_Result.GetValueOrDefault() ? PassFail.Pass : PassFail.Fail;
                else
                    return PassFail.Unknown;
            }
        }

        [PropertyInfo(Name = "Work Type")]
        public WorkTypes WorkType { get; set; }

        [PropertyInfo(Name = "Work Type")]
        public string WorkTypeName
        {
            get
            {
                return Singleton<EnumHelper<WorkTypes, FieldInfoAttribute>>
                            .Inst.GetAttribute(WorkType).Name;
            }
        }

        [PropertyInfo(Name = "Revised Stock-in Date")]
        public DateTime? RevisedStockInDate { get; set; }

        /// <summary>
        /// Query source for FabricInspectionLot rows. Each EqualAttribute property is a filter.
        /// Filters with an Alias compare against the joined table of that alias instead of the lot
        /// table, so "ireq" and "ifmg" must keep matching the aliases given in OnBuilding.
        /// </summary>
        public class DataSource : Core.Business.Services.DataSourceAuto<FabricInspectionLot>.ForCompany
        {
            [EqualAttribute]
            public int IPOFabricMasterGroupInspectionRequestLOTId { get; set; }
            [EqualAttribute]
            public int IPOFabricMasterGroupInspectionRequestId { get; set; }
            /// <summary>
            /// This is the request's InspectionTypes value on the ireq table. It is unrelated to
            /// the NEW/RE-TEST string property of the same name on the entity.
            /// </summary>
            [EqualAttribute(Alias = "ireq")]
            public InspectionTypes RequestType { get; set; }
            [EqualAttribute(Alias = "ireq")]
            public bool? ForPhysical { get; set; }
            [EqualAttribute(Alias = "ifmg")]
            public int SupplierPartnerId { get; set; }
            [EqualAttribute(Alias = "ifmg")]
            public int CustomerPartnerId { get; set; }

            /// <summary>
            /// Every join here is a left join, so a lot whose request, receiving, group or master
            /// row is missing still appears, with those properties left null or 0. The group join
            /// keys on the request's IPOFabricMasterGroupId, and the master, partner and unit joins
            /// key on group columns. The chain request, then group, then master/partner/unit
            /// therefore has to stay intact for the later joins to resolve.
            /// </summary>
            protected override void OnBuilding()
            {
                this.JoinLeft<IpoFabricMasterGroupInspectionRequest>(alias: "ireq")
                    .Get(ireq => ireq.RequestCode, true)
                    .Gets(ireq => ireq.IPOFabricMasterGroupInspectionRequestIdParent,
                          ireq => ireq.TotalRollsPerRequest,
                          ireq => ireq.CutDate,
                          ireq => ireq.Status);
                // The receiving row is the only source of LOT in this query.
                this.JoinLeft<IpoFabricMasterGroupReceiving>(alias: "rcv")
                    .Get(rcv => rcv.LOT, true);
                // Aliased "ifmg" so the SupplierPartnerId and CustomerPartnerId filters above
                // compare against the group's columns.
                this.JoinLeft<IpoFabricMasterGroup, IpoFabricMasterGroupInspectionRequest>(keyJoin: ireq => ireq.IPOFabricMasterGroupId, alias: "ifmg")
                    .KeyE(ifmg => ifmg.IPOFabricMasterGroupId)
                    .Get(e => e.SupplierPartnerId, true)
                    .Get(e => e.CustomerPartnerId, true)
                    .Get(e => e.FabricSupplierCode, true)
                    .Gets(f => f.LDCode,
                          f => f.LDShadeband,
                          f => f.GroupFabricTypes,
                          f => f.FabricSupplierName,
                          f => f.CutWidth,
                          f => f.TreatmentTypes,
                          f => f.ActShippingSampleReceivedDate,
                          f => f.FabricSupplierId,
                          f => f.ActualOrderQty,
                          f => f.RevisedStockInDate,
                          f => f.LDCode_OptionActual);
                this.JoinLeft<IpoFabricMaster.ForList, IpoFabricMasterGroup>(keyJoin: ifmg => ifmg.IPOFabricMasterId, alias: "ifm")
                    .Get(e => e.IPOFabricMasterCode, true)
                    .Get(f => f.WorkType, false);
                // Partner is joined twice, once on the supplier id and once on the customer id.
                // Each join maps Name into a different property, SupplierPartnerName or
                // CustomerPartnerName, which keeps the two names apart.
                this.JoinLeft<Entities.CRM.Partner, IpoFabricMasterGroup>(ifmg => ifmg.SupplierPartnerId)
                    .Get(f => f.Name, e => e.SupplierPartnerName, false);
                this.JoinLeft<Entities.CRM.Partner, IpoFabricMasterGroup>(ifmg => ifmg.CustomerPartnerId)
                    .Get(f => f.Name, e => e.CustomerPartnerName, false);
                // The unit name also comes through the group's UnitId, not from the lot.
                this.JoinLeft<Configs.Unit, IpoFabricMasterGroup>(ifmg => ifmg.UnitId)
                    .Get(f => f.Name, e => e.UnitName, false);
            }
        }

        /// <summary>
        /// Report projection of the same LOTs table. It holds the stored totals written by
        /// ItemSummary.Update, the pass/fail inputs, and its own copy of the lot info. Its computed
        /// properties combine the totals with the pass/fail flags.
        /// </summary>
        [Table]
        public class ForFabricInspectionReport : FabricInspectionLotBase<ForFabricInspectionReport>
        {
            [Field(Name = "Total (Gross)")]
            public decimal? TotalGross { get; set; }

            [Field(Name = "Total (Net)")]
            public decimal? TotalNet { get; set; }

            [PropertyInfo(Name = "Actual Qty (Gross)")]
            public decimal? ActualQtyGross
            {
                // Lifted decimal addition: if either TotalGross or TotalCutQty is null the result
                // is null, not TotalGross alone. For example, 120.5 plus 10 gives 130.5.
                // TotalCutQty is int? and is widened to decimal for the sum.
                get { return TotalGross + TotalCutQty; }
            }

            [PropertyInfo(Name = "Actual Qty (Net)")]
            public decimal? ActualQtyNet
            {
                get { return TotalNet + TotalCutQty; }
            }
            public int? TotalCutQty { get; set; }

            [FieldSearch(Name = "Weight (Kg)")]
            public decimal? TotalWeight { get; set; }

            /// <summary>
            /// Stored by ItemSummary.Update as a fraction, (gross - net) / gross, not as a
            /// percentage.
            /// </summary>
            [Field(Name = "% Thay Thân")]
            public decimal? TotalPercentMajor { get; set; }

            [PropertyInfo(Name = "% Thay Thân")]
            public decimal? TotalPercentMajorDisplay
            {
                // Scales the stored fraction for display. Gross 200 and net 190 store 0.05, which
                // shows as 5; null stays null.
                get { return TotalPercentMajor * 100; }
            }

            [Field(Name = "Quantity Major")]
            public decimal? TotalQuantityMajor { get; set; }

            /// <summary>
            /// AvgDefectMajor is the lot-level rate ItemSummary.Update computes from the lot
            /// totals. TotalAvgDefectMajor below is the plain sum of the per-roll AvgDefectMajor
            /// values, yet both carry the same display name.
            /// </summary>
            [Field(Name = "Major.AVG/100yard2")]
            public decimal? AvgDefectMajor { get; set; }


            [Field(Name = "Major.AVG/100yard2")]
            public decimal? TotalAvgDefectMajor { get; set; }

            [Field(Name = "Total Roll Pass")]
            public int? TotalRollPass { get; set; }

            [FieldDenyUpdate(Name = "Pur Reviewed Date")]
            public DateTime? PurReviewedDate { get; set; }

            [FieldDenyUpdate(Name = "Stock-In Date")]
            public DateTime? StockInDate { get; set; }

            [Field(Name = "Return Roll To Supplier")]
            public bool? ReturnRollToSupplier { get; set; }

            [PropertyInfo(Name = "Work Type")]
            public WorkTypes WorkType { get; set; }

            [PropertyInfo(Name = "Total Roll")]
            public int? TotalRoll { get; set; }

            /// <summary>
            /// ForPhysical and ForApperance decide which inspection results FinalInpsDisplay takes
            /// into account.
            /// </summary>
            [PropertyInfo]
            public bool ForPhysical { get; set; }
            [PropertyInfo]
            public bool ForApperance { get; set; }

            [PropertyInfo(Name = "Return Lot To Supplier")]
            public bool? ReturnToSupplier
            {
                get
                {
                    // CommercialPass takes precedence. Only when it is null does the computed
                    // final inspection result decide.
                    bool? result = CommercialPass ?? FinalInpsDisplay;

                    // Comparing with false turns the nullable into a plain answer. Only an
                    // explicit fail returns true; pass and undecided (null) both return false, so
                    // the declared bool? is never null here.
                    return result == false;
                }
            }

            [Field]
            public bool? ReviewPhycicalTest { get; set; }

            [FieldDenyUpdate(Name = "Commercial Pass")]
            public bool? CommercialPass { get; set; }

            [PropertyInfo(Name = "Commercial Pass")]
            public string CommercialPass_Display
            {
                get
                {
                    return GetPassFail(CommercialPass);
                }
            }

            [PropertyInfo(Name = "Commercial Pass")]
            public PassFail CommercialPass_PassFail
            {
                get
                {
                    // Same three-way mapping as the printing test: true is Pass, false is Fail,
                    // null is Unknown.
                    if (CommercialPass != null)
                        return CommercialPass.GetValueOrDefault() ? PassFail.Pass : PassFail.Fail;
                    else
                        return PassFail.Unknown;
                }
            }

            [PropertyInfo(Name = "Final Inps")]
            public bool? FinalInpsDisplay
            {
                get
                {
                    // A recorded review result overrides both inspection results entirely, even
                    // when one of them is still missing.
                    if (ReviewPhycicalTest != null)
                        return ReviewPhycicalTest;

                    // A needed inspection without a result makes the final result undecided (null)
                    // rather than a fail. Because && binds tighter than ||, this reads as
                    // (appearance needed and missing) or (physical needed and missing).
                    if (ForApperance && AppearanceInps == null || ForPhysical && PhysicalInps == null)
                        return default(bool?);

                    // Every needed inspection must be true, and an inspection that is not needed
                    // counts as passed. Appearance needed and true with physical not needed gives
                    // true. Both needed with physical false gives false. Neither needed gives
                    // true.
                    return (ForApperance && AppearanceInps == true || ForApperance == false) &&
                           (ForPhysical && PhysicalInps == true || ForPhysical == false);
                }
            }

            [PropertyInfo(Name = "Final Inps")]
            public string FinalInpsDisplay_PassFail
            {
                get
                {
                    return GetPassFail(FinalInpsDisplay);
                }
            }

            [PropertyInfo(Name = "Order Qty (Arrived)")]
            public decimal? OrderQtyArrived { get; set; }

            #region LotInfo
            /// <summary>
            /// This region repeats the lot info of FabricInspectionLot because this type derives
            /// from the base separately. The copies share no code, so a change made in one is not
            /// seen in the others.
            /// </summary>
            [PropertyInfo(Name = "IsFromShippingSampleRequest")]
            public bool IsFromShippingSampleRequest
            {
                get
                {
                    return ShippingSampleRequestId > 0;
                }
            }

            [PropertyInfo(Name = "L/D Type")]
            public string LDTypeName
            {
                get
                {
                    if (LDType == LDType.Unknown)
                        return string.Empty;
                    return Singleton<EnumHelper<LDType, FieldInfoAttribute>>.Inst.GetAttribute(LDType)?.Name;
                }
            }
            [PropertyInfo(Name = "Request For")]
            public string FabricInspectionTypeName
            {
                get
                {
                    if (this.FabricInspectionType == FabricInspectionType.Unknown)
                        return "Physical test";
                    return Singleton<EnumHelper<FabricInspectionType, FabricInspectionTypeAttribute>>.Inst.GetAttribute(FabricInspectionType)?.Name;
                }
            }

            [PropertyInfo(Name = "Request#")]
            public string RequestCode { get; set; }

            [PropertyInfo]
            public int IPOFabricMasterGroupInspectionRequestIdParent
            {
                get; set;
            }

            [PropertyInfo(Name = "Request Type")]
            public string RequestType
            {
                get
                {
                    return IPOFabricMasterGroupInspectionRequestIdParent <= 0 ? "NEW" : "RE-TEST";
                }
            }

            [PropertyInfo(Name = "LOT")]
            public string LOT { get; set; }

            [PropertyInfo(Name = "Master PO#")]
            public string IPOFabricMasterCode { get; set; }

            [PropertyInfo(Name = "L/D Code")]
            public string LDCode { get; set; }

            [PropertyInfo(Name = "L/D Option")]
            public string LDShadeband { get; set; }

            [PropertyInfo(Name = "L/D Code Option")]
            public string LDCodeOption
            {
                get
                {
                    return this.LDCode + "_" + this.LDShadeband;
                }
            }

            [PropertyInfo(Name = "Actual L/D Code_Option")]
            public string LDCode_OptionActual { get; set; }

            [PropertyInfo(Name = "Fabric Types")]
            public string GroupFabricTypes { get; set; }

            [PropertyInfo(Name = "Fabric Code")]
            public string FabricSupplierCode { get; set; }

            [PropertyInfo(Name = "Fabric Name")]
            public string FabricSupplierName { get; set; }

            [PropertyInfo(Name = "Cut Width")]
            public decimal? CutWidth { get; set; }

            [PropertyInfo(Name = "Treatment")]
            public string TreatmentTypes { get; set; }

            [PropertyInfo(Name = "Act Received Date")]
            public DateTime? ActShippingSampleReceivedDate { get; set; }

            [PropertyInfo(Name = "Cut Test Date")]
            public DateTime? CutDate { get; set; }

            [PropertyInfo(Name = "Fabric Supplier Id")]
            public int FabricSupplierId { get; set; }

            [PropertyInfo(Name = "Actual Order Qty")]
            public decimal? ActualOrderQty { get; set; }

            [PropertyInfo(Name = "Status")]
            public CutTestStatus Status { get; set; }

            [PropertyInfo(Name = "Under MOQ")]
            public bool? UnderMOQ { get; set; }

            [PropertyInfo(Name = "Status")]
            public string StatusName
            {
                get
                {
                    return Singleton<EnumHelper<CutTestStatus, CutTestStatusAttribute>>.Inst.GetAttribute(Status)?.Name;
                }
            }

            [PropertyInfo(Name = "Printing Test")]
            public PassFail Printingtest_PassFail
            {
                get
                {
                    if (Printingtest_Result != null)
                        return Printingtest_Result.GetValueOrDefault() ? PassFail.Pass : PassFail.Fail;
                    else
                        return PassFail.Unknown;
                }
            }
            #endregion

            public int IPOFabricMasterGroupId { get; set; }
            [PropertyInfo(Name = "Revised Stock-in Date")]
            public DateTime? RevisedStockInDate { get; set; }
            public DateTime? StartStockInDate { get; set; }

        }

        /// <summary>
        /// Projection of the same LOTs table for color shade evaluation. It adds the AQL quantities
        /// and a balance between checked and arrived quantity to its own copy of the lot info.
        /// </summary>
        [Table]
        public class ForColorShadeEvaluationRequest : FabricInspectionLotBase<ForColorShadeEvaluationRequest>
        {
            /// <summary>
            /// Here TotalGross and TotalNet are labelled as actual quantities directly. Unlike the
            /// report projection, no cut quantity is added to them.
            /// </summary>
            [Field(Name = "Actual Qty (Gross)")]
            public decimal? TotalGross { get; set; }

            [Field(Name = "Actual Qty (Net)")]
            public decimal? TotalNet { get; set; }

            [FieldSearch(Name = "Weight (Kg)")]
            public decimal? TotalWeight { get; set; }

            [Field(Name = "Percent Major")]
            public decimal? TotalPercentMajor { get; set; }

            [Field(Name = "Quantity Major")]
            public decimal? TotalQuantityMajor { get; set; }

            [Field(Name = "Trung bình lỗi/100yard2")]
            public decimal? AvgDefectMajor { get; set; }

            [Field(Name = "Total Roll Pass")]
            public int TotalRollPass { get; set; }

            [FieldDenyUpdate(Name = "Pur Reviewed Date")]
            public DateTime? PurReviewedDate { get; set; }

            [FieldDenyUpdate(Name = "Stock-In Date")]
            public DateTime? StockInDate { get; set; }

            [PropertyInfo(Name = "Work Type")]
            public WorkTypes WorkType { get; set; }

            [PropertyInfo(Name = "Total Roll")]
            public int? TotalRollsPerRequest { get; set; }

            [Field]
            public bool? ReviewPhycicalTest { get; set; }

            #region AQL

            [PropertyInfo(Name = "Order Qty (Arrived)")]
            public decimal? TotalOrderQty { get; set; }

            /// <summary>
            /// Total Quantity Received
            /// </summary>
            [Field(Name = "Total Qty (Arrived)")]
            public decimal? TotalQtyArrived { get; set; }

            /// <summary>
            /// Total Actual Quantity Checked
            /// </summary>
            [Field(Name = "Actual Qty (Checked)")]
            public decimal? ActualQtyChecked { get; set; }
            #endregion


            #region LotInfo

            [PropertyInfo(Name = "L/D Type")]
            public string LDTypeName
            {
                get
                {
                    if (LDType == LDType.Unknown)
                        return string.Empty;
                    return Singleton<EnumHelper<LDType, FieldInfoAttribute>>.Inst.GetAttribute(LDType)?.Name;
                }
            }
            [PropertyInfo(Name = "Request For")]
            public string FabricInspectionTypeName
            {
                get
                {
                    if (this.FabricInspectionType == FabricInspectionType.Unknown)
                        return "Physical test";
                    return Singleton<EnumHelper<FabricInspectionType, FabricInspectionTypeAttribute>>.Inst.GetAttribute(FabricInspectionType)?.Name;
                }
            }

            [PropertyInfo(Name = "Request#")]
            public string RequestCode { get; set; }

            [PropertyInfo]
            public int IPOFabricMasterGroupInspectionRequestIdParent
            {
                get; set;
            }

            [PropertyInfo(Name = "Request Type")]
            public string RequestType
            {
                get
                {
                    return IPOFabricMasterGroupInspectionRequestIdParent <= 0 ? "NEW" : "RE-TEST";
                }
            }

            [PropertyInfo(Name = "LOT")]
            public string LOT { get; set; }

            [PropertyInfo(Name = "Master PO#")]
            public string IPOFabricMasterCode { get; set; }

            [PropertyInfo(Name = "L/D Code")]
            public string LDCode { get; set; }

            [PropertyInfo(Name = "L/D Option")]
            public string LDShadeband { get; set; }

            [PropertyInfo(Name = "L/D Code Option")]
            public string LDCodeOption
            {
                get
                {
                    return this.LDCode + "_" + this.LDShadeband;
                }
            }

            [PropertyInfo(Name = "Actual L/D Code_Option")]
            public string LDCode_OptionActual { get; set; }

            [PropertyInfo(Name = "Fabric Types")]
            public string GroupFabricTypes { get; set; }

            [PropertyInfo(Name = "Fabric Code")]
            public string FabricSupplierCode { get; set; }

            [PropertyInfo(Name = "Fabric Name")]
            public string FabricSupplierName { get; set; }

            [PropertyInfo(Name = "Cut Width")]
            public decimal? CutWidth { get; set; }

            [PropertyInfo(Name = "Treatment")]
            public string TreatmentTypes { get; set; }

            [PropertyInfo(Name = "Act Received Date")]
            public DateTime? ActShippingSampleReceivedDate { get; set; }

            [PropertyInfo(Name = "Cut Test Date")]
            public DateTime? CutDate { get; set; }

            [PropertyInfo(Name = "Fabric Supplier Id")]
            public int FabricSupplierId { get; set; }

            [PropertyInfo(Name = "Actual Order Qty")]
            public decimal? ActualOrderQty { get; set; }

            [PropertyInfo(Name = "Balance")]
            public decimal? Balance
            {
                // Checked minus arrived. 95 checked against 100 arrived gives -5, and the result
                // is null if either side is null.
                get { return this.ActualQtyChecked - this.TotalQtyArrived; }
            }

            [PropertyInfo(Name = "Balance")]
            public string DisplayBalance
            {
                get
                {
                    if (this.Balance != null)
                    {
                        // A negative balance is shown in parentheses without its sign, so -5 gives
                        // "(5)" and 3 gives "3". A null balance gives an empty string. With no
                        // format provider, string.Format uses the current culture for the decimal.
                        if (this.Balance < 0)
                            return string.Format("({0})", this.Balance * -1);
                        return string.Format("{0}", this.Balance);
                    }
                    return string.Empty;
                }
            }

            [PropertyInfo(Name = "Status")]
            public CutTestStatus Status { get; set; }

            [PropertyInfo(Name = "Status")]
            public string StatusName
            {
                get
                {
                    return Singleton<EnumHelper<CutTestStatus, CutTestStatusAttribute>>.Inst.GetAttribute(Status)?.Name;
                }
            }

            [PropertyInfo(Name = "Printing Test")]
            public PassFail Printingtest_PassFail
            {
                get
                {
                    if (Printingtest_Result != null)
                        return Printingtest_Result.GetValueOrDefault() ? PassFail.Pass : PassFail.Fail;
                    else
                        return PassFail.Unknown;
                }
            }

            [PropertyInfo(Name = "Work Type")]
            public string WorkTypeName
            {
                get
                {
                    return Singleton<EnumHelper<WorkTypes, FieldInfoAttribute>>
                                .Inst.GetAttribute(WorkType).Name;
                }
            }

            public DateTime? StartQAFabricCheckedDate { get; set; }

            #endregion

            public int IPOFabricMasterGroupId { get; set; }
            public int LOTReceive { get; set; }

            [PropertyInfo(Name = "Revised Stock-in Date")]
            public DateTime? RevisedStockInDate { get; set; }
        }

        /// <summary>
        /// Writable view of the lot row limited to the summary columns. Update fills it from
        /// aggregated appearance testing rows.
        /// </summary>
        [Table]
        public class ItemSummary : MainDb.Entity<ItemSummary>
        {
            [Core.DataBase.ADOProvider.Attributes.FieldIdentity]
            public int IPOFabricMasterGroupInspectionRequestLOTId { get; set; }
            [Field]
            public int IPOFabricMasterGroupInspectionRequestId { get; set; }
            [Field]
            public int IPOFabricMasterGroupReceivingId { get; set; }

            [Field]
            public decimal? TotalWeight { get; set; }
            [Field]
            public decimal? TotalGross { get; set; }
            [Field]
            public decimal? TotalNet { get; set; }
            [Field]
            public int? TotalErrorMajor { get; set; }
            [Field]
            public decimal? TotalQuantityMajor { get; set; }
            [Field]
            public decimal? TotalPercentMajor { get; set; }
            [Field]
            public decimal? AvgDefectMajor { get; set; }

            [Field]
            public decimal? TotalAvgDefectMajor { get; set; }
            [Field]
            public int TotalRollPass { get; set; }
            [Field]
            public int MinEndMeter { get; set; }

            [Field]
            public decimal ActualQtyChecked { get; set; }

            /// <summary>
            /// Update source keyed on both the request id and the receiving id. Condition is true
            /// only when both are positive, so a default-constructed Update, with both at 0, fails
            /// it.
            /// </summary>
            public class Update : DataSourceAuto<ItemSummary>
            {
                [Equal]
                public int IPOFabricMasterGroupInspectionRequestId { get; set; }
                [Equal]
                public int IPOFabricMasterGroupReceivingId { get; set; }

                protected override bool Condition =>
                    IPOFabricMasterGroupInspectionRequestId > 0 &&
                    IPOFabricMasterGroupReceivingId > 0;


                /// <summary>
                /// The subquery folds all appearance testing rows of one request/receiving pair
                /// into a single row, and the outer join attaches it to the lot row matching both
                /// ids. ISNULL turns missing per-roll values into 0 before aggregation, so one roll
                /// without EndMeter makes MinEndMeter 0, and the AvgDefectMajor formula then yields
                /// NULL. TotalRollPass counts rows whose FinalResult is 1. TotalGross and
                /// TotalActualQuantity both sum ActualQuantity.
                /// </summary>
                private static readonly string JoinAppearanceTesting =
                        @"LEFT OUTER JOIN
                        (
                            SELECT 
                                     IPOFabricMasterGroupInspectionRequestId,
                                     IPOFabricMasterGroupReceivingId,
                                     SUM(ISNULL(TotalWeight, 0))      TotalWeight,                
                                     SUM(ISNULL(NetM, 0))             TotalNet,                   
                                     SUM(ISNULL(ActualQuantity, 0))   TotalGross,                 
                                     SUM(ISNULL(TotalDefectMajor, 0)) TotalErrorMajor,            
                                     SUM(ISNULL(QuantityMajor, 0))    TotalQuantityMajor,         
                                     MIN(ISNULL(EndMeter, 0))         MinEndMeter,               
                                     SUM(CASE WHEN FinalResult = 1 THEN 1 ELSE 0 END) TotalRollPass,            
                                     SUM(ISNULL(ActualQuantity, 0)) TotalActualQuantity,            
                                     SUM(ISNULL(AvgDefectMajor, 0)) TotalAvgDefectMajor                             
                            FROM 
                                    [ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.AppearanceTestings] 
                            WHERE 
                                    IPOFabricMasterGroupInspectionRequestId = {0} AND IPOFabricMasterGroupReceivingId = {1} 
                            GROUP BY 
                                    IPOFabricMasterGroupInspectionRequestId, IPOFabricMasterGroupReceivingId
                        ) at ON e.IPOFabricMasterGroupInspectionRequestId = at.IPOFabricMasterGroupInspectionRequestId AND e.IPOFabricMasterGroupReceivingId = at.IPOFabricMasterGroupReceivingId ";
                protected override void OnBuilding()
                {
                    // Fills {0} and {1} with the same two ids the Equal filters use. Both are
                    // ints, so only their digits reach the SQL text.
                    Sql.Join(JoinAppearanceTesting.Format(IPOFabricMasterGroupInspectionRequestId, IPOFabricMasterGroupReceivingId));
                }

                /// <summary>
                /// Builds the update for one request/receiving pair. Each SetE assigns a lot column
                /// from an SQL expression over the aggregated "at" row, so the joined subquery and
                /// its column names must stay in step with these expressions.
                /// </summary>
                public static ISourceUpdate With(int requestId, int receivingId)
                {
                    // TotalPercentMajor is NULL when gross is 0 or NULL, otherwise (gross - net) /
                    // gross. AvgDefectMajor is NULL when MinEndMeter or gross is 0 or NULL,
                    // otherwise (errors * 36 * 91.44) / (MinEndMeter / 100 * 39.37 * gross). With
                    // 10 errors, MinEndMeter 200 and gross 100 that is 32918.4 / 7874, about 4.18.
                    // ActualQtyChecked takes TotalActualQuantity.
                    return new Update { IPOFabricMasterGroupInspectionRequestId = requestId, IPOFabricMasterGroupReceivingId = receivingId }
                            .SetE(c => c.TotalWeight, "at.TotalWeight")
                            .SetE(c => c.TotalNet, "at.TotalNet")
                            .SetE(c => c.TotalGross, "at.TotalGross")
                            .SetE(c => c.TotalErrorMajor, "at.TotalErrorMajor")
                            .SetE(c => c.TotalQuantityMajor, "at.TotalQuantityMajor")
                            .SetE(c => c.TotalPercentMajor, "CASE WHEN at.TotalGross = 0 or at.TotalGross is null THEN NULL ELSE (at.TotalGross - at.TotalNet)/at.TotalGross END")
                            .SetE(c => c.AvgDefectMajor, "CASE WHEN at.MinEndMeter = 0 or at.TotalGross = 0 or at.MinEndMeter is null or at.TotalGross is null THEN NULL ELSE (at.TotalErrorMajor * 36 * 91.44)/(at.MinEndMeter/100 * 39.37 * at.TotalGross) END")
                            .SetE(c => c.TotalAvgDefectMajor, "at.TotalAvgDefectMajor")
                            .SetE(c => c.ActualQtyChecked, "at.TotalActualQuantity")
                            .SetE(c => c.TotalRollPass, "at.TotalRollPass")
                            ;
                }
            }
        }

        /// <summary>
        /// Lot columns used when sending a lot to the QA lab. LOT has no field attribute and is
        /// filled only through the receiving join in Query.
        /// </summary>
        [Table]
        public class ForSendQA : MainDb.Entity<ForSendQA>
        {
            [Core.DataBase.ADOProvider.Attributes.FieldIdentity]
            public int IPOFabricMasterGroupInspectionRequestLOTId { get; set; }

            [Field]
            public int IPOFabricMasterGroupInspectionRequestId { get; set; }

            [Field]
            public int IPOFabricMasterGroupReceivingId { get; set; }

            [Field]
            public int TotalRollPerRequest { get; set; }

            [Field]
            public bool? ReturnRollToSupplier { get; set; }

            [Field]
            public bool? SentToQALab { get; set; }

            [Field]
            public DateTime? SentToQALabDate { get; set; }

            [Field]
            public decimal? PercentAppearance { get; set; }
            [Field]
            public int TotalRollMustTestAppearance { get; set; }

            public string LOT { get; set; }

            public class Query : DataSourceAuto<ForSendQA>
            {
                [EqualAttribute]
                public int IPOFabricMasterGroupInspectionRequestId { get; set; }
                [EqualAttribute]
                public int IPOFabricMasterGroupReceivingId { get; set; }

                /// <summary>
                /// Uses Join rather than JoinLeft, to bring in LOT from the receiving row.
                /// </summary>
                protected override void OnBuilding()
                {
                    this.Join<IpoFabricMasterGroupReceiving>()
                        .Get(f => f.LOT, false);
                }
            }

            /// <summary>
            /// Same two filters as Query but without the receiving join, so LOT stays null on rows
            /// it returns.
            /// </summary>
            public class Query2 : DataSourceAuto<ForSendQA>
            {
                [EqualAttribute]
                public int IPOFabricMasterGroupInspectionRequestId { get; set; }
                [EqualAttribute]
                public int IPOFabricMasterGroupReceivingId { get; set; }
            }
        }

        /// <summary>
        /// Carries the boolean each PassFail member stands for, next to the display Name inherited
        /// from FieldInfoAttribute.
        /// </summary>
        public class PassFailAttribute : FieldInfoAttribute
        {
            public bool Value { get; set; }
        }

        /// <summary>
        /// Byte-backed. Unknown is 0, so an unset value reads as the placeholder, while Pass and
        /// Fail take 1 and 2 implicitly.
        /// </summary>
        public enum PassFail : byte
        {
            [PassFail(Name = "-- PASS/FAIL --")]
            Unknown = 0,
            [PassFail(Value = true, Name = "Pass")]
            Pass,
            [PassFail(Value = false, Name = "Fail")]
            Fail,
        }

        /// <summary>
        /// Minimal lot row for listing lots already sent to the QA lab within a master group.
        /// </summary>
        [Table]
        public class ForLotSend : MainDb.Entity<ForLotSend>
        {
            [Core.DataBase.ADOProvider.Attributes.FieldIdentity]
            public int IPOFabricMasterGroupInspectionRequestLOTId { get; set; }

            [Field]
            public int IPOFabricMasterGroupInspectionRequestId { get; set; }

            public int IPOFabricMasterGroupReceivingId { get; set; }

            public class DataSource : Core.Business.Services.DataSourceAuto<ForLotSend>
            {
                /// <summary>
                /// The group id is compared on the joined request (alias "r"), since lot rows reach
                /// the group only through their request.
                /// </summary>
                [Equal(Alias = "r", AllowDefault = true)]
                public int IPOFabricMasterGroupId { get; set; }

                /// <summary>
                /// The private setter with initializer true fixes this filter. Callers cannot
                /// change it, so this source only matches lots with SentToQALab equal to true.
                /// </summary>
                [Equal]
                public bool SentToQALab { get; private set; } = true;

                protected override void OnBuilding()
                {
                    // Joins the request under alias "r", the alias the group filter above refers
                    // to.
                    this.Join<IpoFabricMasterGroupInspectionRequest>("r");
                }
            }

        }

        /// <summary>
        /// Minimal lot row for listing lots sent to the QA lab for the physical test within a
        /// master group.
        /// </summary>
        [Table]
        public class ForLotCheckedByPhysical : MainDb.Entity<ForLotCheckedByPhysical>
        {
            [Core.DataBase.ADOProvider.Attributes.FieldIdentity]
            public int IPOFabricMasterGroupInspectionRequestLOTId { get; set; }

            [Field]
            public int IPOFabricMasterGroupInspectionRequestId { get; set; }

            [Field]
            public int IPOFabricMasterGroupReceivingId { get; set; }

            public class Query : DataSourceAuto<ForLotCheckedByPhysical>
            {
                [Equal(Alias = "r")]
                public int IPOFabricMasterGroupId { get; set; }

                /// <summary>
                /// Fixed at true the same way as in ForLotSend, so only lots with
                /// Physical_SentToQALab set are matched.
                /// </summary>
                [Equal]
                public bool Physical_SentToQALab { get; private set; } = true;

                protected override void OnBuilding()
                {
                    this.Join<IpoFabricMasterGroupInspectionRequest>("r");
                    // Keeps only lots without a parent lot. Both NULL and 0 mean no parent, so
                    // both are tested.
                    Where("(e.IPOFabricMasterGroupInspectionRequestLOTIdParent IS NULL OR e.IPOFabricMasterGroupInspectionRequestLOTIdParent = 0)");

                }
            }
        }


        /// <summary>
        /// Because this attribute is nested in FabricInspectionLot, [Table] on the nested classes
        /// resolves to it. They therefore all map to the same LOTs table, each reading or writing
        /// its own set of columns.
        /// </summary>
        public class TableAttribute : Core.DataBase.ADOProvider.Attributes.TableInfoAttribute
        {
            public TableAttribute()
            {
                this.TableName = "[ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.LOTs]";
                this.Name = "Fabric Inspection LOT";
            }
        }
    }
}
