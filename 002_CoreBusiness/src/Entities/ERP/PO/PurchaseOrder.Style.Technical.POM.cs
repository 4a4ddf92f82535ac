/*
 * Maps one POM measurement request of a purchase-order style to the
 * [ERP.PurchaseOrders.Styles.Technicals.POMs] table. It combines stored columns marked [Field]
 * with labelled values marked [PropertyInfo], such as user, size, unit and style names. Key
 * exposes StyleTechnicalPomId and KeyForeign exposes StyleId, so generic code can treat a POM as a
 * child row of a style. GetDetails passes a style id to the nested DataSource, which joins the
 * parent style for its size type on every query and can narrow rows by the SentToBOM flag.
 * ForProcess is a slimmer mapping of the same table that carries only the state and date columns
 * and loads rows by style.
 */
namespace Core.Business.Entities.ERP.PO
{
    using Core.Attributes;
    using Core.Business.Entities.ERP.Configs;
    using Core.Business.Services;
    using Core.DataBase.ADOProvider;
    using Core.DataBase.ADOProvider.Attributes;
    //using Core.DataBase.Source;
    using Core.Utility;
    using Core.Utility.Json;
    using Core.Web.WebBase.HtmlBuilders;
    using static Core.Business.MainDb;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;

    partial class PurchaseOrder
    {
        partial class Style
        {
            partial class Technical
            {
                [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Technicals.POMs]", NeedValidateDelete = true, Name = "POM")]
                public partial class POM : EntityAuthor<POM>, ICompanyValidate, IVersion
                    , IModel<int>, IModelForeign<int, Style.Technical.POM>
                    , IStyleId, IPurchaseOrderId, IOriginalId, IEntityForLogShowName
                {
                    /// <summary>
                    /// Khóa chính
                    /// </summary>
                    [FieldIdentity]
                    public int StyleTechnicalPomId { get; set; }

                    /// <summary>
                    /// Mã
                    /// </summary>
                    [FieldSearch(Name = "Request#")]
                    public string RequestCode { get; set; }

                    #region Quan hệ
                    //IStyleId
                    /// <summary>
                    /// Mã hàng
                    /// </summary>
                    [Field(Name = "Style#", TypeRef = typeof(Style))]
                    public int StyleId { get; set; }

                    /// <summary>
                    /// Style# (Internal), SKU# and Style Name are labelled with PropertyInfo and
                    /// carry no Field attribute, unlike StyleId above, which holds the stored link
                    /// to the style.
                    /// </summary>
                    [PropertyInfo(Name = "Style# (Internal)")]
                    public string StyleNoInternal { get; set; }

                    [PropertyInfo(Name = "SKU# (External)")]
                    public string SkuNo { get; set; }

                    [PropertyInfo(Name = "Style Name (External)")]
                    public string StyleName { get; set; }

                    //IPurchaseOrderId
                    /// <summary>
                    /// Đơn hàng
                    /// </summary>
                    [Field(Name = "Order", TypeRef = typeof(PurchaseOrder))]
                    public int PurchaseOrderId { get; set; }

                    /// <summary>
                    /// The order code and customer name sit beside PurchaseOrderId in the same way:
                    /// they are labelled but carry no Field attribute.
                    /// </summary>
                    [PropertyInfo(Name = "Order# (Internal)")]
                    public string PurchaseOrderCode { get; set; }

                    /// <summary>
                    /// This flag is labelled only, with no Field attribute, and nothing in this
                    /// class sets it.
                    /// </summary>
                    [PropertyInfo(Name = "TechpackFile")]
                    public bool HasTechpackFile { get; set; }

                    [PropertyInfo(Name = "Customer")]
                    public string POPartnerName { get; set; }
                    #endregion

                    /// <summary>
                    /// The drop code is labelled only and carries no Field attribute.
                    /// </summary>
                    [PropertyInfo(Name = "Drop")]
                    public string DropCode { get; set; }

                    /// <summary>
                    /// Ngày gửi Tech/ ngày request by send
                    /// </summary>
                    [Field(Name = "Sent Technical Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? SentTechnicalDate { get; set; }

                    /// <summary>
                    /// Hạn trả hàng
                    /// </summary>
                    [Field(Name = "Expect Receive Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? ExpectReceiveDate { get; set; }

                    /// <summary>
                    /// Gửi to Tech by
                    /// </summary>
                    [Field(Name = "Sent Technical By")]
                    public int SentToTechnicalByUserId { get; set; }

                    /// <summary>
                    /// Holds the name for SentToTechnicalByUserId, and the two share the label
                    /// "Sent Technical By".
                    /// </summary>
                    [PropertyInfo(Name = "Sent Technical By")]
                    public string SentToTechnicalByUserName { get; set; }

                    /// <summary>
                    /// Công ty
                    /// </summary>
                    [Field]
                    public int CompanyId { get; set; }

                    /// <summary>
                    /// Stored workflow state, typed with the parent style's Status enum; StateName
                    /// below turns it into text.
                    /// </summary>
                    [Field]
                    public Style.Status State { get; set; }

                    /// <summary>
                    /// Read-only text for State. It looks up the StatusAttribute on the enum value
                    /// through a shared EnumHelper instance and returns that attribute's Name.
                    /// Because of the ?. operator, it returns null when the value has no attribute.
                    /// </summary>
                    [PropertyInfo(Name = "Status")]
                    public string StateName
                    {
                        get { return Singleton<EnumHelper<Status, StatusAttribute>>.Inst.GetAttribute(State)?.Name; }
                    }

                    /// <summary>
                    /// Ngày gửi/ Ngày yêu cầu
                    /// </summary>
                    [Field(Name = "Sent Mer Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? SentMerDate { get; set; }

                    /// <summary>
                    /// Gửi to MC/ GMC By
                    /// </summary>
                    [Field(Name = "Sent Mer By")]
                    public int SentToMerByUserId { get; set; }

                    /// <summary>
                    /// Name counterpart of SentToMerByUserId; both carry the label "Sent Mer By".
                    /// </summary>
                    [PropertyInfo(Name = "Sent Mer By")]
                    public string SentToMerByUserName { get; set; }

                    /// <summary>
                    /// Ngày từ chối
                    /// </summary>
                    [Field(Name = "Reject Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? RejectDate { get; set; }

                    /// <summary>
                    /// Lý do từ chối
                    /// </summary>
                    [Field(Name = "Reject Reason")]
                    public string RejectReason { get; set; }

                    /// <summary>
                    /// Có gửi lại không
                    /// </summary>
                    [Field]
                    public bool SentAgain { get; set; }

                    /// <summary>
                    /// Phiên bản dữ liệu
                    /// </summary>
                    [Field]
                    public int Version { get; set; }

                    /// <summary>
                    /// Ngày nhận hàng
                    /// </summary>
                    [Field(Name = "Received Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? TechnicalReceivedDate { get; set; }

                    /// <summary>
                    /// Tech nhận hàng
                    /// </summary>
                    [Field(Name = "Received By")]
                    public int TechnicalReceivedByUserId { get; set; }

                    /// <summary>
                    /// Name counterpart of TechnicalReceivedByUserId; both carry the label
                    /// "Received By".
                    /// </summary>
                    [PropertyInfo(Name = "Received By")]
                    public string TechnicalReceivedByUserName { get; set; }

                    /// <summary>
                    /// Ghi chú
                    /// </summary>
                    [Field(Name = "Remark")]
                    [Core.Attributes.Validators.ValidatorLength(Max = 250)]
                    public string Remark { get; set; }

                    /// <summary>
                    /// Số lượng đo Pom
                    /// </summary>
                    [Field(Name = "Total Pom")]
                    public int TotalPOM { get; set; }

                    /// <summary>
                    /// Size tiêu chuẩn
                    /// </summary>
                    [Field(Name = "Standard Size")]
                    public int StandardSizeId { get; set; }

                    /// <summary>
                    /// StandardSizeName and StandardSizeCode both describe StandardSizeId and share
                    /// the label "Standard Size".
                    /// </summary>
                    [PropertyInfo(Name = "Standard Size")]
                    public string StandardSizeName { get; set; }


                    [PropertyInfo(Name = "Standard Size")]
                    public string StandardSizeCode { get; set; }

                    /// <summary>
                    /// Stored unit id whose TypeRef points at Configs.Unit; StandardUnitName
                    /// carries its text.
                    /// </summary>
                    [Field(Name = "Standard Unit", TypeRef = typeof(Configs.Unit))]
                    public int StandardUnitId { get; set; }

                    /// <summary>
                    /// Stored flag that DataSource.SentToBOM filters on: true adds e.SentToBOM = 1
                    /// and false adds e.SentToBOM = 0.
                    /// </summary>
                    [Field]
                    public bool SentToBOM { get; set; }

                    [PropertyInfo(Name = "Standard Unit")]
                    public string StandardUnitName { get; set; }
                    #region IModel<POM>

                    /// <summary>
                    /// IModel&lt;int&gt; key: reading or writing Key reads or writes
                    /// StyleTechnicalPomId. JsonIgnore keeps it out of the JSON, so the id is
                    /// serialised only once.
                    /// </summary>
                    [JsonIgnore]
                    public int Key { get { return StyleTechnicalPomId; } set { StyleTechnicalPomId = value; } }

                    #endregion

                    /// <summary>
                    /// Size tiêu chuẩn Min
                    /// </summary>
                    [Field(Name = "Size Min", TypeRef = typeof(Core.Business.Entities.ERP.Configs.Size))]
                    public int SizeIdMin { get; set; }

                    /// <summary>
                    /// Size code text for SizeIdMin, whose TypeRef points at Configs.Size;
                    /// SizeCodeMax pairs with SizeIdMax in the same way.
                    /// </summary>
                    [PropertyInfo(Name = "Size Min")]
                    public string SizeCodeMin { get; set; }

                    /// <summary>
                    /// Size tiêu chuẩn Max
                    /// </summary>
                    [Field(Name = "Size Max", TypeRef = typeof(Core.Business.Entities.ERP.Configs.Size))]
                    public int SizeIdMax { get; set; }

                    [PropertyInfo(Name = "Size Max")]
                    public string SizeCodeMax { get; set; }

                    /// <summary>
                    /// LastExportDate and TotalExport are stored columns that carry no label name.
                    /// </summary>
                    [Field]
                    public DateTime? LastExportDate { get; set; }

                    [Field]
                    public int TotalExport { get; set; }

                    /// <summary>
                    /// SizeTypeId has no Field attribute. DataSource fills it by joining the parent
                    /// style and reading that style's SizeTypeId.
                    /// </summary>
                    [PropertyInfo(Name = "Size Type")]
                    public int SizeTypeId { get; set; }

                    [PropertyInfo(Name = "Size Type")]
                    public string SizeTypeName { get; set; }

                    /// <summary>
                    /// The color, season, sample type and product type pairs below are labelled id
                    /// and text values without Field attributes.
                    /// </summary>
                    [PropertyInfo(Name = "Color")]
                    public int ColorId { get; set; }

                    [PropertyInfo(Name = "Color")]
                    public string ColorName { get; set; }

                    [PropertyInfo(Name = "Season")]
                    public int SeasonId { get; set; }

                    [PropertyInfo(Name = "Season")]
                    public string SeasonCode { get; set; }

                    [PropertyInfo(Name = "Sample Type")]
                    public int ProcessTypeId { get; set; }

                    [PropertyInfo(Name = "Sample Type")]
                    public string ProcessTypeName { get; set; }

                    [PropertyInfo(Name = "Product Type")]
                    public int StyleCategoryId { get; set; }

                    [PropertyInfo(Name = "Product Type")]
                    public string StyleCategoryName { get; set; }

                    #region IModelForeign<PO>

                    /// <summary>
                    /// Foreign key for IModelForeign: KeyForeign reads and writes StyleId, which
                    /// makes the style the parent of this row.
                    /// </summary>
                    [JsonIgnore]
                    public int KeyForeign { get { return StyleId; } set { StyleId = value; } }

                    #endregion
                    #region IModel<POM>

                    /// <summary>
                    /// Stt and Editted carry no attributes and are not excluded from JSON.
                    /// </summary>
                    public int Stt { get; set; }
                    public bool Editted { get; set; }

                    #endregion

                    /// <summary>
                    /// Tham chiếu
                    /// </summary>
                    [FieldDenyUpdate]
                    public int OriginalId { get; set; }

                    /// <summary>
                    /// WorkType is labelled but carries no Field attribute.
                    /// </summary>
                    [PropertyInfo(Name = "Work Type")]
                    public WorkTypes WorkType { get; set; }

                    /// <summary>
                    /// Text for WorkType, taken from the Name of the FieldInfoAttribute on the enum
                    /// value through a shared EnumHelper.
                    /// </summary>
                    [PropertyInfo(Name = "Work Type")]
                    public string WorkTypeName { get => Core.Utility.Singleton<EnumHelper<WorkTypes, FieldInfoAttribute>>.Inst.GetAttribute(WorkType).Name; }

                    /// <summary>
                    /// Name returns RequestCode; it is read-only and ignored by JSON.
                    /// </summary>
                    [JsonIgnore]
                    public string Name => RequestCode;

                    /// <summary>
                    /// Deactived and OriginalId use FieldDenyUpdate instead of Field.
                    /// </summary>
                    [FieldDenyUpdate]
                    public bool Deactived { get; set; }

                    /// <summary>
                    /// Loads the POMs of one style: key is a StyleId handed to DataSource.
                    /// SentToBOM stays null there, so rows come back whatever their SentToBOM
                    /// value.
                    /// </summary>
                    public List<POM> GetDetails(int key)
                    {
                        return new DataSource { StyleId = key }.PrepairAndGet();
                    }

                    /// <summary>
                    /// Query for POM rows. StyleId is applied as an equality condition through its
                    /// Where.Equal attribute, while SentToBOM has no such attribute and is handled
                    /// by hand in OnBuilding.
                    /// </summary>
                    public class DataSource : DataSourceAuto<POM>
                    {
                        /// <summary>
                        /// Mã hàng
                        /// </summary>
                        [Where.Equal]
                        public int StyleId { get; set; }

                        /// <summary>
                        /// Three-way filter: null leaves SentToBOM out of the query, true keeps
                        /// only flagged rows, and false keeps only unflagged ones.
                        /// </summary>
                        public bool? SentToBOM { get; set; }

                        protected override void OnBuilding()
                        {
                            // Joins the parent style to read its SizeTypeId into each row; this
                            // runs on every query, before the optional SentToBOM condition.
                            Join<PurchaseOrder.Style>().Get(f => f.SizeTypeId);

                            // Comparing with == true, and with == false below, lets null fall
                            // through both branches, so no condition is added.
                            if (SentToBOM == true)
                            {
                                // Raw SQL on alias e, the POM table, appended to Sql.Wheres next
                                // to entries such as the StyleId equality.
                                Sql.Wheres.Add("e.SentToBOM = 1");
                            }

                            if (SentToBOM == false)
                            {
                                Sql.Wheres.Add("e.SentToBOM = 0");
                            }
                        }
                    }

                    /// <summary>
                    /// Maps the same table with only the id, SentMerDate, State, StyleId and
                    /// RejectDate, and without NeedValidateDelete. Its DataSource adds no joins.
                    /// </summary>
                    [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Technicals.POMs]", Name = "POM")]
                    public class ForProcess : Entity<ForProcess>
                    {
                        [FieldIdentity]
                        public int StyleTechnicalPomId { get; set; }

                        [Field]
                        public DateTime? SentMerDate { get; set; }

                        [Field]
                        public Style.Status State { get; set; }
                        [Field]
                        public int StyleId { get; set; }
                        [Field]
                        public DateTime? RejectDate { get; set; }

                        /// <summary>
                        /// Loads ForProcess rows by StyleId equality only, with no SentToBOM
                        /// filter.
                        /// </summary>
                        public class DataSource : DataSourceAuto<ForProcess>
                        {
                            [Where.Equal]
                            public int StyleId { get; set; }
                        }
                    }
                }
            }
        }
    }
}
