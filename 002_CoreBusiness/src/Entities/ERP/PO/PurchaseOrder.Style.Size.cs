/*
 * Describes purchase-order style data: a read-only reference view of a style with its lookups and
 * finished lab dip, per-size quantity rows, and technical and CMP request records.
 * ForReference.Query builds its SQL in OnBuilding, where the fabric join aliased "fb" must be
 * added before the fabric-type join and the raw lab-dip INNER JOIN, since both use that alias.
 * Size rows are loaded through DataSource filters and sorted by the configured size order.
 * ForStyle reuses the same row but keys the parent link on StyleId instead of PurchaseOrderId.
 * Technical and CMP pair stored fields with display names read from enum attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Enums;
using Core.Business.Services;
using Core.DataBase;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using static Core.Business.Entities.ERP.Configs.Fabric;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder : BasePurchaseOrder<PurchaseOrder>, IModel<int>,  ICompanyValidate, IEntityForLogShowName, IVersion
    {
        public partial class Style : BaseStyle<Style>,IStyleId, IPurchaseOrderId
        {
            /// <summary>
            /// Sử dụng khi cần hiển thị thông tin Order trên phần nhập liệu của ứng dụng khác 
            /// </summary>
            public partial class ForReference : MainDb.Entity<ForReference>
            #region ====> Table
                , IStyleId, IPurchaseOrderId
            #endregion
            {
                public partial class Query : DataSourceAuto<ForReference>.ForCompany
                {
                    /// <summary>
                    /// Each JoinLeft call adds a left join, and its Get or Gets call copies the
                    /// listed columns into the ForReference properties named by the second lambda,
                    /// so a style with no drop, partner, season or other match still stays in the
                    /// result.
                    /// </summary>
                    protected override void OnBuilding()
                    {
                        JoinLeft<Drop>().Get(f => f.Code, e => e.DropCode, false);
                        JoinLeft<Partner>().Get(f => f.Name, e => e.PartnerName);
                        JoinLeft<Season>().Get(f => f.Code, e => e.SeasonCode);
                        JoinLeft<Color>().Get(f => f.NameCode, e => e.ColorNameCode);
                        JoinLeft<SizeType>().Get(f => f.NameCode, e => e.SizeTypeNameCode, false);
                        JoinLeft<StyleCategory>().Get(f => f.Name, e => e.StyleCategoryName, false);
                        JoinLeft<PurchaseOrder>("po").Get(f => f.Code, e => e.POCode);
                        // The fabric join is matched on StyleId and gets the alias "fb", which the
                        // next two joins refer to. A style with several fabrics therefore gives
                        // one reference row per fabric, each carrying that fabric's Pantone,
                        // swatch and lab-dip approval dates, FabricTypeId and StyleFabricId.
                        var fb = JoinLeft<Fabric>("fb", e => e.StyleId).KeyE(e => e.StyleId)
                            .Get(e => e.Pantone, f => f.Pantone).Gets(e => e.SwatchApprovedDate, e => e.LabDipApprovedDate, e => e.FabricTypeId, e => e.StyleFabricId);
                        // The fabric type is joined from the "fb" alias through its FabricTypeId,
                        // so this line must come after the fabric join above.
                        JoinLeft<FabricType, Fabric>("ft", fb => fb.FabricTypeId).KeyE(ft => ft.FabricTypeId).Get(ft => ft.Name, e => e.FabricTypeName);

                        // Unlike the left joins, this INNER JOIN keeps a row only when its style
                        // fabric has a lab-dip row with Row = 1 whose State equals the byte value
                        // of Status.Finished. Styles whose fabrics have no such finished first lab
                        // dip are dropped from the result entirely.
                        Sql.Join($@"INNER JOIN ({BuildViewLabdip()}) fl ON fl.StyleFabricId = fb.StyleFabricId AND fl.Row = 1 and fl.State = {(byte)Style.Status.Finished} ");
                        // These raw select columns come from the lab-dip subquery alias "fl".
                        // State is renamed PurStatus so it does not collide with other state
                        // columns in the select.
                        Sql.ExtendFieldSelects.Add("fl.PantoneOfSupplier, fl.StyleFabricLabDipId, fl.State PurStatus");

                        // Shadeband is joined through the ShadebandId column taken from the
                        // lab-dip side, after the "fl" subquery has been joined.
                        JoinLeft<Shadeband, LabDip>(fl => fl.ShadebandId).Get(f => f.Name, e => e.ShadeBandName, false);
                    }

                    /// <summary>
                    /// Fills the ViewLabdip template with CompanyId and a comma-joined list of
                    /// CustomerState bytes, then narrows it with optional filters. Each appended
                    /// clause starts with AND, so the formatted template must end where further
                    /// conditions can follow. For example, PurchaseOrderId = 15 and StyleId = 0
                    /// appends only " AND PurchaseOrderId = 15".
                    /// </summary>
                    private string BuildViewLabdip()
                    {
                        // The list holds a single value, so JoinString gives just the byte of
                        // CustomerState.None with no comma.
                        var sql = new System.Text.StringBuilder(ViewLabdip.Frmat(CompanyId, new List<Style.CustomerState>() { Style.CustomerState.None }.JoinString(s => (byte)s, ",")));

                        // An id of zero or below adds no filter, so a query with neither id set
                        // reads lab dips for the whole company.
                        if (PurchaseOrderId > 0)
                        {
                            sql.Append($" AND PurchaseOrderId = {PurchaseOrderId}");
                        }
                        if (StyleId > 0)
                        {
                            sql.Append($" AND StyleId = {StyleId}");
                        }
                        return sql.ToString();
                    }
                }
            }
            /// <summary>
            /// One row per size of a style in an order, holding that size's quantity and extra
            /// amounts.
            /// </summary>
            [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Sizes]", Name = "Size of Style")]
            public class Size : Size<Size>
                , IModelForeign<int, Size>, IModel<int>
            {
                [FieldIdentity]
                public int StyleSizeId { get; set; }

                [JsonIgnore]
                public int Key { get => StyleSizeId; set => StyleSizeId = value; }

                /// <summary>
                /// KeyForeign points at PurchaseOrderId so that size details are linked to an
                /// order. It is virtual so that ForStyle can link them by StyleId instead.
                /// </summary>
                [JsonIgnore]
                public virtual int KeyForeign { get => PurchaseOrderId; set => PurchaseOrderId = value; }

                /// <summary>
                /// SizeCode, OrderIndexSize and SizeName carry no Field attribute. They are filled
                /// by the Join on DataSource from the Code, Stt and Name columns of
                /// [ERP.Configs.Sizes].
                /// </summary>
                public string SizeCode { get; set; }
                public int OrderIndexSize { get; set; }
                public string SizeName { get; set; }

                /// <summary>
                /// Extra and ExtraPercent are both nullable, so an unset extra is kept apart from a
                /// zero one.
                /// </summary>
                [Field(Name = "Extra")]
                public decimal? Extra { get; set; }
                [Field(Name = "% Extra")]
                public decimal? ExtraPercent { get; set; }
                [Field]
                public FieldEdit FieldEdit { get; set; }

                /// <summary>
                /// Adds Extra and Quantity, counting a null as 0, then passes the sum through
                /// ZeroToNull. For example, Extra 5 and Quantity 100 give 105, and Extra null with
                /// Quantity 120 gives 120.
                /// </summary>
                public decimal? Total => (Extra.GetValueOrDefault() + Quantity.GetValueOrDefault()).ZeroToNull();

                /// <summary>
                /// Uses none of the instance's own values. It queries sizes where PurchaseOrderId
                /// equals key, then sorts them by the configured size order brought in by the join.
                /// OrderBy is stable, so sizes with the same order index keep the order the query
                /// returned them in.
                /// </summary>
                public List<Size> GetDetails(int key)
                {
                    var sizes = new DataSource { PurchaseOrderId = key }.PrepairAndGet();
                    return sizes.OrderBy(s => s.OrderIndexSize).ToList();
                }

                /// <summary>
                /// Left-joins the size configuration on SizeId and aliases Name, Code and Stt onto
                /// SizeName, SizeCode and OrderIndexSize. Because the join is a left join, a size
                /// row is still returned when its SizeId has no match in the configuration.
                /// </summary>
                [Join(JoinType = JoinType.Left, Table = "[ERP.Configs.Sizes]", KeyJoin = "SizeId", FieldSelect = "Name SizeName, Code SizeCode, Stt OrderIndexSize")]
                public class DataSource : DataSourceAuto<Size>
                {
                    #region ====> Properties
                    /// <summary>
                    /// Properties tagged Where.Equal become equality filters on the column of the
                    /// same name.
                    /// </summary>
                    [Where.Equal]
                    public int PurchaseOrderId { get; set; }
                    [Where.Equal]
                    public int StyleId { get; set; }
                    #endregion
                }
                /// <summary>
                /// The same size row, but linked to its style rather than its order, so one style's
                /// sizes can be read across orders.
                /// </summary>
                public class ForStyle : Size, IModelForeign<int, ForStyle>
                {
                    [JsonIgnore]
                    public override int KeyForeign { get => StyleId; set => StyleId = value; }

                    public List<ForStyle> GetDetails(int key)
                    {
                        // DataSource here means ForStyle's own nested DataSource, because C# picks
                        // the innermost nested class first. That class filters by StyleId and
                        // returns ForStyle rows.
                        var sizes = new DataSource { StyleId = key }.PrepairAndGet();
                        return sizes.OrderBy(s => s.OrderIndexSize).ToList();
                    }

                    [Join(JoinType = JoinType.Left, Table = "[ERP.Configs.Sizes]", KeyJoin = "SizeId", FieldSelect = "Name SizeName, Code SizeCode, Stt OrderIndexSize")]
                    public class DataSource : DataSourceAuto<ForStyle>
                    {
                        [Where.Equal]
                        public int StyleId { get; set; }

                        /// <summary>
                        /// StyleIds filters the StyleId column by a list, so the sizes of several
                        /// styles can be loaded in one query.
                        /// </summary>
                        [Where.In(Field = "StyleId")]
                        public List<int> StyleIds { get; set; }
                    }
                }
            }

            /// <summary>
            /// Holds the columns that both Size and ForStyle store. TSize must derive from
            /// ModelBase and have a parameterless constructor.
            /// </summary>
            public abstract class Size<TSize> : MainDb.Entity<TSize>, IEntityForLogShowNameByRef, IEmpty
            where TSize : ModelBase, new()
            {
                #region ====> Table
                [Field]
                public int PurchaseOrderId { get; set; }
                [Field]
                public int StyleId { get; set; }

                [Field(Name = "Size", TypeRef = typeof(Style.Size))]
                public int SizeId { get; set; }

                [Field(Name = "Quantity")]
                public decimal? Quantity { get; set; }
                /// <summary>
                /// For log display, NameKey and TypeNameKey identify the row by its SizeId,
                /// resolved against Style.Size.
                /// </summary>
                [JsonIgnore]
                public int NameKey => SizeId;
                [JsonIgnore]
                public Type TypeNameKey => typeof(Style.Size);
                /// <summary>
                /// A row counts as empty when no size is chosen or its Quantity is null or zero.
                /// For example, SizeId 3 with Quantity 0 is empty. Extra is not checked, so a row
                /// with only Extra set is still empty.
                /// </summary>
                [JsonIgnore]
                public virtual bool IsEmpty { get => SizeId == 0 || Quantity.NullOrZero(); }
                #endregion
                [JsonIgnore]
                public int Stt { get; set; }

                public bool Editted { get; set; }
                [Field]
                public int StyleRandomId { get; set; }

            }

            /// <summary>
            /// Yêu cầu kỹ thuật
            /// </summary>
            [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Technicals]", Name = "Technical Request")]
            public partial class Technical : MainDb.EntityAuthor<Technical>,
                IModel<int>, IEntityForLogShowName, IVersion, IOriginalId, IStyleId, IPurchaseOrderId
            {
                /// <summary>
                /// StyleTechnicalId is the identity column; Key and the DataValueField0 tag both
                /// point at it.
                /// </summary>
                [FieldIdentity]
                [DataValueField0]
                public int StyleTechnicalId { get; set; }

                [FieldSearch(Name = "Request#")]
                public string RequestCode { get; set; }

                [Field(Name = "Style# (Internal)", TypeRef = typeof(Style))]
                public int StyleId { get; set; }

                [PropertyInfo(Name = "SKU# (External)")]
                public string SkuNo { get; set; }
                [PropertyInfo(Name = "Style Name (External)")]
                public string StyleName { get; set; }

                [PropertyInfo(Name = "Style# (Internal)")]
                public string StyleNoInternal { get; set; }

                [Field(Name = "Order# (Internal)")]
                public int PurchaseOrderId { get; set; }

                [PropertyInfo(Name = "Order# (Internal)")]
                public string PurchaseOrderCode { get; set; }
                [PropertyInfo(Name = "TechpackFile")]
                public bool HasTechpackFile { get; set; }
                [PropertyInfo(Name = "Customer")]
                public string POPartnerName { get; set; }

                [PropertyInfo(Name = "Drop")]
                public string DropCode { get; set; }

                [PropertyInfo(Name = "Season")]
                public int SeasonId { get; set; }

                [Field(Name = "Sent Date"), JsonConverter(typeof(Utility.Json.DateTimeNullConverter))]
                public DateTime? SentTechnicalDate { get; set; }
                [Field(Name = "Requested By", TypeRef = typeof(User))]
                public int? SentToTechnicalByUserId { get; set; }
                [Field(Name = "Sent Mer Date"), JsonConverter(typeof(Utility.Json.DateTimeNullConverter))]
                public DateTime? SentMerDate { get; set; }
                [Field(Name = "Sent Mer By", TypeRef = typeof(User))]
                public int? SentToMerByUserId { get; set; }
                [PropertyInfo(Name = "Sent By")]
                public string SentToTechnicalByUserName { get; set; }
                [FieldDenyUpdate(Name = "Received Date"), JsonConverter(typeof(Utility.Json.DateTimeNullConverter))]
                public DateTime? ReceiveDateOfTechnical { get; set; }
                [Field(Name = "Expect Receive"), JsonConverter(typeof(Utility.Json.DateTimeNullConverter))]
                public DateTime? ExpectReceiveDate { get; set; }

                [Field]
                public string Remark { get; set; }
                /// <summary>
                /// ValidatorLength limits the rejection reason to 500 characters.
                /// </summary>
                [Field(Name = "Reason Reject")]
                [ValidatorLength(Max = 500)]
                public string ReasonOfReject { get; set; }

                [Field]
                public bool SentAgain { get; set; }
                [Field(Name = "Received By", TypeRef = typeof(User))]
                public int ReceiveOfTechnicalUserId { get; set; }
                [PropertyInfo(Name = "Received By")]
                public string ReceiveOfTechnicalUserName { get; set; }
                [Field()]
                public int Version { get; set; }
                [Field(TypeRef = typeof(Style.Fabric))]
                public int StyleFabricId { get; set; }

                [PropertyInfo(Name = "Color")]
                public int ColorId { get; set; }

                [PropertyInfo(Name = "Sample Type")]
                public int ProcessTypeId { get; set; }

                [PropertyInfo(Name = "Sample Type")]
                public string ProcessTypeName { get; set; }

                [PropertyInfo(Name = "Product Type")]
                public int StyleCategoryId { get; set; }

                [PropertyInfo(Name = "Swatch Status")]
                public Style.Status PurStatus { get; set; }
                /// <summary>
                /// Looks up the StatusForSwatchAttribute on PurStatus through a shared EnumHelper.
                /// The ?. gives null when that value has no such attribute. StateName below reads
                /// StatusAttribute instead, so the same Status value can show different names in
                /// the two columns.
                /// </summary>
                [PropertyInfo(Name = "Swatch Status")]
                public string PurStatusName { get => Singleton<EnumHelper<Style.Status, Style.StatusForSwatchAttribute>>.Inst.GetAttribute(PurStatus)?.Name; }

                public int StyleTechnicalPomId { get; set; }
                [Style.Technical.FieldStatus]
                public Style.Status State { get; set; }

                [Attributes.PropertyInfo(Name = "Status")]
                public string StateName => Singleton<EnumHelper<Style.Status, Style.StatusAttribute>>.Inst.GetAttribute(State)?.Name;


                [Field()]
                public int CompanyId { get; set; }

                [PropertyInfo(Name = "Work Type")]
                public WorkTypes WorkType { get; set; }
                /// <summary>
                /// WorkTypeName reads the display name from the FieldInfoAttribute on the WorkType
                /// value.
                /// </summary>
                [PropertyInfo(Name = "Work Type")]
                public string WorkTypeName => Singleton<EnumHelper<WorkTypes, FieldInfoAttribute>>.Inst.GetAttribute(WorkType).Name;

                [PropertyInfo(Name = "Supplier")]
                public string PartnerCode { get; set; }
                [PropertyInfo(Name = "Fabric Code")]
                public string FabricCode { get; set; }
                [PropertyInfo(Name = "Fabric Name")]
                public string FabricNameOfSupplier { get; set; }
                /// <summary>
                /// Joins the fabric code and the supplier code with a hyphen, but only when both
                /// are set. For example, "F100" and "SUP" give "F100-SUP", while a missing code on
                /// either side gives an empty string.
                /// </summary>
                [PropertyInfo(Name = "Fabric Code")]
                public string FabricCodeBySupplier => FabricCode.IsNotNull() && PartnerCode.IsNotNull() ? string.Concat(FabricCode, "-", PartnerCode) : string.Empty;

                [PropertyInfo(Name = "Fabric Type")]
                public string FabricTypeName { get; set; }
                [PropertyInfo(Name = "Rating")]
                public decimal? RatingValue { get; set; }
                [PropertyInfo(Name = "Efficiency %")]
                public decimal? Efficiency { get; set; }
                [PropertyInfo(Name = "Remark of Mer")]
                public string RemarkOfMer { get; set; }

                [Style.Technical.FieldStyleTechnicalRandom]
                public int StyleTechnicalRandomId { get; set; }

                [FieldDenyUpdate()]
                public int OriginalId { get; set; }
                [FieldDenyUpdate()]
                public bool Deactived { get; set; }
                /// <summary>
                /// Key exposes the identity column, and Name returns the request code, which the
                /// entity's log display uses as its name.
                /// </summary>
                [JsonIgnore]
                public int Key { get => StyleTechnicalId; set => StyleTechnicalId = value; }

                [JsonIgnore]
                public string Name => RequestCode;

                [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Technicals.CMP]", Name = "CMP", NeedValidateDelete = true)]
                [TableExcludeValidateDelete(TableName = "[ERP.PurchaseOrders.Styles.Technicals.CMP.Details]")]
                public partial class CMP : BaseCMP<CMP>,IModel<int>,
                        IStyleId, IPurchaseOrderId, IOriginalId, IAuthor, IEntityForLogShowName
                        #region ====> Table
                {
                    /// <summary>
                    /// StyleTechnicalCmpId is the identity column of a CMP request. The request
                    /// carries its own style, order, status and sender fields, separate from those
                    /// of Technical.
                    /// </summary>
                    [FieldIdentity]
                    public int StyleTechnicalCmpId { get; set; }

                    [FieldSearch(Name = "Request#")]
                    public string RequestCode { get; set; }

                    [Field(Name = "Style", TypeRef = typeof(Style))]
                    public int StyleId { get; set; }

                    [PropertyInfo(Name = "Style# (Internal)")]
                    public string StyleNoInternal { get; set; }
                    [PropertyInfo(Name = "SKU# (External)")]
                    public string SkuNo { get; set; }
                    [PropertyInfo(Name = "Style Name (External)")]
                    public string StyleName { get; set; }

                    [Field(Name = "Order", TypeRef = typeof(PurchaseOrder))]
                    public int PurchaseOrderId { get; set; }
                    [PropertyInfo(Name = "Order# (Internal)")]
                    public string PurchaseOrderCode { get; set; }
                    [PropertyInfo(Name = "Techpack File")]
                    public bool HasTechpackFile { get; set; }
                    [PropertyInfo(Name = "Customer")]
                    public string POPartnerName { get; set; }

                    [Field(Name = "Sent Technical Date"), JsonConverter(typeof(Utility.Json.DateTimeNullConverter))]
                    public DateTime? SentTechnicalDate { get; set; }

                    [Field(Name = "Expect Receive Date"), JsonConverter(typeof(Utility.Json.DateTimeNullConverter))]
                    public DateTime? ExpectReceiveDate { get; set; }

                    [Field(Name = "Sent By", TypeRef = typeof(User))]
                    public int SentToTechnicalByUserId { get; set; }
                    [PropertyInfo(Name = "Sent Technical By")]
                    public string SentToTechnicalByUserName { get; set; }

                    [Field()]
                    public int CompanyId { get; set; }
                    [Field(Name = "Status")]
                    public Style.Status State { get; set; }

                    /// <summary>
                    /// StateName looks up the StatusAttribute name of State, and gives null when
                    /// that value has no attribute.
                    /// </summary>
                    [Attributes.PropertyInfo(Name = "Status")]
                    public string StateName => Singleton<EnumHelper<Style.Status, Style.StatusAttribute>>.Inst.GetAttribute(State)?.Name;
                    [Field(Name = "Sent Mer Date"), JsonConverter(typeof(Utility.Json.DateTimeNullConverter))]
                    public DateTime? SentMerDate { get; set; }

                    [Field(Name = "Sent Mer By", TypeRef = typeof(User))]
                    public int SentToMerByUserId { get; set; }

                    [Field()]
                    public bool SentAgain { get; set; }

                    [Field()]
                    public int Version { get; set; }

                    [Field(Name = "Received Date"), JsonConverter(typeof(Utility.Json.DateTimeNullConverter))]
                    public DateTime? TechnicalReceivedDate { get; set; }

                    [Field(Name = "Received By", TypeRef = typeof(User))]
                    public int TechnicalReceivedByUserId { get; set; }
                    [PropertyInfo(Name = "Received By")]
                    public string TechnicalReceivedByUserName { get; set; }

                    /// <summary>
                    /// This remark is shown as the Mer Remark and is limited to 500 characters.
                    /// </summary>
                    [Field(Name = "Mer Remark")]
                    [ValidatorLength(Max = 500)]
                    public string Remark { get; set; }
                    #endregion
                }
            }
        }
    }
}
