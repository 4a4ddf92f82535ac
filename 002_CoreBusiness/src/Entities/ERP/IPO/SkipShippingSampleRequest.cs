/*
 * Models a request to skip the shipping sample for a fabric master group, with its code, status,
 * skip and reject reasons, and who approved or rejected it and when. The Field properties form the
 * stored row. The PropertyInfo properties are not stored on it; the nested DataSource fills them
 * by left-joining the fabric master group, its master, the unit, the customer and supplier
 * partners, the request detail and the approving and rejecting users. Two small attribute types
 * let status values and flow actions carry display colors, a target status and a confirmation
 * text.
 */
using System;
using System.Linq.Expressions;
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.PO;
using Core.Business.Services;
//using Core.Business.Services.Include;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.DataBase.ADOProvider.IDb;
//using Core.DataBase.Services.Arguments;
using Core.Utility;
//using MainDb.Services.Actives;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.IPO
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.SkipShippingSampleRequests]", Name = "SkipShippingSampleRequest")]
    public class SkipShippingSampleRequest : MainDb.EntityAuthor<SkipShippingSampleRequest>, IModel<int>
    {
        [FieldIdentity]
        public int SkipShippingSampleRequestId { get; set; }
        [FieldSearch(Name = "Request Code"), ValidatorLength(Max = 200)]
        public string SkipShippingSampleRequestCode { get; set; }
        [Field]
        public int ShippingSampleRequestId { get; set; }
        [Field]
        public int ShippingSampleRequestDetailId { get; set; }
        [Field]
        public int IPOFabricMasterGroupId { get; set; }
        [Field]
        public int CompanyId { get; set; }

        [Field(Name = "Status")]
        public SkipShippingSampleRequestStatus Status { get; set; }
        /// <summary>
        /// Shows the status label. The default enum value gives an empty string; any other value is
        /// looked up through the shared EnumHelper singleton, taking the Name from the
        /// FieldInfoAttribute on that enum member.
        /// </summary>
        [PropertyInfo(Name = "Status")]
        public string StatusName => Status != default ? Singleton<EnumHelper<SkipShippingSampleRequestStatus, FieldInfoAttribute>>.Inst.GetAttribute(Status).Name : string.Empty;

        [Field(Name = "Reject Reason"), ValidatorLength(Max = 500)]
        public string RejectedReason { get; set; }
        [Field(Name = "Skip Reason"), ValidatorLength(Max = 500)]
        public string SkipReason { get; set; }
        [Field]
        public int RejectedByUserId { get; set; }
        [Field(Name = "Rejected Date")]
        public DateTime? RejectedDate { get; set; }
        [Field]
        public int ApprovedByUserId { get; set; }
        [Field(Name = "Approved Date")]
        public DateTime? ApprovedDate { get; set; }

        /// <summary>
        /// The block below holds display-only values with no Field attribute. OnBuilding in
        /// DataSource fills them from joined tables, so they stay at their defaults when an entity
        /// is built without that query.
        /// </summary>
        [PropertyInfo(Name = "Work Type")] public WorkTypes WorkType { get; set; }
        /// <summary>
        /// Same pattern as StatusName, applied to the WorkType read from the joined master.
        /// </summary>
        [PropertyInfo(Name = "Work Type")] public string WorkTypeName => WorkType != default ? Singleton<EnumHelper<WorkTypes, FieldInfoAttribute>>.Inst.GetAttribute(WorkType).Name : string.Empty;
        [PropertyInfo(Name = "Master PO#")] public string IPOFabricMasterCode { get; set; }
        [PropertyInfo(Name = "PO Combined")] public string IPOFabricItemCodeCombined { get; set; }
        [PropertyInfo(Name = "Supplier")] public int SupplierPartnerId { get; set; }
        [PropertyInfo(Name = "Customer")] public int CustomerPartnerId { get; set; }
        [PropertyInfo(Name = "Treatment Types")] public string TreatmentTypes { get; set; }
        [PropertyInfo(Name = "L/D Code")] public string LDCode { get; set; }
        [PropertyInfo(Name = "L/D Option")] public string LDShadeband { get; set; }
        [PropertyInfo(Name = "Actual L/D Code_Option")] public string LDCode_OptionActual { get; set; }
        [PropertyInfo(Name = "Fabric Code")] public string FabricSupplierCode { get; set; }
        [PropertyInfo(Name = "Fabric Name")] public string FabricSupplierName { get; set; }
        [PropertyInfo] public int UnitId { get; set; }
        [PropertyInfo(Name = "Unit")] public string UnitName { get; set; }
        [PropertyInfo(Name = "Fabric Types")] public string GroupFabricTypes { get; set; }
        [PropertyInfo(Name = "F-R Remark")] public string FabricReceivingRemark { get; set; }
        [PropertyInfo(Name = "Total LOT")] public int? TotalLOT { get; set; }
        [PropertyInfo(Name = "Supplier")] public string SupplierName { get; set; }
        [PropertyInfo(Name = "Customer")] public string CustomerName { get; set; }
        [PropertyInfo(Name = "ETA Fabric Receive")] public DateTime? ETAFabricReceivedDate { get; set; }
        [PropertyInfo(Name = "ETA Shipping Sample")] public DateTime? ETAShippingSampleReceivedDate { get; set; }
        [PropertyInfo(Name = "Act Receive Shipping Sample")] public DateTime? ActShippingSampleReceivedDate { get; set; }
        [PropertyInfo(Name = "Lot (Skip Shipping Sample)")] public string LOT { get; set; }
        [PropertyInfo(Name = "Rejected By")] public string RejectedByUserName { get; set; }
        [PropertyInfo(Name = "Approved By")] public string ApprovedByUserName { get; set; }
        [PropertyInfo(Name = "Revised Stock-in Date")] public DateTime? RevisedStockInDate { get; set; }

        /// <summary>
        /// Exposes the identity as the IModel&lt;int&gt; key; JsonIgnore keeps it out of serialized
        /// output.
        /// </summary>
        [JsonIgnore]
        public int Key
        {
            get => SkipShippingSampleRequestId;
            set => SkipShippingSampleRequestId = value;
        }
        

        /// <summary>
        /// Query definition for this entity: its Where.Equal properties act as filters, and
        /// OnBuilding adds the joins that fill the display properties.
        /// </summary>
        public class DataSource : DataSourceAuto<SkipShippingSampleRequest>
        {
            [Where.Equal]
            public int SkipShippingSampleRequestId { get; set; }
            /// <summary>
            /// WorkType is not a column of this table, so the filter is aliased to ifm, the joined
            /// fabric master, and must stay in step with that join's alias.
            /// </summary>
            [Where.Equal(Alias = "ifm")]
            public WorkTypes WorkType { get; set; }
            protected override void OnBuilding()
            {
                // The group join supplies most display fields. The master, unit and partner joins
                // below take their keys from group columns through the IpoFabricMasterGroup type
                // argument, so they reach this row only through ifmg.
                JoinLeft<IpoFabricMasterGroup>("ifmg")
                    .Get(e => e.IPOFabricItemCodeCombined, true)
                    .Gets(e => e.CustomerPartnerId, e => e.SupplierPartnerId, e => e.TreatmentTypes, e => e.LDCode, e => e.LDShadeband, e => e.FabricSupplierCode, e => e.FabricSupplierName, e => e.UnitId, e => e.GroupFabricTypes, e => e.FabricReceivingRemark, e => e.TotalLOT, e => e.ETAFabricReceivedDate, e => e.ETAShippingSampleReceivedDate, e => e.ActShippingSampleReceivedDate, e => e.RevisedStockInDate, e => e.LDCode_OptionActual);
                JoinLeft<IpoFabricMaster.ForList, IpoFabricMasterGroup>("ifm", ifmg => ifmg.IPOFabricMasterId).KeyE(e => e.IPOFabricMasterId)
                                                                                           .Get(e => e.IPOFabricMasterCode, true)
                                                                                           .Get(e => e.WorkType);
                // Copies the unit's Code into UnitName.
                JoinLeft<Unit, IpoFabricMasterGroup>("u", ifmg => ifmg.UnitId).KeyE(e => e.UnitId)
                                                                                           .Get(e => e.Code, e => e.UnitName);
                JoinLeft<ShippingSampleRequestDetail>("ssdt")
                    .Get(e => e.LOT, e => e.LOT, true);
                // Partner is joined twice, as cp on the customer id and sp on the supplier id. The
                // distinct aliases keep the two Name columns apart, one landing in CustomerName
                // and the other in SupplierName.
                JoinLeft<Partner, IpoFabricMasterGroup>("cp", ifmg => ifmg.CustomerPartnerId).KeyE(e => e.PartnerId)
                                                                                           .Get(e => e.Name, e => e.CustomerName);
                JoinLeft<Partner, IpoFabricMasterGroup>("sp", ifmg => ifmg.SupplierPartnerId).KeyE(e => e.PartnerId)
                                                                                           .Get(e => e.Name, e => e.SupplierName);
                // Users are joined twice from this row's own ApprovedByUserId and
                // RejectedByUserId, aliased ua and ur so each UserName lands in its own property.
                // Because these are left joins, a 0 or unmatched id leaves the name unset instead
                // of dropping the row.
                JoinLeft<Entities.User>("ua", e => e.ApprovedByUserId).KeyE(e => e.UserId)
                                                                                           .Get(e => e.UserName, e => e.ApprovedByUserName);
                JoinLeft<Entities.User>("ur", e => e.RejectedByUserId).KeyE(e => e.UserId)
                                                                                           .Get(e => e.UserName, e => e.RejectedByUserName);
            }
        }
    }

    /// <summary>
    /// Extends FieldInfoAttribute with background and text colors so a status enum member can carry
    /// its display styling.
    /// </summary>
    public class SkipShippingSampleRequestStatusAttribute : FieldInfoAttribute
    {
        public string BgColor { get; set; }
        public string TextColor { get; set; }
    }

    /// <summary>
    /// Extends FieldInfoAttribute for flow actions: ChangeToStatus is the status the action moves a
    /// request to, and ConfirmMessage is the text attached to it.
    /// </summary>
    public class SkipShippingSampleRequestFlowActionAttribute : FieldInfoAttribute
    {
        public SkipShippingSampleRequestStatus ChangeToStatus { get; set; }
        public string ConfirmMessage { get; set; }
    }
}
