/*
 * Holds one receiving record for a trim master group, with persisted columns marked [Field] and
 * display-only values marked [PropertyInfo]. It runs three parallel inspection stages,
 * PhysicalInspection, MetaDetection and TestingForStockin, and each has the same set of members:
 * an enable flag, sample size, failed quantity, nullable result, finished date, a Doing flag and
 * an InspectionState. Each stage also exposes two computed text properties, StateName and Status.
 * These are derived from that stage's state and result, with Status going through the shared
 * private GetStatus helper. Key forwards to the identity id so the record satisfies IModel<int>.
 */
using Core.Attributes;
using Core.Business.Entities.Acc.Enum;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using System;

namespace Core.Business.Entities.ERP.TrimPO
{
    /// <summary>
    /// T is passed on to MainDb.Entity&lt;T&gt;, so it must be a ModelBase with a public
    /// parameterless constructor; the class also declares ICompanyValidate, which reads alongside
    /// CompanyId.
    /// </summary>
    public class IpoTrimMasterGroupReceivingBase<T> : MainDb.Entity<T>, IModel<int>, ICompanyValidate
   where T : ModelBase, new()
    {
        /// <summary>
        /// Identity column for the record; Key at the bottom of the class reads and writes this
        /// same property.
        /// </summary>
        [FieldIdentity]
        public int IPOTrimMasterGroupReceivingId { get; set; }
        [Field]
        public int CompanyId { get; set; }
        [FieldSearch(Name = "Request")]
        public string RequestCode { get; set; }
        [Field]
        public int IPOTrimMasterGroupId { get; set; }
        [Field]
        public int IPOTrimMasterId { get; set; }

        /// <summary>
        /// Nullable, so a record can exist with no trim received date yet.
        /// </summary>
        [Field(Name = "Trim Received Date")] public Nullable<DateTime> ReceivedDate { get; set; }

        //Physical
        [Field]
        public Nullable<bool> PhysicalInspection { get; set; }
        /// <summary>
        /// Sample size and failed quantity are plain ints, so an unfilled stage reads 0 here rather
        /// than null; the same holds for the other two stages.
        /// </summary>
        [Field(Name = "Sample Size")]
        public int PhysicalInspection_SampleSize { get; set; }
        [Field(Name = "Total Failed Qty")]
        public int PhysicalInspection_TotalFail { get; set; }

        /// <summary>
        /// Three-valued result: true and false are verdicts, null means no verdict, and GetStatus
        /// maps each case to a different text.
        /// </summary>
        [Field(Name = "Physical Result")]
        public Nullable<bool> PhysicalInspection_Result { get; set; }
        [Field(Name = "Physical Finished Date")]
        public Nullable<DateTime> PhysicalInspection_CheckedDate { get; set; }
        [Field]
        public Nullable<bool> PhysicalInspection_Doing { get; set; }
        /// <summary>
        /// Kept separately from PhysicalInspection_Doing; the state getters and GetStatus read only
        /// this enum, never the Doing flag.
        /// </summary>
        [Field]
        public IpoTrimMasterGroupReceiving.InspectionState PhysicalInspection_State { get; set; }
        /// <summary>
        /// State takes priority over result: Doing or Waiting always yields "Waiting" even if a
        /// result is stored. Otherwise true gives "Sent to next step", false gives "Return to
        /// Supplier", and null falls back to "Waiting". For example, a state outside Doing/Waiting
        /// with result false returns "Return to Supplier", while state Doing with result true
        /// returns "Waiting".
        /// </summary>
        private string GetStatus(Nullable<bool> result, IpoTrimMasterGroupReceiving.InspectionState state)
        {
            if (state == IpoTrimMasterGroupReceiving.InspectionState.Doing || state == IpoTrimMasterGroupReceiving.InspectionState.Waiting) { return "Waiting"; }
            else
            {
                if (result.HasValue) { return result.Value ? "Sent to next step" : "Return to Supplier"; }

                return "Waiting";
            }
        }
        [PropertyInfo(Name = "State")]
        public string PhysicalInspection_StateName
        {
            get
            {
                // Waiting is shown as an empty string rather than its attribute name; for any
                // other state the name comes from the InspectionStateAttribute on the enum member,
                // and the ?. makes it null if that member has no such attribute.
                if (PhysicalInspection_State != IpoTrimMasterGroupReceiving.InspectionState.Waiting)
                {
                    return EnumHelper<IpoTrimMasterGroupReceiving.InspectionState, IpoTrimMasterGroupReceiving.InspectionStateAttribute>.Inst.GetAttribute(PhysicalInspection_State)?.Name;
                }
                return string.Empty;
            }
        }
        [PropertyInfo(Name = "Status")]
        public string PhysicalInspection_Status
        {
            // Passes this stage's own result and state pair; the other two stages call the same
            // helper with their own pair.
            get { return GetStatus(PhysicalInspection_Result, PhysicalInspection_State); }
        }
        //Meta
        [Field]
        public Nullable<bool> MetaDetection { get; set; }
        /// <summary>
        /// MetaDetection mirrors the physical stage field for field; its display names "Sample
        /// Size" and "Total Failed Qty" repeat across stages, so the label alone does not tell the
        /// stages apart.
        /// </summary>
        [Field(Name = "Sample Size")]
        public int MetaDetection_SampleSize { get; set; }
        [Field(Name = "Total Failed Qty")]
        public int MetaDetection_TotalFail { get; set; }

        [Field(Name = "Meta Detection Result")]
        public Nullable<bool> MetaDetection_Result { get; set; }
        [Field(Name = "Meta Detection Finished Date")]
        public Nullable<DateTime> MetaDetection_CheckedDate { get; set; }
        [Field]
        public Nullable<bool> MetaDetection_Doing { get; set; }
        [Field]
        public IpoTrimMasterGroupReceiving.InspectionState MetaDetection_State { get; set; }

        [PropertyInfo(Name = "State")]
        public string MetaDetection_StateName
        {
            get
            {
                // Same Waiting-to-empty rule as the physical stage, applied to
                // MetaDetection_State.
                if (MetaDetection_State != IpoTrimMasterGroupReceiving.InspectionState.Waiting)
                {
                    return EnumHelper<IpoTrimMasterGroupReceiving.InspectionState, IpoTrimMasterGroupReceiving.InspectionStateAttribute>.Inst.GetAttribute(MetaDetection_State)?.Name;
                }
                return string.Empty;
            }
        }
        [PropertyInfo(Name = "Status")]
        public string MetaDetection_Status
        {
            get { return GetStatus(MetaDetection_Result, MetaDetection_State); }
        }



        //Test
        [Field]
        public Nullable<bool> TestingForStockin { get; set; }
        /// <summary>
        /// Testing stage, built like the other two; its result and state feed
        /// TestingForStockin_Status below.
        /// </summary>
        [Field(Name = "Sample Size")]
        public int TestingForStockin_SampleSize { get; set; }
        [Field(Name = "Total Failed Qty")]
        public int TestingForStockin_TotalFail { get; set; }

        [Field(Name = "Test For Stockin Result")]
        public Nullable<bool> TestingForStockin_Result { get; set; }
        [Field(Name = "Test For Stockin Finished Date")]
        public Nullable<DateTime> TestingForStockin_CheckedDate { get; set; }
        [Field]
        public Nullable<bool> TestingForStockin_Doing { get; set; }
        [Field]
        public IpoTrimMasterGroupReceiving.InspectionState TestingForStockin_State { get; set; }

        [PropertyInfo(Name = "State")]
        public string TestingForStockin_StateName
        {
            get
            {
                if (TestingForStockin_State != IpoTrimMasterGroupReceiving.InspectionState.Waiting)
                {
                    // Looks up the attribute name for TestingForStockin_State; as in the other
                    // stages this is null when the member has no attribute.
                    return EnumHelper<IpoTrimMasterGroupReceiving.InspectionState, IpoTrimMasterGroupReceiving.InspectionStateAttribute>.Inst.GetAttribute(TestingForStockin_State)?.Name;
                }
                return string.Empty;
            }
        }
        [PropertyInfo(Name = "Status")]
        public string TestingForStockin_Status
        {
            get { return GetStatus(TestingForStockin_Result, TestingForStockin_State); }
        }


        [Field]
        public int ObjectId { get; set; }
        [Field]
        public ObjectType ObjectType { get; set; }
        /// <summary>
        /// Stored independently; nothing in this class computes it from the three stage results.
        /// </summary>
        [Field]
        public Nullable<bool> FinalResult { get; set; }

        [Field]
        public int WarehouseLocationId { get; set; }
        [Field]
        public int ListNumberId { get; set; }

        #region View

        /// <summary>
        /// View values carry [PropertyInfo] rather than [Field], unlike the persisted columns
        /// above.
        /// </summary>
        [PropertyInfo(Name = "Stt")]
        public int Row { get; set; }
        [PropertyInfo(Name = "PO Combined")]
        public string IPOTrimItemCodeCombined { get; set; }
        [PropertyInfo]
        public int CustomerPartnerId { get; set; }
        [PropertyInfo(Name = "Customer")]
        public string CustomerPartnerName { get; set; }
        [PropertyInfo]
        public int SupplierPartnerId { get; set; }
        [PropertyInfo(Name = "Supplier")]
        public string SupplierPartnerName { get; set; }
        [PropertyInfo(Name = "Code")]
        public string IPOTrimMasterGroupCode { get; set; }
        [PropertyInfo(Name = "Pantone")]
        public string Pantone { get; set; }
        [PropertyInfo(Name = "Item Code")]
        public string ItemCode { get; set; }
        [PropertyInfo]
        public int SizeId { get; set; }
        [PropertyInfo(Name = "Size")]
        public string SizeCode { get; set; }
        [PropertyInfo(Name = "Dimension (technical)")]
        public string DimensionOfTechnical { get; set; }
        [PropertyInfo(Name = "Logo")]
        public bool Logo { get; set; }
        [PropertyInfo(Name = "Trim Code")]
        public string TrimSupplierCode { get; set; }
        [PropertyInfo(Name = "Trim Name")]
        public string TrimSupplierName { get; set; }
        [PropertyInfo(Name = "Dimension")]
        public string DimensionOfTrim { get; set; }
        [PropertyInfo]
        public int UnitId { get; set; }
        [PropertyInfo(Name = "Unit")]
        public string UnitCode { get; set; }
        [PropertyInfo(Name = "Pur Remark")]
        public string PurRemark { get; set; }
        [PropertyInfo(Name = "Mer Remark")]
        public string MerRemark { get; set; }
        [PropertyInfo(Name = "Master PO")]
        public string IPOTrimMasterCode { get; set; }
        [PropertyInfo]
        public int TypeOfTrimId { get; set; }
        [PropertyInfo(Name = "Trim Type")]
        public string TypeOfTrimName { get; set; }
        [PropertyInfo]
        public int KindOfTrimId { get; set; }
        [PropertyInfo(Name = "Trim Kind")]
        public string KindOfTrimName { get; set; }
        [PropertyInfo(Name = "Order Qty")]
        public decimal? TotalOrderQty { get; set; }
        [PropertyInfo(Name = "Buy Qty")]
        public decimal? BuyQty { get; set; }
        [PropertyInfo]
        public int TrimInspectionMatrixId { get; set; }
        /// <summary>
        /// Sits inside the view region but is marked [FieldDenyUpdate] like the update fields
        /// below, not [PropertyInfo] like its neighbours.
        /// </summary>
        [FieldDenyUpdate(Name = "Request Received Date")] public Nullable<DateTime> AcceptedDate { get; set; }

        [PropertyInfo]
        public Nullable<DateTime> PurchaseOrderCreatedDate { get; set; }
        /// <summary>
        /// Per-stage AQL, sample-size and standard values use the prefixes Physical_, Metal_ and
        /// Testing_, which differ from the stage property prefixes, so match them by position when
        /// pairing.
        /// </summary>
        [PropertyInfo]
        public Nullable<int> Physical_AQLDetailId { get; set; }
        [PropertyInfo]
        public Nullable<int> Physical_SampleSizeDetailId { get; set; }
        [PropertyInfo]
        public Nullable<decimal> Physical_Standard { get; set; }
        [PropertyInfo]
        public Nullable<int> Metal_AQLDetailId { get; set; }
        [PropertyInfo]
        public Nullable<int> Metal_SampleSizeDetailId { get; set; }
        [PropertyInfo]
        public Nullable<decimal> Metal_Standard { get; set; }
        [PropertyInfo]
        public Nullable<int> Testing_AQLDetailId { get; set; }
        [PropertyInfo]
        public Nullable<int> Testing_SampleSizeDetailId { get; set; }
        [PropertyInfo]
        public Nullable<decimal> Testing_Standard { get; set; }

        [PropertyInfo]
        public int TrimSupplierId { get; set; }

        #endregion
        #region Update Fields
        /// <summary>
        /// Every property in this region is marked [FieldDenyUpdate], several with display names.
        /// </summary>
        [FieldDenyUpdate(Name = "Stock-in Quantity")] public Nullable<decimal> StockinQuantity { get; set; }
        [FieldDenyUpdate(Name = "Stock-in Date")] public Nullable<DateTime> StockinDate { get; set; }
        [FieldDenyUpdate] public Nullable<DateTime> ActualStockinDate { get; set; }
        [FieldDenyUpdate] public Nullable<bool> Accepted { get; set; }
        [FieldDenyUpdate(Name = "Balance")] public Nullable<decimal> Balance { get; set; }
        [FieldDenyUpdate(Name = "QR Code")] public string IdQRCode { get; set; }

        #endregion

        /// <summary>
        /// Both accessors forward to IPOTrimMasterGroupReceivingId, so Key and the identity column
        /// can never hold different values.
        /// </summary>
        public int Key
        {
            get { return IPOTrimMasterGroupReceivingId; }
            set { IPOTrimMasterGroupReceivingId = value; }
        }
    }
}
