using Core.Business.Entities.ERP.IPO;
using Core.Business.Enums.ERP;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using System;

namespace Core.Business.Entities.ERP.Inspections
{
    /// <summary>
    /// Shared lot model, generic over T so each concrete lot type inherits the mapping and stays
    /// its own entity. T must derive from ModelBase and have a parameterless constructor. It
    /// carries the company id, so rows are checked and filtered per company.
    /// </summary>
    public class FabricInspectionLotBase<T> : MainDb.EntityAuthor<T>, IModel<int>, ICompanyValidate where T : ModelBase, new()
    {
        /// <summary>
        /// Identity column, assigned by the database on insert. Key aliases it for the generic
        /// IModel&lt;int&gt; code.
        /// </summary>
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestLOTId { get; set; }
        /// <summary>
        /// Kept out of JSON, so the id is serialized once under its full name and not again as Key.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Key { get => IPOFabricMasterGroupInspectionRequestLOTId; set => IPOFabricMasterGroupInspectionRequestLOTId = value; }
        [Field]
        public int CompanyId { get; set; }
        [Field]
        public int IPOFabricMasterGroupInspectionRequestId { get; set; }
        [Field]
        public int IPOFabricMasterGroupReceivingId { get; set; }

        /// <summary>
        /// (tick đủ => Pass đủ hết lô này, 1 cái Fail thì pass trên)
        /// </summary>
        [Field(Name = "Final Result")]
        public bool? FinalResult { get; set; }

        /// <summary>
        /// (weight)
        /// </summary>
        [Field(Name = "Weight")]
        public bool? Weight { get; set; }

        /// <summary>
        /// (Weight Result)
        /// </summary>
        [Field(Name = "Weight Result")]
        public bool? Weight_Result { get; set; }

        /// <summary>
        /// (Shrinkage)
        /// </summary>
        [Field(Name = "Shrinkage")]
        public bool? Shrinkage { get; set; }

        /// <summary>
        /// (Shrinkage Result)
        /// </summary>
        [Field(Name = "Shrinkage Result")]
        public bool? Shrinkage_Result { get; set; }

        /// <summary>
        /// (Skewing)
        /// </summary>
        [Field(Name = "Skewing")]
        public bool? Skewing { get; set; }

        /// <summary>
        /// (Skewing Result)
        /// </summary>
        [Field(Name = "Skewing Result")]
        public bool? Skewing_Result { get; set; }

        /// <summary>
        /// (Crocking)
        /// </summary>
        [Field(Name = "Crocking")]
        public bool? Crocking { get; set; }

        /// <summary>
        /// (Crocking Result)
        /// </summary>
        [Field(Name = "Crocking Result")]
        public bool? Crocking_Result { get; set; }

        /// <summary>
        /// (Colorfastness)
        /// </summary>
        [Field(Name = "Colorfastness")]
        public bool? Colorfastness { get; set; }

        /// <summary>
        /// (Colorfastness Result)
        /// </summary>
        [Field(Name = "Colorfastness Result")]
        public bool? Colorfastness_Result { get; set; }

        /// <summary>
        /// (Printingtest)
        /// </summary>
        [Field(Name = "Printingtest")]
        public bool? Printingtest { get; set; }

        /// <summary>
        /// (Printingtest Result)
        /// </summary>
        [Field(Name = "Printingtest Result")]
        public bool? Printingtest_Result { get; set; }

        /// <summary>
        /// (Twisting)
        /// </summary>
        [Field(Name = "Twisting")]
        public bool? Twisting { get; set; }

        /// <summary>
        /// (Twisting Result)
        /// </summary>
        [Field(Name = "Twisting Result")]
        public bool? Twisting_Result { get; set; }

        /// <summary>
        /// (tick checjk gửi)
        /// </summary>
        [Field(Name = "Sent To QALab")]
        public bool? SentToQALab { get; set; }

        /// <summary>
        /// (Phòng thí nghiệm nhận được CDT)
        /// </summary>
        [FieldDenyUpdate(Name = "QA Received Cut Test Date")]
        public DateTime? QAReceivedCutTestDate { get; set; }

        /// <summary>
        /// (Ngày gửi mẫu CDT qua phòng thí nghiệm)
        /// </summary>
        [FieldDenyUpdate(Name = "Sent To QALab Date")]
        public DateTime? SentToQALabDate { get; set; }

        /// <summary>
        /// (ghi chú của đơn vị đánh giá cho lô có thể đạt,không đạt)
        /// </summary>
        [FieldDenyUpdate(Name = "Commercial Pass Remark"), Core.Attributes.Validators.ValidatorLength(Max = 500)]
        public string Remark { get; set; }

        /// <summary>
        /// (ghi chú của đơn vị đánh giá cho lô có thể đạt,không đạt)
        /// </summary>
        [FieldDenyUpdate(Name = "QA Lab Remark"), Core.Attributes.Validators.ValidatorLength(Max = 500)]
        public string RemarkOfQA { get; set; }

        /// <summary>
        /// Names which kind of inspection this lot is requested for.
        /// </summary>
        [Field(Name = "Request For")]
        public FabricInspectionType FabricInspectionType { get; set; }

        [Field(Name = "Total Roll/Request")]
        public int TotalRollPerRequest { get; set; }

        [Field(Name = "L/D Type")]
        public LDType LDType { get; set; }

        [Field(Name = "State")]
        public FabricInspectionLotStatus State { get; set; }

        /// <summary>
        /// Display text for State. None maps to an empty string and skips the attribute lookup. Any
        /// other value is expected to carry a FabricInspectionLotStatusAttribute, because
        /// GetAttribute(State).Name is read with no null check.
        /// </summary>
        [Core.Attributes.PropertyInfo(Name = "State")]
        public string StateName => State != FabricInspectionLotStatus.None ? Core.Utility.Singleton<Core.Utility.EnumHelper<FabricInspectionLotStatus, FabricInspectionLotStatusAttribute>>.Inst.GetAttribute(State).Name : string.Empty;

        /// <summary>
        /// FieldDenyUpdate marks this column as kept out of ordinary update statements, as it is
        /// for the other QA dates and remarks. Those values are written by a separate path.
        /// </summary>
        [FieldDenyUpdate(Name = "QA Received Date")]
        public DateTime? QAReceivedDate { get; set; }

        [FieldDenyUpdate(Name = "QA Finished Date")]
        public DateTime? QAFinishedDate { get; set; }

        [Field(Name = "Order Created Date")]
        public DateTime? PurchaseOrderCreatedDate { get; set; }

        /// <summary>
        /// Zero means no shipping sample request is linked, since the column is a plain int and
        /// cannot be null.
        /// </summary>
        [Field(Name = "ShippingSampleRequestId")]
        public int ShippingSampleRequestId { get; set; }

        /// <summary>
        /// Points to the parent lot when this lot comes from another one. Zero or null marks a
        /// top-level lot, and the IsLOTIdParent filter relies on exactly those two values.
        /// </summary>
        [Field]
        public int IPOFabricMasterGroupInspectionRequestLOTIdParent { get; set; }

        /// <summary>
        /// (Physical Request)
        /// </summary>
        [Field(Name = "Physical Inps")]
        public bool? PhysicalInps { get; set; }

        /// <summary>
        /// (Physical Request)
        /// </summary>
        [Field(Name = "Physical Sent To QALab")]
        public bool? Physical_SentToQALab { get; set; }

        /// <summary>
        /// (Appearance Request)
        /// </summary>
        [Field(Name = "Appearance Inps")]
        public bool? AppearanceInps { get; set; }

        /// <summary>
        /// (Ngày gửi mẫu CDT qua phòng thí nghiệm)
        /// </summary>
        [FieldDenyUpdate(Name = "Physical Sent To QALab Date")]
        public DateTime? Physical_SentToQALabDate { get; set; }

        /// <summary>
        /// PropertyInfo members are not table columns. The partner and unit values are filled by
        /// the joins in the data source.
        /// </summary>
        [Core.Attributes.PropertyInfo(Name = "Customer")]
        public int CustomerPartnerId { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Customer")]
        public string CustomerPartnerName { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Supplier")]
        public int SupplierPartnerId { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Supplier")]
        public string SupplierPartnerName { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Unit")]
        public int UnitId { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Unit")]
        public string UnitName { get; set; }

        /// <summary>
        /// Both pass/fail texts share the "Final Result" caption, so they are told apart only by
        /// the inspection section that shows them.
        /// </summary>
        [Core.Attributes.PropertyInfo(Name = "Final Result")]
        public string AppearanceInps_PassFail => GetPassFail(AppearanceInps);

        [Core.Attributes.PropertyInfo(Name = "Final Result")]
        public string PhysicalInps_PassFail => GetPassFail(PhysicalInps);
        /// <summary>
        /// Maps true to "PASS", false to "FAIL", and null (not yet judged) to an empty string.
        /// </summary>
        protected string GetPassFail(bool? value) => value.HasValue ? (value.Value ? "PASS" : "FAIL") : string.Empty;
        /// <summary>
        /// (LOT Checking)
        /// </summary>
        [Field]
        public decimal? PercentAppearance { get; set; }

        /// <summary>
        /// (Appearance Request)
        /// </summary>
        [Field]
        public int TotalRollMustTestAppearance { get; set; }
        /// <summary>
        /// Số lượng location của roll lot
        /// </summary>
        [Field]
        public string LocationIds { get; set; }
        /// <summary>
        /// Plain text that is expected to line up with LocationIds. Nothing here keeps the two in
        /// step.
        /// </summary>
        [Field]
        public string LocationNames { get; set; }
    }
}
