/*
 * Maps shipping sample requests and their detail rows (lots) to database tables and defines the
 * sources that read and update them. The request entity stores its own QA status, remarks and lot
 * totals. Its other display properties are filled only when it is loaded through DataSource, which
 * joins the fabric master group, fabric master, partners, unit and user. UpdateTotalLOT writes the
 * lot totals back onto the request from its non-copy detail rows, so the totals match the details
 * as they stood when it ran. The detail class offers several narrow views of the same details
 * table (a tree view, sending to receiving, lot-only editing) plus queries filtered by copy flag,
 * parent/child links and the parent request's QA status.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business;
using Core.Business.Entities;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.PO;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Core.Utility.Trees;
using System;
using System.Collections.Generic;
using static Core.Business.Services.Where;
//using static Core.Business.Sql;
using static Core.Business.MainDb;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// Request header: one row per shipping sample request within a fabric master group, with its
    /// QA outcome and lot totals.
    /// </summary>
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.ShippingSampleRequests]", Name = "Shipping Sample Request")]
    public class ShippingSampleRequest : EntityAuthor<ShippingSampleRequest>, IModel<int>, ICompanyValidate
    {
        [FieldIdentity]
        public int ShippingSampleRequestId { get; set; }
        [Field]
        public int CompanyId { get; set; }
        [Field]
        public int IPOFabricMasterGroupId { get; set; }
        [FieldSearch(Name = "Request#")]
        public string ShippingSampleRequestCode { get; set; }
        [Field]
        public LDType LDType { get; set; }
        [Field]
        public ShippingSampleStatus QAStatus { get; set; }
        [Field]
        public DateTime? QAResultDate { get; set; }
        [FieldDenyUpdate(Name = "Remark Of QA")]
        [ValidatorLength(Max = 500)]
        public string RemarkOfQA { get; set; }

        /// <summary>
        /// Exposes the identity as the IModel key; it is kept out of JSON so the id is not
        /// serialized under two names.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Key { get => ShippingSampleRequestId; set => ShippingSampleRequestId = value; }
        [FieldDenyUpdate(Name = "Pur Sent Date")]
        public DateTime? PurSentDate { get; set; }
        [FieldDenyUpdate]
        public int SentQAByUserId { get; set; }
        [PropertyInfo(Name = "Sent QA By")]
        public string SentQAByUserName { get; set; }

        #region DataSource - PropertyInfos
        [PropertyInfo(Name = "Act Shipping Sample Received Date")]
        public DateTime? ActShippingSampleReceivedDate { get; set; }
        /// <summary>
        /// TotalLOT and the three totals below are not meant to be set by hand; UpdateTotalLOT
        /// fills them from the detail rows.
        /// </summary>
        [FieldDenyUpdate(Name = "Total LOT")]
        public int? TotalLOT { get; set; }
        [FieldDenyUpdate]
        public decimal? TotalQtyByLOT { get; set; }
        /// <summary>
        /// The ForGroup totals count only detail rows without a positive parent id, so split child
        /// lots are not counted twice.
        /// </summary>
        [FieldDenyUpdate]
        public int? TotalLOTForGroup { get; set; }
        [FieldDenyUpdate]
        public decimal? TotalQtyByLOTForGroup { get; set; }
        [PropertyInfo(Name = "Work Type")]
        public WorkTypes WorkType { get; set; }
        [PropertyInfo(Name = "Work Type")]
        public string WorkTypeName => Singleton<EnumHelper<WorkTypes, FieldInfoAttribute>>.Inst.GetAttribute(WorkType).Name;
        [PropertyInfo(Name = "Revised Stock-in Date")]
        public DateTime? RevisedStockInDate { get; set; }
        /// <summary>
        /// Editable while the status is still unset, Draft or Rejected; any other QA status locks
        /// the request.
        /// </summary>
        public bool CanEdit => QAStatus == default(ShippingSampleStatus) || QAStatus == ShippingSampleStatus.Rejected || QAStatus == ShippingSampleStatus.Draft;

        [PropertyInfo(Name = "Customer")]
        public string CustomerPartnerId { get; set; }
        [PropertyInfo(Name = "Customer")]
        public string CustomerPartnerName { get; set; }
        [PropertyInfo(Name = "Supplier")]
        public string SupplierPartnerId { get; set; }
        [PropertyInfo(Name = "Supplier")]
        public string SupplierPartnerName { get; set; }
        [PropertyInfo(Name = "Master PO#")]
        public string IPOFabricMasterCode { get; set; }
        [PropertyInfo(Name = "PO Combined")]
        public string IPOFabricItemCodeCombined { get; set; }
        [PropertyInfo(Name = "L/D Code")]
        public string LDCode { get; set; }
        [PropertyInfo(Name = "L/D Option")]
        public string LDShadeband { get; set; }
        [PropertyInfo(Name = "Fabric Type")]
        public string GroupFabricTypes { get; set; }
        [PropertyInfo]
        public string GroupFabricTypeIds { get; set; }
        [PropertyInfo(Name = "Fabric Code")]
        public string FabricSupplierCode { get; set; }
        [PropertyInfo(Name = "Fabric Name")]
        public string FabricSupplierName { get; set; }
        [PropertyInfo(Name = "Unit")]
        public string UnitName { get; set; }
        [PropertyInfo(Name = "Treatment")]
        public string TreatmentTypes { get; set; }
        [PropertyInfo(Name = "Shipping Sample")]
        public bool ShippingSample { get; set; }
        /// <summary>
        /// An unset LD type yields an empty name instead of an attribute lookup.
        /// </summary>
        [PropertyInfo(Name = "L/D Type")]
        public string LDTypeName => LDType == default(LDType) ? string.Empty : Singleton<EnumHelper<LDType, FieldInfoAttribute>>.Inst.GetAttribute(LDType)?.Name;
        [PropertyInfo(Name = "Actual L/D Code_Option")]
        public string LDCode_OptionActual { get; set; }

        #endregion 

        #region DataSource 
        public class Query : DataSourceAuto<ShippingSampleRequest>
        {
            [Equal]
            public int IPOFabricMasterGroupId { get; set; }
            [In]
            public List<ShippingSampleStatus> QAStatus { get; set; }
            [Equal]
            public int ShippingSampleRequestId { get; set; }
        }
        /// <summary>
        /// Update source that copies aggregates from the details table onto one request row through
        /// a derived-table join.
        /// </summary>
        public class UpdateTotalLOT : DataSourceAuto<ShippingSampleRequest>
        {
            [Equal]
            public int ShippingSampleRequestId { get; set; }

            protected override void OnBuilding()
            {
                // Aggregates non-copy details per request. Example: A (no parent, qty 10), B
                // (parent A, qty 4), C (parent NULL, qty NULL), D (Copy=1, qty 5) gives Total 3,
                // QtyLOT 14, TotalOfRequestNotParent 2, TotalQtyByLOTOfRequestNotParent 10.
                var joins = new System.Text.StringBuilder("LEFT OUTER JOIN ");
                joins.Append("(SELECT ShippingSampleRequestId, COUNT(1) Total,  SUM(ISNULL(QtyLOT, 0)) QtyLOT, ");
                // A NULL parent id fails the "> 0" test and falls to ELSE, so it counts as a
                // top-level row just like 0.
                joins.Append("SUM (CASE WHEN ShippingSampleRequestDetailParentId > 0 THEN 0 ELSE 1 END) TotalOfRequestNotParent, ");
                joins.Append("SUM (CASE WHEN ShippingSampleRequestDetailParentId > 0 THEN 0 ELSE ISNULL(QtyLOT, 0) END) TotalQtyByLOTOfRequestNotParent ");
                joins.Append("FROM [ERP.IPO.Fabrics.Masters.Groups.ShippingSampleRequests.Details] ");
                // The id is an int and is written straight into the SQL; rows marked as copies are
                // left out of every total.
                joins.Append($"WHERE ShippingSampleRequestId = {ShippingSampleRequestId} AND (Copy IS NULL OR Copy = 0) ");
                joins.Append("GROUP BY ShippingSampleRequestId) dts ");
                // Because the join is outer, a request with no qualifying details gets NULL rather
                // than 0 in all four totals.
                joins.Append("ON e.ShippingSampleRequestId = dts.ShippingSampleRequestId");
                Sql.Join(joins.ToString());
            }
            /// <summary>
            /// Builds the update for one request by mapping each total column to its aggregate in
            /// the dts derived table.
            /// </summary>
            public static ISourceUpdate With(int shippingSampleRequestId)
            {
                return new UpdateTotalLOT { ShippingSampleRequestId = shippingSampleRequestId }
                .SetE(e => e.TotalLOT, "dts.Total")
                .SetE(e => e.TotalQtyByLOT, "dts.QtyLOT")
                .SetE(e => e.TotalLOTForGroup, "dts.TotalOfRequestNotParent")
                .SetE(e => e.TotalQtyByLOTForGroup, "dts.TotalQtyByLOTOfRequestNotParent");
            }
        }
        /// <summary>
        /// Company-scoped list source for requests that fills the display-only properties through
        /// joins.
        /// </summary>
        public class DataSource : DataSourceAuto<ShippingSampleRequest>.ForCompany
        {
            [Equal]
            public ShippingSampleStatus QAStatus { get; set; }
            /// <summary>
            /// The LD code filter is applied to the group's column through the fmg alias, not to
            /// the request itself.
            /// </summary>
            [Equal(Alias = "fmg")]
            public string LDCode { get; set; }
            [Equal]
            public int ShippingSampleRequestId { get; set; }
            /// <summary>
            /// Alias p is the supplier join below, so PartnerId filters by supplier, not by
            /// customer.
            /// </summary>
            [Equal(Alias = "p")]
            public int PartnerId { get; set; }
            [Equal(Alias = "fm")]
            public int IPOFabricMasterId { get; set; }
            /// <summary>
            /// Excludes one QA status from the list.
            /// </summary>
            [NotEqual(Field = "QAStatus")]
            public ShippingSampleStatus SkipQAStatus { get; set; }

            protected override void OnBuilding()
            {
                // The group join supplies most display values, including the partner and unit ids
                // that the joins below key on.
                JoinLeft<IpoFabricMasterGroup>("fmg")
                .Get(fmg => fmg.LDCode, e => e.LDCode, true)
                .Get(fmg => fmg.LDShadeband, e => e.LDShadeband, true)
                .Gets(fmg => fmg.IPOFabricItemCodeCombined, fmg => fmg.GroupFabricTypes, fmg => fmg.TreatmentTypes, fmg => fmg.GroupFabricTypeIds, fmg => fmg.ShippingSample
                , fmg => fmg.FabricSupplierCode, fmg => fmg.FabricSupplierName, fmg => fmg.CustomerPartnerId, fmg => fmg.SupplierPartnerId, fmg => fmg.ActShippingSampleReceivedDate, fmg => fmg.RevisedStockInDate
                , fmg => fmg.LDCode_OptionActual);

                // The fabric master is reached through the group's IPOFabricMasterId and supplies
                // the master code and work type.
                JoinLeft<IpoFabricMaster, IpoFabricMasterGroup>("fm", fmg => fmg.IPOFabricMasterId)
                .KeyE(fm => fm.IPOFabricMasterId)
                .Get(fm => fm.IPOFabricMasterCode, true)
                .Get(f => f.WorkType);


                // Partner is joined twice under different aliases: p through the group's supplier
                // id, p2 through its customer id.
                JoinLeft<Partner, IpoFabricMasterGroup>("p", fmg => fmg.SupplierPartnerId).KeyE(p => p.PartnerId)
                    .Get(p => p.Name, e => e.SupplierPartnerName);
                JoinLeft<Partner, IpoFabricMasterGroup>("p2", fmg => fmg.CustomerPartnerId).KeyE(p => p.PartnerId)
                    .Get(p => p.Name, e => e.CustomerPartnerName);

                JoinLeft<Unit, IpoFabricMasterGroup>("u", fmg => fmg.UnitId).KeyE(u => u.UnitId)
                    .Get(f => f.Name, e => e.UnitName);

                // Resolves the user who sent the request to QA from the request's own
                // SentQAByUserId.
                JoinLeft<User>("us",e => e.SentQAByUserId).KeyE(us => us.UserId)
                    .Get(us => us.UserName, e => e.SentQAByUserName);
            }
        }
        /// <summary>
        /// Per-company count of requests for each QA status, read from its own table.
        /// </summary>
        [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.ShippingSampleRequests.Summaries]")]
        public class Summary : Entity<Summary>
        {
            [FieldIdentity]
            public int ShippingSampleRequestSummaryId { get; set; }
            [Field]
            public int CompanyId { get; set; }
            [Field]
            public ShippingSampleStatus QAStatus { get; set; }
            [Field]
            public int Total { get; set; }

            /// <summary>
            /// Display name and background colour both come from the ShippingSampleStatusAttribute
            /// on the status value.
            /// </summary>
            public string StateName => Singleton<EnumHelper<ShippingSampleStatus, ShippingSampleStatusAttribute>>.Inst.GetAttribute(QAStatus).Name;
            public string BgColor => Singleton<EnumHelper<ShippingSampleStatus, ShippingSampleStatusAttribute>>.Inst.GetAttribute(QAStatus).BgColorHex;

            public class Query : DataSourceAuto<Summary>.ForCompany
            {
                [NotEqual(Field = "QAStatus")]
                public ShippingSampleStatus SkipQAStatus { get; set; }
            }
        }
        #endregion
    }

    /// <summary>
    /// Detail row: one lot of a request; rows may point to a parent row, a child row, or be marked
    /// as copies.
    /// </summary>
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.ShippingSampleRequests.Details]")]
    public class ShippingSampleRequestDetail : ShippingSampleRequestDetail<ShippingSampleRequestDetail>
    {
        #region DataSource - PropertyInfos
        [PropertyInfo(Name = "Skip Reason")]
        public string SkipReason { get; set; }
        [PropertyInfo(Name = "Rejected Reason")]
        public string RejectedReason { get; set; }
        /// <summary>
        /// Empty when no skip status has been recorded; otherwise the status's attribute name.
        /// </summary>
        [PropertyInfo(Name = "Status")]
        public string StatusName => LastSkipShippingSampleRequestStatus == default(SkipShippingSampleRequestStatus) ? string.Empty : Singleton<EnumHelper<SkipShippingSampleRequestStatus, FieldInfoAttribute>>.Inst.GetAttribute(LastSkipShippingSampleRequestStatus).Name;
        #endregion

        #region DataSource 

        /// <summary>
        /// Tree-view projection of details: each node is a detail id whose parent is
        /// ShippingSampleRequestDetailParentId and whose label is the LOT.
        /// </summary>
        public class ForQuickViewAll : ShippingSampleRequestDetail<ForQuickViewAll>, ITreeItem
        {
            public string ShippingSampleRequestCode { get; set; }
            public ShippingSampleStatus QAStatus { get; set; }
            public string QAStatusName => QAStatus == default(ShippingSampleStatus) ? string.Empty : Singleton<EnumHelper<ShippingSampleStatus, ShippingSampleStatusAttribute>>.Inst.GetAttribute(QAStatus)?.Name;
            public string RemarkOfQA { get; set; }
            [Newtonsoft.Json.JsonIgnore]
            public object TreeItemId => ShippingSampleRequestDetailId;

            /// <summary>
            /// Setting the tree name writes the LOT value.
            /// </summary>
            public string TreeItemName { get => LOT; set => LOT = value; }

            [Newtonsoft.Json.JsonIgnore]
            public object TreeItemParent => ShippingSampleRequestDetailParentId;
            [Newtonsoft.Json.JsonIgnore]
            public int TreeLevel { get; set; }
            public string RejectedReason { get; set; }
            public class Query : DataSourceAuto<ForQuickViewAll>.ForCompany
            {
                [Equal]
                public int IPOFabricMasterGroupId { get; set; }

                protected override void OnBuilding()
                {

                    // Inner join, so details are returned only when their request row is found; it
                    // adds the request code, status and QA remark.
                    Join<ShippingSampleRequest>().Gets(f => f.ShippingSampleRequestCode, f => f.QAStatus, f => f.RemarkOfQA);
                    // Left join to the last skip record so details with no skip history still
                    // appear, with an empty rejected reason.
                    JoinLeft<SkipShippingSampleRequest>("r", e => e.LastSkipShippingSampleRequestId)
                    .KeyE(r => r.SkipShippingSampleRequestId).Gets(r => r.RejectedReason);

                    // Copies are excluded, so the tree holds only the lots that are counted in
                    // UpdateTotalLOT.
                    Where("(e.Copy IS NULL OR e.Copy = 0)");
                }
            }
            /// <summary>
            /// Builds the tree for one group from the quick-view query; the group id must be set
            /// before the data is loaded.
            /// </summary>
            public class Tree : Tree<ForQuickViewAll>
            {
                public int IPOFabricMasterGroupId { get; set; }
                protected override List<ForQuickViewAll> GetData() => new ForQuickViewAll.Query { IPOFabricMasterGroupId = IPOFabricMasterGroupId }.PrepairAndGet();
            }
        }

        /// <summary>
        /// Narrow view of the details table used to record the fail reason and whether and when a
        /// lot was sent to receiving.
        /// </summary>
        [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.ShippingSampleRequests.Details]")]
        public class ForSendToReceiving : Entity<ForSendToReceiving>
        {
            [FieldIdentity]
            public int ShippingSampleRequestDetailId { get; set; }
            [Field]
            public int ShippingSampleRequestId { get; set; }
            [Field]
            public int IPOFabricMasterGroupId { get; set; }
            [Field]
            public string LOT { get; set; }
            [Field]
            public string FailReason { get; set; }
            [Field]
            public bool SendReceiving { get; set; }
            [Field]
            public DateTime? SendReceivingDate { get; set; }
            public class Query : DataSourceAuto<ForSendToReceiving>
            {
                [Equal]
                public int IPOFabricMasterGroupId { get; set; }
                [Equal]
                public bool? FinalResult { get; set; }

                /// <summary>
                /// Lets the caller skip one detail row, usually the one currently being handled.
                /// </summary>
                [NotEqual(Field = "ShippingSampleRequestDetailId")]
                public int NotEqualShippingSampleRequestDetailId { get; set; }

                /// <summary>
                /// Filters on the parent request's QA status through the joined alias s.
                /// </summary>
                [Equal(Alias = "s")]
                public ShippingSampleStatus QAStatus { get; set; }

                /// <summary>
                /// When set, rows with SendReceiving NULL or 0 count as not yet sent.
                /// </summary>
                public bool NotSendReceiving { get; set; }

                public bool CanCountLot { get; set; }

                protected override void OnBuilding()
                {
                    Join<ShippingSampleRequest>("s");

                    if (NotSendReceiving)
                        Where("(e.SendReceiving IS NULL OR e.SendReceiving = 0)");
                    // Keeps rows that have no child and are either top-level or a non-copy child.
                    // Example: a parent with a child row is dropped, while that child (Copy 0) is
                    // kept.
                    if (CanCountLot)
                        Where("((e.ShippingSampleRequestDetailIdChild = 0 OR e.ShippingSampleRequestDetailIdChild IS NULL) AND ((e.ShippingSampleRequestDetailParentId = 0 OR e.ShippingSampleRequestDetailParentId IS NULL OR (e.ShippingSampleRequestDetailParentId > 0 AND (e.Copy = 0 OR e.Copy IS NULL)))))");
                }
            }
        }

        /// <summary>
        /// Lot-only editing view: the LOT is required and at most 200 characters, and the quantity
        /// must be greater than 0.
        /// </summary>
        [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.ShippingSampleRequests.Details]")]
        public class OnlyLOT : Entity<OnlyLOT>
        {
            [FieldIdentity]
            public int ShippingSampleRequestDetailId { get; set; }
            [Field]
            public int ShippingSampleRequestId { get; set; }
            [Field]
            public int IPOFabricMasterGroupId { get; set; }
            [Field(Name = "LOT")]
            [ValidatorRequire]
            [ValidatorLength(Max = 200)]
            public string LOT { get; set; }
            [Field(Name = "Qty")]
            [ValidatorRange(RangeType.Greater, Min = 0)]
            public decimal? QtyLOT { get; set; }
            [Field]
            public DateTime? ShippingSampleReceiveDate { get; set; }
        }


        /// <summary>
        /// General company-scoped detail query with the last skip record's rejected reason joined
        /// in.
        /// </summary>
        public class Query : DataSourceAuto<ShippingSampleRequestDetail>.ForCompany
        {
            [Equal]
            public bool? Copy { get; set; }
            [Equal]
            public bool? FinalResult { get; set; }
            [Equal]
            public int IPOFabricMasterGroupId { get; set; }
            [Equal]
            public int ShippingSampleRequestId { get; set; }
            [Equal]
            public int ShippingSampleRequestDetailParentId { get; set; }
            [Equal]
            public int ShippingSampleRequestDetailIdChild { get; set; }

            /// <summary>
            /// Unlike the Copy filter, this also treats a NULL Copy as not a copy.
            /// </summary>
            public bool IsNotCopy { get; set; }

            protected override void OnBuilding()
            {
                JoinLeft<SkipShippingSampleRequest>("r", e => e.LastSkipShippingSampleRequestId)
                    .KeyE(r => r.SkipShippingSampleRequestId).Gets(r => r.RejectedReason);
                if (IsNotCopy)
                {
                    Sql.Wheres.Add("(e.Copy = 0 or e.Copy is null)");
                }
            }
        }
        /// <summary>
        /// Detail query for counting passed or failed lots, limited by default to requests whose QA
        /// status is Approved.
        /// </summary>
        public class QueryTotalPassFail : DataSourceAuto<ShippingSampleRequestDetail>.ForCompany
        {
            [Equal]
            public bool? FinalResult { get; set; }
            [Equal]
            public int IPOFabricMasterGroupId { get; set; }
            /// <summary>
            /// Defaults to Approved, so callers get details of approved requests unless they set
            /// another status.
            /// </summary>
            [Equal(Alias = "ss")]
            public ShippingSampleStatus QAStatus { get; set; } = ShippingSampleStatus.Approved;
            public bool Failed { get; set; }

            protected override void OnBuilding()
            {
                // For failures, copies and rows that already have a child are left out, so each
                // failed lot is counted once.
                if (Failed)
                {
                    Sql.Wheres.Add("(e.Copy = 0 or e.Copy is null)");
                    Sql.Wheres.Add("(e.ShippingSampleRequestDetailIdChild = 0 or e.ShippingSampleRequestDetailIdChild is null)");
                }
                Join<ShippingSampleRequest>("ss");
            }
        }
        #endregion
    }
}
