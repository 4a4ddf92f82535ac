/*
 * Defines the data model for fabric master data and supplier pricing. It covers the Fabric record
 * with its lookup ids, the lookup tables themselves, supplier offers (FabricSupplier) with their
 * MOQ price tiers (Detail), price requests with their tiers and per-state totals, and links
 * between offers. Attributes map classes and properties to tables and columns. Reading goes
 * through nested DataSourceAuto subclasses: Where attributes become filters, and OnBuilding
 * overrides add joins and hand-written WHERE text. FabricSupplierExcel.DataSourceNew flattens
 * fabric, supplier, lookup and tier columns into one row per tier for spreadsheet export, with
 * column placement set by the EPPlus attributes. Two generic bases carry the shared columns,
 * FabricSupplierBase for offers and requests and FabricSupplierDetailBase for tiers.
 */
using System;
using Core.Business.Services;
using Core.DataBase.ADOProvider.Attributes;
using Core.DataBase.ADOProvider;
using Newtonsoft.Json;
using Core.Attributes;
using Core.Business.Entities.CRM;
using Core.Attributes.Validators;
using Core.Business.Enums.ERP;
using Core.Utility;
using Core.DataBase;
//using Core.Business.Entities.PO.Supplier;
using Core.Web.WebBase.HtmlBuilders;
using Core.Extensions;
using Core.Business.Entities.Acc;
using System.Collections.Generic;
using Core.Business.Entities.ST.Configs;
using OfficeOpenXml.Attributes;
using Core.Business.Entities.ERP.PO;
//using Core.Business.Entities.AsyncTableData;
using Core.Utility.Json;
//using Core.Business.Entities.MD;
using static Core.Business.Entities.ERP.PO.PurchaseOrder.Style.Fabric;
using static Core.Business.MainDb;

namespace Core.Business.Entities.ERP.Configs
{
    /// <summary>
    /// Fabric is the master row that carries a CompanyId. Each int lookup id below names its lookup
    /// table through TypeRef, and the string beside it holds that lookup's display name. The nested
    /// classes after the main fields cover the lookups, offers, tiers and requests of the same
    /// table family, and other code reaches them as Fabric.X.
    /// </summary>
    [TableInfo(TableName = "[ERP.Configs.Fabrics]", Name = "Fabric", NeedValidateDelete = true)]
    public class Fabric : EntityAuthor<Fabric>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
    {
        #region MainFields

        /// <summary>
        /// FabricId is the identity column. The Key property further down reads and writes this
        /// same property, so setting either one changes both.
        /// </summary>
        [FieldIdentity, DataValueField0]
        public int FabricId { get; set; }

        [FieldSearch(Name = "Fabric Code"), DataTextField("Fabric Code")]
        public string Code { get; set; }

        [Field(Name = "Fabric Name")]
        public string Name { get; set; }

        [Field(Name = "Remark")]
        public string Remark { get; set; }

        /// <summary>
        /// Every lookup id on this class except HandFeelId carries ValidatorDenyValue0 next to its
        /// TypeRef. HandFeelId carries only the TypeRef.
        /// </summary>
        [Field(Name = "Kind Of Fabric", TypeRef = typeof(KindOfFabric))]
        [ValidatorDenyValue0]
        public int KindOfFabricId { get; set; }
        /// <summary>
        /// The display-name strings are tagged PropertyInfo rather than Field. In the shown queries
        /// such names are filled through joins; DataSourceNew, for example, copies
        /// KindOfFabric.Name into KindOfFabricName.
        /// </summary>
        [PropertyInfo(Name = "Kind Of Fabric")]
        public string KindOfFabricName { get; set; }

        [Field(Name = "Weave Structure", TypeRef = typeof(FabricStructure))]
        [ValidatorDenyValue0]
        public int FabricStructureId { get; set; }
        [PropertyInfo(Name = "Weave Structure")]
        public string StructureName { get; set; }

        [Field(Name = "Yarn Composition", TypeRef = typeof(FabricComposition))]
        [ValidatorDenyValue0]
        public int FabricCompositionId { get; set; }
        [PropertyInfo(Name = "Yarn Composition")]
        public string FabricCompositionName { get; set; }

        [Field(Name = "Yarn", TypeRef = typeof(FabricYarn))]
        [ValidatorDenyValue0]
        public int FabricYarnId { get; set; }
        [PropertyInfo(Name = "Yarn")]
        public string FabricYarnName { get; set; }

        /// <summary>
        /// Weight is a non-nullable int, so an unset value arrives as 0. It is tagged both
        /// ValidatorRequire and ValidatorDenyValue0.
        /// </summary>
        [Field(Name = "Weight (gsm)")]
        [ValidatorRequire]
        [ValidatorDenyValue0]
        public int Weight { get; set; }

        [Field(Name = "Unit", TypeRef = typeof(Unit))]
        [ValidatorDenyValue0]
        public int UnitId { get; set; }
        [PropertyInfo(Name = "Unit")]
        public string UnitName { get; set; }

        [Field(Name = "Weave Parameter", TypeRef = typeof(WeaveParameter))]
        [ValidatorDenyValue0]
        public int WeaveParameterId { get; set; }
        [PropertyInfo(Name = "Weave Parameter")]
        public string WeaveParameterName { get; set; }

        [Field(Name = "Color Type", TypeRef = typeof(FabricColor))]
        [ValidatorDenyValue0]
        public int FabricColorId { get; set; }
        [PropertyInfo(Name = "Color Type")]
        public string ColorName { get; set; }

        [Field(Name = "Hand Feel", TypeRef = typeof(FabricHandFeel))]
        public int HandFeelId { get; set; }
        [PropertyInfo(Name = "Hand Feel")]
        public string HandFeelName { get; set; }

        [Field(Name = "Activated")]
        public bool IsActivate { get; set; }
        [Field]
        public int CompanyId { get; set; }

        /// <summary>
        /// Key exists to satisfy IModel&lt;int&gt; and mirrors FabricId. JsonIgnore keeps
        /// Newtonsoft.Json from writing it, so serialized output carries the id once, under
        /// FabricId. Every nested class below repeats this Key pattern for its own identity column.
        /// </summary>
        [JsonIgnore]
        public int Key
        {
            get => FabricId;
            set => FabricId = value;
        }

        [Field]
        public int Version { get; set; }
        #endregion
        #region MainClasses
        /// <summary>
        /// Colour lookup referenced by Fabric.FabricColorId. Code is required and, like Name,
        /// capped at 50 characters by its validators. Code, not Name, is the DataTextField here.
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.Fabrics.Colors]", Name = "Fabric Color", NeedValidateDelete = true)]
        public class FabricColor : EntityAuthor<FabricColor>, IModel<int>, ICompanyValidate,IEntityForLogShowName
        {
            [FieldIdentity, DataValueField0]
            public int FabricColorId { get; set; }
            [FieldSearch(Name = "Code"), ValidatorRequire, ValidatorLength(Max = 50), DataTextField("Color")]
            public string Code { get; set; }
            [FieldSearch(Name = "Name"), ValidatorLength(Max = 50)]
            public string Name { get; set; }
            [Field(Name = "Mã RGB")]
            public string ColorRGB { get; set; }
            [FieldSearch(Name = "Color")]
            public string NameCode { get; set; }
            [Field]
            public int CompanyId { get; set; }

            [Field]
            public int Version { get; set; }

            [JsonIgnore]
            public int Key
            {
                get => FabricColorId;
                set => FabricColorId = value;
            }
        }

        /// <summary>
        /// Yarn-composition lookup referenced by Fabric.FabricCompositionId. Unlike FabricColor,
        /// Name is the required field and the DataTextField, while Code is optional.
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.Fabrics.YarnCompositions]", Name = "Yarn Composition", NeedValidateDelete = true)]
        public class FabricComposition : EntityAuthor<FabricComposition>, IModel<int>, ICompanyValidate,IEntityForLogShowName
        {
            [FieldIdentity, DataValueField0]
            public int FabricCompositionId { get; set; }
            [FieldSearch(Name = "Code")]
            public string Code { get; set; }
            [FieldSearch(Name = "Name"), ValidatorRequire, DataTextField("Yarn Composition")]
            public string Name { get; set; }
            [Field(Name = "Activated")]
            public bool IsActivate { get; set; }
            [Field]
            public int CompanyId { get; set; }

            [JsonIgnore]
            public int Key
            {
                get => FabricCompositionId;
                set => FabricCompositionId = value;
            }
        }

        /// <summary>
        /// Reads fabrics together with rows of the relations table. The class-level Join attribute
        /// inner-joins that table on FabricId under alias fe, and the clause OnBuilding adds for
        /// FabricSupplierId depends on that alias.
        /// </summary>
        [Join(JoinType = JoinType.Inner, Table = "[ERP.Configs.Fabrics.Relations]", KeyJoin = "FabricId", Alias = "fe", FieldSelect = "FabricRelationId")]
        public class DataSourceForRelation : DataSourceAuto<Fabric>.ForCompany
        {
            /// <summary>
            /// Ids and FabricSupplierId carry no Where attributes. They take effect only through
            /// the hand-written clauses in OnBuilding.
            /// </summary>
            public List<int> Ids { get; set; }
            public int FabricSupplierId { get; set; }

            protected override void OnBuilding()
            {
                // A null or empty list adds no clause, so no FabricId filter is applied. With Ids
                // = [3, 7], the ids are joined with commas into "e.FabricId IN (3,7)". The values
                // are ints, so only digits and commas reach the SQL text.
                if (this.Ids != null && this.Ids.Count > 0)
                {
                    this.Sql.Wheres.Add($"e.FabricId IN ({this.Ids.JoinString<int,int>(id => id, ",")})");
                }

                // Zero or a negative id skips this clause. Otherwise, for example with 12, it adds
                // "fe.FabricSupplierId =12", which filters on the joined relations row rather than
                // on the fabric itself.
                if (this.FabricSupplierId > 0)
                {
                    this.Sql.Wheres.Add($"fe.FabricSupplierId ={this.FabricSupplierId}");
                }
            }
        }

        /// <summary>
        /// A request row carries the same offer columns as FabricSupplier through
        /// FabricSupplierBase, plus its own finance workflow fields: State, the sent, approved and
        /// rejected dates and users, remarks and the rejection reason. FabricSupplierId ties the
        /// request to an offer, and its tiers are FabricSupplierRequestDetail rows keyed by
        /// FabricSupplierRequestId.
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.Fabrics.Suppliers.Requests]", Name = "Fabric Supplier Request", NeedValidateDelete = true)]
        public class FabricSupplierRequest : FabricSupplierBase<FabricSupplierRequest>, IModel<int>, IVersion
        {
            [FieldIdentity]
            public int FabricSupplierRequestId { get; set; }
            [Field]
            public int FabricSupplierId { get; set; }

            [JsonIgnore]
            public int Key
            {
                get => FabricSupplierRequestId;
                set => FabricSupplierRequestId = value;
            }

            [Field(Name = "State")]
            public ErpCommonEnum.PriceRequestStatus State { get; set; }

            /// <summary>
            /// Looks up the PriceRequestInfoAttribute of State through a shared EnumHelper
            /// instance. The ?. yields null instead of an exception when no attribute is found for
            /// the value.
            /// </summary>
            [PropertyInfo(Name = "Status")]
            public string StateName => Singleton<EnumHelper<ErpCommonEnum.PriceRequestStatus, ErpCommonEnum.PriceRequestInfoAttribute>>.Inst.GetAttribute(this.State)?.Name;
            [Field(Name = "Sent Finance Date")]
            public DateTime? SentToFinanceDate { get; set; }
            [Field(Name = "Finance Approved Date")]
            public DateTime? FinanceApprovedDate { get; set; }
            [Field(Name = "Finance Approved By")]
            public int FinanceApprovedByUserId { get; set; }
            [Field(Name = "Finance Rejected Date")]
            public DateTime? FinanceRejectedDate { get; set; }
            [Field(Name = "Finance Rejected By")]
            public int FinanceRejectedByUserId { get; set; }
            [Field(Name = "Remark Of Finance"), ValidatorLength(Max = 400)]
            public string RemarkOfFinance { get; set; }

            /// <summary>
            /// Request number shown as Request#. It is required, searchable and capped at 50
            /// characters.
            /// </summary>
            [FieldSearch(Name = "Request#"), ValidatorRequire, ValidatorLength(Max = 50)]
            public string FabricSupplierRequestCode { get; set; }
            [Field(Name = "Finance Rejected Reason"), ValidatorLength(Max = 300)]
            public string FinanceRejectedReason { get; set; }
            [PropertyInfo(Name = "Finance Approved By")]
            public string FinanceApprovedByUserName { get; set; }
            [PropertyInfo(Name = "Finance Rejected By")]
            public string FinanceRejectedByUserName { get; set; }

            [Field]
            public int Version { get; set; }

            [Field(Name = "Remark Of Pur")]
            public string RemarkOfPur { get; set; }

            [Field]
            public string ColumnsChange { get; set; }

            /// <summary>
            /// Maps a per-company table of request totals by State. StateName and BgColor derive
            /// the label and the hex background colour from the state's PriceRequestInfoAttribute.
            /// Query adds nothing beyond its company-scoped base.
            /// </summary>
            [TableInfo(TableName = "[ERP.Configs.Fabrics.Suppliers.Requests.Summaries]")]
            public class Summary : Entity<Summary>
            {
                [FieldIdentity]
                public int FabricSupplierRequestSummaryId { get; set; }
                [Field]
                public int CompanyId { get; set; }
                [Field]
                public ErpCommonEnum.PriceRequestStatus State { get; set; }
                [Field]
                public int Total { get; set; }
                public string StateName => Singleton<EnumHelper<ErpCommonEnum.PriceRequestStatus, ErpCommonEnum.PriceRequestInfoAttribute>>.Inst.GetAttribute(this.State).Name;
                public string BgColor => Singleton<EnumHelper<ErpCommonEnum.PriceRequestStatus, ErpCommonEnum.PriceRequestInfoAttribute>>.Inst.GetAttribute(this.State).BgColorHex;

                public class Query : DataSourceAuto<Summary>.ForCompany
                {
                }
            }
        }

        /// <summary>
        /// Maps just three columns of the suppliers table, so an offer's last approved request id
        /// and code can be read without loading the full offer. Its Query filters by a list of
        /// supplier ids through Where.In.
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.Fabrics.Suppliers]")]
        public class OnlyRequestId : Entity<OnlyRequestId>
        {
            [FieldIdentity]
            public int FabricSupplierId { get; set; }
            [Field]
            public int LastApprovedRequestId { get; set; }
            [Field]
            public string LastApprovedRequestCode { get; set; }

            public class Query : DataSourceAuto<OnlyRequestId>
            {
                [Where.In(Field = nameof(FabricSupplierId))]
                public List<int> FabricSupplierIds { get; set; }
            }
        }
        /// <summary>
        /// Fee-type lookup referenced by FabricSupplierBase.OtherFeeTypeId. DataSourceNew joins it
        /// under alias oft to fill OtherFeeTypeName.
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.Fabrics.OtherFeeTypes]", Name = "FeeType", NeedValidateDelete = true)]
        public class FabricOtherFeeType : EntityAuthor<FabricOtherFeeType>, IModel<int>, ICompanyValidate, IEntityForLogShowName
        {
            [FieldIdentity, DataValueField0]
            public int OtherFeeTypeId { get; set; }
            [FieldSearch(Name = "Name"), ValidatorRequire, DataTextField("Other Fee Type")]
            public string Name { get; set; }
            [FieldSearch(Name = "Code")]
            public string Code { get; set; }
            [Field(Name = "Actived")]
            public bool IsActivate { get; set; }
            [Field]
            public int CompanyId { get; set; }

            [JsonIgnore]
            public int Key
            {
                get => OtherFeeTypeId;
                set => OtherFeeTypeId = value;
            }
        }

        /// <summary>
        /// One row pairs two supplier offers. FabricSupplierIdRelation and FabricSupplierId each
        /// hold a FabricSupplierId, and FabricSupplierRelationId is the row's own key.
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.Fabrics.Relations]", Name = "Fabric Relations")]
        public class Relation : Entity<Relation>, IModel<int>
        {
            [FieldIdentity]
            public int FabricSupplierRelationId { get; set; }
            [Field]
            public int FabricSupplierIdRelation { get; set; }
            [Field]
            public int FabricSupplierId { get; set; }

            [JsonIgnore]
            public int Key
            {
                get => FabricSupplierRelationId;
                set => FabricSupplierRelationId = value;
            }

            public class DataSource : DataSourceAuto<Relation>
            {
                public List<int> FabricSupplierIds { get; set; }

                protected override void OnBuilding()
                {
                    // A null or empty list adds no clause, so the query is not filtered by
                    // supplier.
                    if (this.FabricSupplierIds != null && this.FabricSupplierIds.Count > 0)
                    {

                        // With FabricSupplierIds = [4, 9], ids is "4,9" and the clause becomes
                        // "(e.FabricSupplierIdRelation IN (4,9) OR e.FabricSupplierId IN (4,9))",
                        // so a link is found whichever side the offer sits on. The outer
                        // parentheses keep the OR grouped when other WHERE entries are combined
                        // with it by AND.
                        string ids = string.Join(",", this.FabricSupplierIds);
                        this.Sql.Wheres.Add($"(e.FabricSupplierIdRelation IN ({ids}) OR e.FabricSupplierId IN ({ids}))");
                    }
                }
            }
        }
        /// <summary>
        /// Weave-structure lookup referenced by Fabric.FabricStructureId. DataSourceNew joins it
        /// through the fabric under alias fws to fill StructureName.
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.Fabrics.WeaveStructures]", Name = "Weave Structure", NeedValidateDelete = true)]
        public class FabricStructure : EntityAuthor<FabricStructure>, IModel<int>, ICompanyValidate,IEntityForLogShowName
        {
            [FieldIdentity, DataValueField0]
            public int FabricStructureId { get; set; }
            [FieldSearch(Name = "Code")]
            public string Code { get; set; }
            [FieldSearch(Name = "Name"), ValidatorRequire, DataTextField("Weave Structure")]
            public string Name { get; set; }
            [Field(Name = "Activated")]
            public bool IsActivate { get; set; }
            [Field]
            public int CompanyId { get; set; }

            [JsonIgnore]
            public int Key
            {
                get => FabricStructureId;
                set => FabricStructureId = value;
            }
        }

        /// <summary>
        /// One supplier's offer for one Fabric. The offer columns come from FabricSupplierBase, the
        /// MOQ price tiers are Detail rows keyed by FabricSupplierId, and the ProcessingRequest and
        /// LastApprovedRequest pairs point at FabricSupplierRequest rows. The
        /// TableExcludeValidateDelete attributes list the details, developments, requests and
        /// request-details tables.
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.Fabrics.Suppliers]", Name = "Fabric Supplier", NeedValidateDelete = true, TableId = TableId.FabricSupplier)]
        [TableExcludeValidateDelete(TableName = "[ERP.Configs.Fabrics.Suppliers.Details]")]
        [TableExcludeValidateDelete(TableName = "[ERP.Configs.Fabrics.Suppliers.Developments]")]
        [TableExcludeValidateDelete(TableName = "[ERP.Configs.Fabrics.Suppliers.Requests]")]
        [TableExcludeValidateDelete(TableName = "[ERP.Configs.Fabrics.Suppliers.Requests.Details]")]
        public class FabricSupplier : FabricSupplierBase<FabricSupplier>, IModel<int>
        {
            /// <summary>
            /// EpplusIgnore and EpplusTableColumn come from EPPlus. Ignored properties are left out
            /// when a list of these objects is loaded into a worksheet, and Order and Header set
            /// each exported column's position and title. Across this class, FabricSupplierBase and
            /// FabricSupplierExcel the orders run from 0 (Fabric Code (Supplier)) to 44 (Draft).
            /// </summary>
            [EpplusIgnore]
            [FieldIdentity, DataValueField0]
            public int FabricSupplierId { get; set; }
            [EpplusIgnore, JsonIgnore]
            public int Key
            {
                get => FabricSupplierId;
                set => FabricSupplierId = value;
            }

            [EpplusTableColumn(Order = 44, Header = "Draft")]
            [Field(Name = "Draft")]
            public bool IsDraft { get; set; }

            /// <summary>
            /// The request ids are tagged FieldDenyUpdate and hidden from export. Their matching
            /// codes carry the same FieldDenyUpdate tag but are exported at orders 42 and 43.
            /// </summary>
            [EpplusIgnore]
            [FieldDenyUpdate(Name = "Processing Request")]
            public int ProcessingRequestId { get; set; }

            [EpplusTableColumn(Order = 42, Header = "Processing Request#")]
            [FieldDenyUpdate(Name = "Processing Request#")]
            public string ProcessingRequestCode { get; set; }

            [EpplusIgnore]
            [FieldDenyUpdate(Name = "Last Approved Request")]
            public int LastApprovedRequestId { get; set; }

            [EpplusTableColumn(Order = 43, Header = "Last Approved Request#")]
            [FieldDenyUpdate(Name = "Last Approved Request#")]
            public string LastApprovedRequestCode { get; set; }

            /// <summary>
            /// State and StateName are PropertyInfo-only on this class. StateName reads the
            /// attribute with a plain dot, unlike the ?. used on FabricSupplierRequest.StateName.
            /// </summary>
            [EpplusIgnore]
            [PropertyInfo(Name = "State Name")]
            public string StateName => Singleton<EnumHelper<ErpCommonEnum.PriceRequestStatus, ErpCommonEnum.PriceRequestInfoAttribute>>.Inst.GetAttribute(this.State).Name;

            [EpplusIgnore]
            [PropertyInfo(Name = "Supplier Name")]
            public string SupplierName { get; set; }

            [EpplusIgnore]
            [PropertyInfo(Name = "State")]
            public ErpCommonEnum.PriceRequestStatus State { get; set; }

            [EpplusIgnore]
            [PropertyInfo(Name = "Remark Of Pur")]
            public string RemarkOfPur { get; set; }

            /// <summary>
            /// Joins the code and the name with " - ". For example, "FS-01" and "Cotton twill" give
            /// "FS-01 - Cotton twill". A null part concatenates as an empty string, so a missing
            /// name gives "FS-01 - ".
            /// </summary>
            [DataTextField("Fabric Code (Supplier)")]
            public string NameCode => FabricSupplierCode + " - " + Name;

            /// <summary>
            /// The Approved* properties hold origin, item code, width, rates, lead times, quoted
            /// date and other fee. They are PropertyInfo-only, unlike the same-named Field columns
            /// in FabricSupplierBase.
            /// </summary>
            [PropertyInfo(Name = "Country of Origin")]
            public int ApprovedNationalityId { get; set; }
            [PropertyInfo(Name = "Country of Origin")]
            public string ApprovedNationName { get; set; }
            [PropertyInfo(Name = "Item Code")]
            public string ApprovedItemCode { get; set; }
            [PropertyInfo(Name = "Cut Width (cm)")]
            public decimal? ApprovedCutWidth { get; set; }
            [PropertyInfo(Name = "Convert Rate")]
            public decimal? ApprovedConvertRate { get; set; }
            [PropertyInfo(Name = "MOC (meter)")]
            public decimal? ApprovedMOC { get; set; }
            [PropertyInfo(Name = "Shrinkage (%)")]
            public decimal? ApprovedShrinkage { get; set; }
            [PropertyInfo(Name = "LT No Greige")]
            public int ApprovedLeadTimeNoGreige { get; set; }
            [PropertyInfo(Name = "LT With Greige")]
            public int ApprovedLeadTimeWithGreigeAvailable { get; set; }
            [PropertyInfo(Name = "Quoted Date")]
            public DateTime? ApprovedPriceQuotedDate { get; set; }
            [PropertyInfo(Name = "Other Fee")]
            public decimal? ApprovedOtherFeePrice { get; set; }
            /// <summary>
            /// Filters by one offer id only. The Query class below instead filters by FabricId and
            /// adds partner columns.
            /// </summary>
            public class Datasource : DataSourceAuto<FabricSupplier>
            {
                [Where.Equal]
                public int FabricSupplierId { get; set; }
            }


            public class Query : DataSourceAuto<FabricSupplier>
            {
                [Where.Equal]
                public int FabricId { get; set; }

                /// <summary>
                /// Copies the partner's Name and Code into PartnerName and PartnerCode through
                /// JoinLeft, keyed by the offer's PartnerId.
                /// </summary>
                protected override void OnBuilding()
                {
                    this.JoinLeft<Partner>().Get(p => p.Name, e => e.PartnerName, false)
                                            .Get(p => p.Code, e => e.PartnerCode, false);
                }
            }

            #region DetailClasses
            /// <summary>
            /// One price tier of an offer. The MOQ range, sample and bulk prices, currencies, unit
            /// and shipping type come from FabricSupplierDetailBase; this class adds audit fields
            /// and a Version.
            /// </summary>
            [TableInfo(TableName = "[ERP.Configs.Fabrics.Suppliers.Details]", Name = "Fabric Supplier Detail", NeedValidateDelete = true)]
            [TableExcludeValidateDelete(TableName = "[ERP.Configs.Fabrics.Suppliers.Histories]")]
            public class Detail : FabricSupplierDetailBase<Detail>, IModel<int>, IAuthor, IModelForeign<int, Detail>, IModelForeign<int>, IVersion
            {
                [FieldIdentity, DataValueField0]
                public int FabricSupplierDetailId { get; set; }

                [EpplusIgnore, JsonIgnore]
                public int Key
                {
                    get => FabricSupplierDetailId;
                    set => FabricSupplierDetailId = value;
                }

                /// <summary>
                /// KeyForeign maps to the inherited FabricSupplierId. Through IModelForeign this is
                /// how each tier is tied to its parent offer, while Key stays the tier's own id.
                /// </summary>
                [EpplusIgnore, JsonIgnore]
                public int KeyForeign
                {
                    get => FabricSupplierId;
                    set => FabricSupplierId = value;
                }
                [EpplusIgnore]
                public bool Editted { get; set; }

                [PropertyInfo(Name = "Supplier Name")]
                public string SupplierName { get; set; }

                [Field]
                public int Version { get; set; }

                #region user time
                [Field(Name = "Creator")]
                public int? CreatedByUserId { get; set; }

                [Field(Name = "Created Date")]
                public DateTime? CreatedDate { get; set; }

                [Field(Name = "Modifier")]
                public int? UpdatedByUserId { get; set; }

                [Field(Name = "Modified Date")]
                public DateTime? UpdatedDate { get; set; }
                #endregion

                /// <summary>
                /// Uses no state of the instance it is called on. It builds a Datasource filtered
                /// to the given parent FabricSupplierId and returns what PrepairAndGet yields,
                /// including the currency and unit codes from that class's joins.
                /// </summary>
                public List<Detail> GetDetails(int key)
                {
                    return new Detail.Datasource() { FabricSupplierId = key }.PrepairAndGet();
                }

                /// <summary>
                /// The currencies table is joined twice, once on SampleCurrencyId and once on
                /// BulkCurrencyId. Each join selects Code under a different alias, so both currency
                /// codes land on the same row.
                /// </summary>
                [Join(JoinType = JoinType.Left, Table = "[Acc.Currencies]", KeyJoin = "SampleCurrencyId", KeyJoinRight = "CurrencyId", FieldSelect = "Code SampleCurrencyCode")]
                [Join(JoinType = JoinType.Left, Table = "[Acc.Currencies]", KeyJoin = "BulkCurrencyId", KeyJoinRight = "CurrencyId", FieldSelect = "Code BulkCurrencyCode")]
                [Join(JoinType = JoinType.Left, Table = "[ERP.Configs.Units]", KeyJoin = "UnitId", FieldSelect = "Code UnitNameCode")]
                public class Datasource : DataSourceAuto<Detail>
                {
                    [Where.Equal]
                    public int FabricSupplierId { get; set; }
                }

                /// <summary>
                /// Filters by parent offer, shipping type and tier id. It has none of the Join
                /// attributes Datasource carries.
                /// </summary>
                public class Query : DataSourceAuto<Detail>
                {
                    [Where.Equal]
                    public int FabricSupplierId { get; set; }
                    [Where.Equal]
                    public ShippingTypes ShippingType { get; set; }
                    [Where.Equal]
                    public int FabricSupplierDetailId { get; set; }

                }

                /// <summary>
                /// Carries each ShippingTypes member's one-letter Code and its ExcludeFabricAndTrim
                /// flag, alongside the Name inherited from FieldInfoAttribute.
                /// </summary>
                public class ShippingTypesAttribute : FieldInfoAttribute
                {
                    public string Code { get; set; }
                    public bool ExcludeFabricAndTrim { get; set; }
                }

                public enum ShippingTypeHideOption : byte
                {
                    [FieldInfo(Name = "-- Hide Option --")]
                    Unknown = 0,
                    [FieldInfo(Name = "Hide For Fabric/Trim")]
                    HideForFabricAndTrim = 1,
                    [FieldInfo(Name = "Dynamic Data By FabricSupplierId")]
                    Dynamic = 2,
                    [FieldInfo(Name = "Dynamic Data By TrimSupplierId")]
                    TrimDynamic = 3
                }
                /// <summary>
                /// Stored as a byte. Unknown (0) is the placeholder and has an empty Code. FEDEX,
                /// TRUCK, UPS, GRAB and VIETTEL are marked ExcludeFabricAndTrim; SEA, AIR, DHL and
                /// LOCAL are not.
                /// </summary>
                public enum ShippingTypes : byte
                {
                    [ShippingTypes(Code = "", Name = "-- Shipping Type --")]
                    Unknown = 0,
                    [ShippingTypes(Code = "S", Name = "SEA")]
                    SEA = 1,
                    [ShippingTypes(Code = "A", Name = "AIR")]
                    AIR = 2,
                    [ShippingTypes(Code = "D", Name = "DHL")]
                    DHL = 3,
                    [ShippingTypes(Code = "F", Name = "FEDEX", ExcludeFabricAndTrim = true)]
                    FEDEX = 4,
                    [ShippingTypes(Code = "T", Name = "TRUCK", ExcludeFabricAndTrim = true)]
                    TRUCK = 5,
                    [ShippingTypes(Code = "U", Name = "UPS", ExcludeFabricAndTrim = true)]
                    UPS = 6,
                    [ShippingTypes(Code = "G", Name = "GRAB", ExcludeFabricAndTrim = true)]
                    GRAB = 7,
                    [ShippingTypes(Code = "V", Name = "VIETTEL", ExcludeFabricAndTrim = true)]
                    VIETTEL = 8,
                    /// <summary>
                    /// The values are not contiguous. LOCAL is 10 and no member is 9, so counting
                    /// up from 1 to 10 would hit an undefined value.
                    /// </summary>
                    [ShippingTypes(Code = "L", Name = "LOCAL")]
                    LOCAL = 10
                }
            }
            #endregion

            /// <summary>
            /// A slim read of the suppliers table: offer id, fabric, partner and expiry date. It
            /// also carries the fabric's UnitId and FabricColorId, which are not Field columns and
            /// are filled by the join in Query.
            /// </summary>
            [TableInfo(TableName = "[ERP.Configs.Fabrics.Suppliers]")]
            public class FabricInfo : Entity<FabricInfo>
            {
                [FieldIdentity]
                public int FabricSupplierId { get; set; }
                [Field]
                public int FabricId { get; set; }
                [Field]
                public int PartnerId { get; set; }
                [Field]
                public DateTime? PriceExpiryDate { get; set; }

                /// <summary>
                /// Compares today's date at midnight with PriceExpiryDate. A null expiry makes the
                /// lifted &gt; return false, so an offer with no expiry date is never expired. With
                /// an expiry of 1 March at 00:00, Expired stays false through 1 March and turns
                /// true from 2 March.
                /// </summary>
                [PropertyInfo]
                public bool Expired => DateTime.Now.Date > PriceExpiryDate;

                public int UnitId { get; set; }
                public int FabricColorId { get; set; }
                public string FabricSupplierCode { get; set; }
                public string Name { get; set; }
                public string FabricNameOfSupplier => Name;

                public class Query : DataSourceAuto<FabricInfo>
                {
                    [Where.Equal]
                    public int FabricSupplierId { get; set; }

                    /// <summary>
                    /// Uses Join rather than JoinLeft to copy the fabric's UnitId and FabricColorId
                    /// onto the row.
                    /// </summary>
                    protected override void OnBuilding()
                    {
                        this.Join<Fabric>().Gets(f => f.UnitId, f => f.FabricColorId);
                    }
                }

            }
            /// <summary>
            /// A flattened offer-plus-tier row. Its DataSource inner-joins the fabric and the
            /// details table with FieldSelect "*", so each matching detail row yields its own
            /// QuickItem, and an offer without detail rows yields none.
            /// </summary>
            [TableInfo(TableName = "[ERP.Configs.Fabrics.Suppliers]")]
            public class QuickItem : EntityAuthor<QuickItem>
            {
                [FieldIdentity]
                public int FabricSupplierId { get; set; }
                public string FabricCode { get; set; }
                /// <summary>
                /// Glues FabricCode and SupplierCode with a hyphen. For example, "F100" and "SUPA"
                /// give "F100-SUPA".
                /// </summary>
                public string FabricSupllierCode => FabricCode + "-" + SupplierCode;
                public string FabricName { get; set; }
                [FieldSearch]
                public string Name { get; set; }
                public string SupplierName { get; set; }
                public string SupplierCode { get; set; }
                public string NationName { get; set; }
                public string ItemCode { get; set; }
                public decimal? CutWidth { get; set; }
                public decimal? ConvertRate { get; set; }
                public decimal? MOC { get; set; }
                public decimal? MOQ { get; set; }
                [PropertyInfo(Name = "Sample Price")]
                public decimal? SamplePrice { get; set; }
                [PropertyInfo(Name = "Currency")]
                public int SampleCurrencyId { get; set; }
                [PropertyInfo(Name = "Surcharge")]
                public decimal? Surcharge { get; set; }
                [PropertyInfo(Name = "Currency")]
                public int SurchargeCurrencyId { get; set; }
                [PropertyInfo]
                public int FabricSupplierDetailId { get; set; }
                public string PriceRemark { get; set; }

                /// <summary>
                /// QuickItem's validators are stricter than the tier base's. BulkPrice is required,
                /// both BulkPrice and OtherFeePrice must be at least 0, and each currency id denies
                /// 0 outright instead of being related to its price.
                /// </summary>
                [Field(Name = "Other Fee")]
                [ValidatorRange(Min = 0)]
                public decimal? OtherFeePrice { get; set; }

                [Field(Name = "Currency")]
                [ValidatorDenyValue0]
                public int OtherFeeCurrencyId { get; set; }
                public string OtherFeeCurrencyCode { get; set; }

                public string SampleCurrencyCode { get; set; }
                public string BulkCurrencyCode { get; set; }

                [Field(Name = "Bulk Price")]
                [ValidatorRequire]
                [ValidatorRange(Min = 0)]
                public decimal? BulkPrice { get; set; }
                [Field(Name = "Currency")]

                [ValidatorDenyValue0]
                public int BulkCurrencyId { get; set; }
                [PropertyInfo, ValidatorRange(RangeType.GreaterEqual, Min = 0)]
                public decimal? MOQFrom { get; set; }
                [Field(Name = "MOQ To")]
                [ValidatorGreater(nameof(MOQFrom))]
                public decimal? MOQTo { get; set; }
                [Field]
                public int UnitId { get; set; }
                [PropertyInfo]
                public string UnitNameCode { get; set; }
                [PropertyInfo]

                public Detail.ShippingTypes ShippingType { get; set; }
                /// <summary>
                /// The ?. yields null when ShippingType has no FieldInfoAttribute. Unknown is
                /// tagged, so it shows its placeholder name rather than null.
                /// </summary>
                public string ShippingTypeName => Singleton<EnumHelper<Detail.ShippingTypes, FieldInfoAttribute>>.Inst.GetAttribute(ShippingType)?.Name;
                [JsonConverter(typeof(DateNullConverter))]
                public DateTime? PriceQuotedDate { get; set; }
                [JsonConverter(typeof(DateNullConverter))]
                public DateTime? PriceExpiryDate { get; set; }
                public decimal? Shrinkage { get; set; }
                public int CompanyId { get; set; }

                [Field(Name = "Activated")]
                public bool Activated { get; set; }

                [Field(Name = "Draft")]
                public bool IsDraft { get; set; }

                [FieldDenyUpdate(Name = "Processing Request")]
                public int ProcessingRequestId { get; set; }

                [FieldDenyUpdate(Name = "Processing Request#")]
                public string ProcessingRequestCode { get; set; }

                [FieldDenyUpdate(Name = "Last Approved Request")]
                public int LastApprovedRequestId { get; set; }

                [FieldDenyUpdate(Name = "Last Approved Request#")]
                public string LastApprovedRequestCode { get; set; }

                /// <summary>
                /// NationName comes from the nationality language table, joined with Language =
                /// true. The class implements ILanguage and carries LanguageId for that join. The
                /// two currency joins each select Code under their own alias.
                /// </summary>
                [Join(JoinType = JoinType.Inner, Table = "[ERP.Configs.Fabrics]", KeyJoin = "FabricId", FieldSelect = "Code FabricCode")]
                [Join(JoinType = JoinType.Left, Table = "[CRM.Partners]", KeyJoin = "PartnerId", FieldSelect = "Name SupplierName, Code SupplierCode")]
                [Join(JoinType = JoinType.Left, Table = "[Acc.Currencies]", KeyJoin = "SurchargeCurrencyId", KeyJoinRight = "CurrencyId", FieldSelect = "Code SurchargeCurrencyCode")]
                [Join(JoinType = JoinType.Left, Table = "[Acc.Currencies]", KeyJoin = "OtherFeeCurrencyId", KeyJoinRight = "CurrencyId", FieldSelect = "Code OtherFeeCurrencyCode")]
                [Join(JoinType = JoinType.Left, Table = "[ST.Configs.Locations.Nationalities.Languages]", KeyJoin = "NationalityId", FieldSelect = "NationName", Language = true)]
                [Join(JoinType = JoinType.Inner, Table = "[ERP.Configs.Fabrics.Suppliers.Details]", KeyJoin = "FabricSupplierId", FieldSelect = "*")]
                public class DataSource : DataSourceAuto<QuickItem>.ForCompany, ILanguage
                {
                    [Where.Equal]
                    public int FabricId { get; set; }

                    [Where.Equal]
                    public int PartnerId { get; set; }

                    /// <summary>
                    /// LanguageId has no Where attribute. It is the ILanguage member, not a filter.
                    /// </summary>
                    public int LanguageId { get; set; }
                }
            }
        }

        /// <summary>
        /// Widens FabricSupplier with the fabric's lookup names and one tier's MOQ range, prices,
        /// currencies and shipping type, so a single flat row can be exported. DataSourceNew fills
        /// it, and its EpplusTableColumn orders (14 and 23 to 30) fall between the base classes'
        /// columns.
        /// </summary>
        public class FabricSupplierExcel : FabricSupplier
        {
            /// <summary>
            /// new hides FabricSupplierBase.StructureName, which is EpplusIgnore there, so this
            /// type can export Weave Structure at order 14. The join in DataSourceNew writes
            /// e.StructureName, which binds to this derived property; code holding the object as a
            /// base type reads the base property instead.
            /// </summary>
            [EpplusTableColumn(Order = 14, Header = "Weave Structure")]
            [PropertyInfo(Name = "Weave Structure")]
            new public string StructureName { get; set; }
            [EpplusIgnore]
            [PropertyInfo(Name = "Activated")]
            public bool IsActivate { get; set; }

            [EpplusTableColumn(Order = 23, Header = "MOQ From")]
            [PropertyInfo(Name = "MOQ From")]
            public decimal? MOQFrom { get; set; }

            [EpplusTableColumn(Order = 24, Header = "MOQ To")]
            [PropertyInfo(Name = "MOQ To")]
            public decimal? MOQTo { get; set; }

            [EpplusIgnore]
            [PropertyInfo(Name = "Unit")]
            public string DetailUnitName { get; set; }

            /// <summary>
            /// DetailUnitCode is exported as the tier's unit. DetailUnitId receives the tier's own
            /// UnitId from the fd join, kept apart from the fabric's unit, which fills UnitName.
            /// </summary>
            [EpplusTableColumn(Order = 25, Header = "Unit")]
            [PropertyInfo(Name = "MOQ Unit")]
            public string DetailUnitCode { get; set; }
            [EpplusIgnore]
            public int DetailUnitId { get; set; }
            [EpplusTableColumn(Order = 26, Header = "Bulk Price")]
            [PropertyInfo(Name = "Bulk Price")]
            public decimal? BulkPrice { get; set; }

            [EpplusIgnore]
            public int BulkCurrencyId { get; set; }

            [EpplusTableColumn(Order = 27, Header = "Currency")]
            [PropertyInfo(Name = "Currency")]
            public string BulkCurrencyCode { get; set; }
            [EpplusIgnore]
            public int SampleCurrencyId { get; set; }

            [EpplusTableColumn(Order = 28, Header = "Sample Price")]
            [PropertyInfo(Name = "Sample Price")]
            public decimal? SamplePrice { get; set; }

            [EpplusTableColumn(Order = 29, Header = "Currency")]
            [PropertyInfo(Name = "Currency")]
            public string SampleCurrencyCode { get; set; }
            [EpplusIgnore]
            public FabricSupplier.Detail.ShippingTypes ShippingType { get; set; }
            /// <summary>
            /// Unknown maps to an empty string instead of its placeholder label, so a tier with no
            /// shipping type exports a blank cell.
            /// </summary>
            [EpplusTableColumn(Order = 30, Header = "Shipping Type")]
            [PropertyInfo(Name = "Shipping Type")]
            public string ShippingTypeName => this.ShippingType == FabricSupplier.Detail.ShippingTypes.Unknown ? string.Empty : Singleton<EnumHelper<FabricSupplier.Detail.ShippingTypes, FieldInfoAttribute>>.Inst.GetAttribute(ShippingType)?.Name;

            #region Db
            public class Db : Entity<Db>
            {
            }
            #endregion

            #region DataSource
            /// <summary>
            /// The filters tagged Alias "f" or "fd" target the joins opened under those aliases in
            /// OnBuilding. Renaming an alias there means changing these attributes as well.
            /// </summary>
            public class DataSourceNew : DataSourceAuto<FabricSupplierExcel>
            {
                [Where.Equal, PropertyInfo(Name = "Fabric Code")]
                public int FabricId { get; set; }

                [Where.Equal]
                public int PartnerId { get; set; }
                [Where.Equal, PropertyInfo(Name = "Country of Origin")]
                public int NationalityId { get; set; }

                [Where.Equal, PropertyInfo(Name = "LT No Greige")]
                public LeadTimeType LeadTimeNoGreigeType { get; set; }

                [Where.Equal, PropertyInfo(Name = "LT With Greige")]
                public LeadTimeType LeadTimeWithGreigeType { get; set; }

                [Where.Equal(Alias = "f"), PropertyInfo(Name = "Unit")]
                public int UnitId { get; set; }

                [Where.Equal(Alias = "f"), PropertyInfo(Name = "Kind of Fabric")]
                public int KindOfFabricId { get; set; }

                [Where.Equal(Alias = "f"), PropertyInfo(Name = "Weave Structure")]
                public int FabricStructureId { get; set; }

                [Where.Equal(Alias = "f"), PropertyInfo(Name = "Fabric Composition")]
                public int FabricCompositionId { get; set; }

                [Where.Equal(Alias = "f"), PropertyInfo(Name = "Fabric Color")]
                public int FabricColorId { get; set; }

                [Where.Equal(Alias = "f"), PropertyInfo(Name = "Weave Parameter")]
                public int WeaveParameterId { get; set; }

                [Where.Equal(Alias = "f"), PropertyInfo(Name = "Fabric Yarn")]
                public int FabricYarnId { get; set; }

                [Where.Equal(Alias = "f"), PropertyInfo(Name = "Hand Feel")]
                public int HandFeelId { get; set; }

                /// <summary>
                /// FromDate and ToDate bound CreatedDate inclusively. A ToDate at midnight
                /// therefore excludes rows created later that same day.
                /// </summary>
                [Where.GreaterOrEqual(Field = "CreatedDate")]
                public DateTime? FromDate { get; set; }

                [Where.LesserOrEqual(Field = "CreatedDate")]
                public DateTime? ToDate { get; set; }

                [Where.Equal(Alias = "fd")]
                public FabricSupplier.Detail.ShippingTypes ShippingType { get; set; }
                [Where.Equal(Alias = "f")]
                public int Weight { get; set; }
                /// <summary>
                /// These three properties carry no Where attribute. NumberOfExpiryDay drives the
                /// expiry clause in OnBuilding, FabricSupplierRelationIds feeds only
                /// GetEntitiesRelation, and LanguageId is used by both the nationality join and
                /// GetEntitiesRelation.
                /// </summary>
                public int NumberOfExpiryDay { get; set; }

                public List<int> FabricSupplierRelationIds { get; set; }

                public int LanguageId { get; set; }

                protected override void OnBuilding()
                {
                    // Opens the fabric join under alias f. It copies the fabric's Code into
                    // FabricCode, and its Remark, IsActivate and Weight into the same-named
                    // properties.
                    this.Join<Fabric>("f").Get(f => f.Code, e => e.FabricCode, true)
                                          .Gets(e => e.Remark, e => e.IsActivate, e => e.Weight);
                    this.JoinLeft<Partner>("p").Get(p => p.Name, e => e.PartnerName, false)
                                               .Get(p => p.Code, e => e.PartnerCode, false);
                    // Matches the language row on NationalityId and also on LanguageId equal to
                    // this.LanguageId, so each row picks up the country name in one language.
                    this.JoinLeft<Nationality.Language>("nl", e => e.NationalityId).KeyE(nl => nl.NationalityId)
                                                                                   .OnEqual(nl => nl.LanguageId, this.LanguageId)
                                                                                   .Gets(e => e.NationName);
                    this.JoinLeft<FabricOtherFeeType>("oft").Get(oft => oft.Name, e => e.OtherFeeTypeName, false);
                    // Each lookup join names Fabric as its second type argument and keys on a
                    // Fabric column, so the lookup matches the fabric's id column rather than the
                    // offer's. For example, ko.KindOfFabricId is matched to the fabric's
                    // KindOfFabricId, and ko.Name is copied into KindOfFabricName.
                    this.JoinLeft<KindOfFabric, Fabric>("ko", f => f.KindOfFabricId).KeyE(ko => ko.KindOfFabricId).Get(ko => ko.Name, e => e.KindOfFabricName, false);
                    this.JoinLeft<FabricStructure, Fabric>("fws", f => f.FabricStructureId).KeyE(fws => fws.FabricStructureId).Get(fws => fws.Name, e => e.StructureName, false);
                    this.JoinLeft<WeaveParameter, Fabric>("fwp", f => f.WeaveParameterId).KeyE(fwp => fwp.WeaveParameterId).Get(fwp => fwp.Name, e => e.WeaveParameterName, false);
                    this.JoinLeft<FabricYarn, Fabric>("fy", f => f.FabricYarnId).KeyE(fy => fy.FabricYarnId).Get(fy => fy.Name, e => e.FabricYarnName, false);
                    this.JoinLeft<FabricComposition, Fabric>("fyc", f => f.FabricCompositionId).KeyE(fyc => fyc.FabricCompositionId).Get(fyc => fyc.Name, e => e.FabricCompositionName, false);
                    this.JoinLeft<FabricHandFeel, Fabric>("h", f => f.HandFeelId).KeyE(h => h.HandFeelId).Get(h => h.Name, e => e.HandFeelName, false);
                    this.JoinLeft<Unit, Fabric>("fu", f => f.UnitId).KeyE(fu => fu.UnitId).Get(fu => fu.Name, e => e.UnitName, false);
                    this.JoinLeft<FabricColor, Fabric>("fc", f => f.FabricColorId).KeyE(fc => fc.FabricColorId).Get(fc => fc.Name, e => e.ColorName, false);
                    // The tier join multiplies rows: an offer with three tiers gives three rows,
                    // each repeating the offer and fabric columns beside one tier's MOQ range,
                    // prices, currencies and shipping type. The tier's UnitId is stored as
                    // DetailUnitId.
                    this.Join<FabricSupplier.Detail>("fd", e => e.FabricSupplierId).KeyE(fd => fd.FabricSupplierId)
                                                                                   .Gets(e => e.MOQFrom, e => e.MOQTo,
                                                                                          e => e.SamplePrice, e => e.BulkPrice,
                                                                                          e => e.ShippingType, e => e.BulkCurrencyId,
                                                                                          e => e.SampleCurrencyId)
                                                                                   .Get(fd => fd.UnitId, e => e.DetailUnitId, false);
                    if (this.NumberOfExpiryDay > 0)
                    {
                        // Expiry filter: with NumberOfExpiryDay = 30 and today 1 March, only
                        // records whose price expires on or before 31 March are kept, including
                        // ones already expired. Zero or negative disables the filter.
                        DateTime importExpiryDate = DateTime.Now.Date.AddDays(this.NumberOfExpiryDay);
                        // The bound is midnight at the start of the target day, written with a
                        // zero time part. An expiry stored with a later time on that same day
                        // therefore falls outside the filter.
                        this.Where($"e.PriceExpiryDate <= '{importExpiryDate:yyyy-MM-dd HH:mm:ss}'");
                    }

                }

                /// <summary>
                /// Bypasses the query builder. It calls the stored procedure with the relation ids
                /// as one comma-separated string (for example, [5, 8] becomes "5,8") plus
                /// LanguageId, so none of the Where filters or joins above apply.
                /// FabricSupplierRelationIds must be set first: string.Join throws
                /// ArgumentNullException on a null list, and an empty list passes an empty string.
                /// </summary>
                public List<FabricSupplierExcel> GetEntitiesRelation()
                {
                    return Db.Inst.ExeStoreToList<FabricSupplierExcel>("sp_ERP_Configs_Fabrics_Suppliers_GetDataForReportRelation", new object[]
                    {
                        string.Join(",", this.FabricSupplierRelationIds),
                        this.LanguageId
                    });
                }
            }
            #endregion
        }

        /// <summary>
        /// Link rows that tie a supplier offer (FabricSupplierId) to a development record
        /// (StyleFabricDevelopmentId). Id is the row's own identity column.
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.Fabrics.Suppliers.Developments]")]
        public class FabricSupplierDevelopment : Entity<FabricSupplierDevelopment>
        {
            [FieldIdentity]
            public int Id { get; set; }
            [Field(TypeRef = typeof(Development))]
            public int StyleFabricDevelopmentId { get; set; }
            [Field]
            public int FabricSupplierId { get; set; }
            #region Db
            public class Db : Entity<Db>
            {
                /// <summary>
                /// Runs the stored procedure as a non-query with the offer id as its only argument.
                /// Which rows go is decided inside the procedure.
                /// </summary>
                public void DeleteByFabricSupplierId(int fabricSupplierId)
                {
                    this.ExeStoreNoneQuery("sp_ERP_Configs_Fabrics_Suppliers_Developments_DeleteByFabricSupplierId", new object[] { fabricSupplierId });
                }
            }
            #endregion

            #region DataSource
            public class DataSource : DataSourceAuto<FabricSupplierDevelopment>
            {
                [Where.Equal]
                public int FabricSupplierId { get; set; }

                [Where.Equal]
                public int StyleFabricDevelopmentId { get; set; }
            }
            #endregion
        }

        /// <summary>
        /// Reuses the FabricSupplier shape on the same suppliers table. It adds a relation id and
        /// the related offer id as plain properties with no Field tag, so a Relation row's ids can
        /// travel beside the offer.
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.Fabrics.Suppliers]", Name = "Fabric Relation")]
        public class FabricSupplierRelation : FabricSupplier
        {
            public int FabricSupplierRelationId { get; set; }
            public int FabricSupplierIdRelation { get; set; }
        }

        /// <summary>
        /// Fabric-type lookup grouped under a GroupFabricType through TypeRef. Its DataSource
        /// filters by a list of type ids (Where.In) and by group id.
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.FabricTypes]", Name = "Fabric Type", NeedValidateDelete = true)]
        public class FabricType : EntityAuthor<FabricType>, IModel<int>, ICompanyValidate, IEntityForLogShowName
        {
            [FieldIdentity, DataValueField0]
            public int FabricTypeId { get; set; }

            [FieldSearch(Name = "Name"), ValidatorRequire, DataTextField("Fabric Type")]
            public string Name { get; set; }

            [Field(Name = "Code")]
            public string Code { get; set; }

            [Field(Name = "Activated")]
            public bool IsActivate { get; set; }

            [Field]
            public int CompanyId { get; set; }

            [Field(Name = "Group Fabric Type", TypeRef = typeof(GroupFabricType))]
            public int GroupFabricTypeId { get; set; }
            [PropertyInfo(Name = "Group Fabric Type")]
            public string GroupFabricTypeName { get; set; }

            [JsonIgnore]
            public int Key
            {
                get => FabricTypeId;
                set => FabricTypeId = value;
            }

            public class DataSource : DataSourceAuto<FabricType>.ForCompany
            {
                [Where.In(Field = nameof(FabricTypeId))]
                public List<int> FabricTypeIds { get; set; }
                [Where.Equal]
                public int GroupFabricTypeId { get; set; }
            }
        }

        /// <summary>
        /// Yarn lookup referenced by Fabric.FabricYarnId. Name is required and capped at 150
        /// characters; Code is optional and capped at 50.
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.Fabrics.Yarns]", Name = "Fabric Yarn", NeedValidateDelete = true)]
        public class FabricYarn : EntityAuthor<FabricYarn>, IModel<int>, ICompanyValidate, IEntityForLogShowName
        {
            [FieldIdentity, DataValueField0]
            public int FabricYarnId { get; set; }

            [FieldSearch(Name = "Code"), ValidatorLength(Max = 50)]
            public string Code { get; set; }

            [FieldSearch(Name = "Name"), ValidatorRequire, DataTextField("Fabric Yarn"), ValidatorLength(Max = 150)]
            public string Name { get; set; }
            [Field]
            public int CompanyId { get; set; }

            [JsonIgnore]
            public int Key
            {
                get => FabricYarnId;
                set => FabricYarnId = value;
            }
        }

        /// <summary>
        /// Nomination lookup with an optional Code of up to 50 characters and a required Name of up
        /// to 100. It uses Activated where the other lookups use IsActivate.
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.FabricNominations]", Name = "Fabric Nomination", NeedValidateDelete = true)]
        public class FabricNomination : EntityAuthor<FabricNomination>, IModel<int>, ICompanyValidate, IEntityForLogShowName
        {
            [FieldIdentity, DataValueField0]
            public int FabricNominationId { get; set; }

            [FieldSearch, ValidatorLength(Max = 50)]
            public string Code { get; set; }

            [FieldSearch, ValidatorRequire, DataTextField("Trim Nomination"), ValidatorLength(Max = 100)]
            public string Name { get; set; }
            [Field]
            public bool Activated { get; set; }
            [Field]
            public int CompanyId { get; set; }
            [JsonIgnore]
            public int Key
            {
                get => FabricNominationId;
                set => FabricNominationId = value;
            }
        }
        #endregion
        #region BaseClasses

        /// <summary>
        /// Shared columns of a price tier, used by both live tiers (FabricSupplier.Detail) and
        /// request tiers (FabricSupplierRequestDetail). A field added here therefore shows up in
        /// both mappings. The T : ModelBase, new() constraint passes the concrete type on to
        /// Entity&lt;T&gt;.
        /// </summary>
        public class FabricSupplierDetailBase<T> : Entity<T>, ICompanyValidate, IEmpty, IEntityForLogShowName, IMoqFee, IRange<decimal>
             where T : ModelBase, new()
        {
            [Field(Name = "Fabric Supplier", TypeRef = typeof(FabricSupplier))]
            public int FabricSupplierId { get; set; }

            [Field(TypeRef = typeof(Company))]
            public int CompanyId { get; set; }

            /// <summary>
            /// MOQFrom is validated as at least 0, and MOQTo as greater than MOQFrom. The From and
            /// To properties below expose the same two values through IRange&lt;decimal&gt;.
            /// </summary>
            [Field(Name = "MOQ From")]
            [ValidatorRange(RangeType.GreaterEqual, Min = 0)]
            public decimal? MOQFrom { get; set; }

            [Field(Name = "MOQ To")]
            [ValidatorGreater(nameof(MOQFrom))]
            public decimal? MOQTo { get; set; }

            [Field(Name = "Unit", TypeRef = typeof(Unit))]
            public int UnitId { get; set; }
            [PropertyInfo(Name = "Unit Code")]
            public string UnitNameCode { get; set; }

            /// <summary>
            /// Each price is paired with its currency by ValidatorRelation in both directions. The
            /// price names its currency id, the currency id names the price, and the two bool
            /// arguments are swapped between the sides.
            /// </summary>
            [Field(Name = "Sample Price")]
            [ValidatorRelation("SampleCurrencyId", true, false)]
            public decimal? SamplePrice { get; set; }

            [Field(Name = "Bulk Price")]
            [ValidatorRelation("BulkCurrencyId", true, false)]
            public decimal? BulkPrice { get; set; }

            [Field(Name = "Sample Currency", TypeRef = typeof(Currency))]
            [ValidatorRelation(nameof(SamplePrice), false, true)]
            public int SampleCurrencyId { get; set; }
            [PropertyInfo(Name = "Sample Currency Code")]
            public string SampleCurrencyCode { get; set; }

            [Field(Name = "Bulk Currency", TypeRef = typeof(Currency))]
            [ValidatorRelation(nameof(BulkPrice), false, true)]
            public int BulkCurrencyId { get; set; }

            [EpplusIgnore]
            [PropertyInfo(Name = "Bulk Currency Code")]
            public string BulkCurrencyCode { get; set; }
            [Field(Name = "Shipping Type")]
            public FabricSupplier.Detail.ShippingTypes ShippingType { get; set; }

            [EpplusTableColumn(Order = 50, Header = "Shipping Type")]
            public string ShippingTypeName => Singleton<EnumHelper<FabricSupplier.Detail.ShippingTypes, FieldInfoAttribute>>.Inst.GetAttribute(ShippingType)?.Name;

            /// <summary>
            /// A tier counts as empty only when both prices are null by IsNull and both currency
            /// ids are 0. MOQ range, unit and shipping type are not looked at, so a tier that has
            /// only an MOQ range still reads as empty.
            /// </summary>
            [EpplusIgnore, JsonIgnore]
            public bool IsEmpty => this.BulkPrice.IsNull() && this.SamplePrice.IsNull() && this.BulkCurrencyId == 0 && this.SampleCurrencyId == 0;

            /// <summary>
            /// Renders the range. For example, MOQFrom 100 and MOQTo 500 give "100-500", and a null
            /// end interpolates as empty, so a missing MOQTo gives "100-". Decimals are formatted
            /// with the current culture.
            /// </summary>
            [EpplusIgnore]
            public string Name => $"{this.MOQFrom}-{this.MOQTo}";

            [EpplusIgnore, JsonIgnore]
            public decimal? From => MOQFrom;

            [EpplusIgnore, JsonIgnore]
            public decimal? To => MOQTo;

            [Field]
            [EpplusIgnore]
            public int Stt { get; set; }

            [EpplusIgnore]
            [PropertyInfo]
            public bool IsReadOnly { get; set; }
        }

        /// <summary>
        /// A tier inside a request. FabricSupplierRequestId ties it to its request and
        /// FabricSupplierDetailId to a live tier, with the Adjusted and IsSendAgain flags stored
        /// alongside.
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.Fabrics.Suppliers.Requests.Details]", Name = "Fabric Supplier Request Detail", NeedValidateDelete = true)]
        public class FabricSupplierRequestDetail : FabricSupplierDetailBase<FabricSupplierRequestDetail>, IModel<int>, IVersion
        {
            [FieldIdentity]
            public int FabricSupplierRequestDetailId { get; set; }

            [JsonIgnore]
            public int Key
            {
                get => FabricSupplierRequestDetailId;
                set => FabricSupplierRequestDetailId = value;
            }

            [Field(Name = "Fabric Supplier Request")]
            public int FabricSupplierRequestId { get; set; }

            [Field]
            public int Version { get; set; }
            [Field]
            public int FabricSupplierDetailId { get; set; }

            [Field]
            public bool Adjusted { get; set; }

            [Field]
            public bool IsSendAgain { get; set; }

            #region DataSource
            public class DataSource : DataSourceAuto<FabricSupplierRequestDetail>
            {
                [Where.Equal]
                public int FabricSupplierRequestId { get; set; }

                protected override void OnBuilding()
                {
                    // Two left joins on Currency, one keyed from SampleCurrencyId and one from
                    // BulkCurrencyId. Each matches CurrencyId and copies Code into a different
                    // property; the Unit join that follows fills UnitNameCode.
                    this.JoinLeft<Currency>(c => c.SampleCurrencyId).KeyE(f => f.CurrencyId).Get(f => f.Code, e => e.SampleCurrencyCode, false);
                    this.JoinLeft<Currency>(c => c.BulkCurrencyId).KeyE(f => f.CurrencyId).Get(f => f.Code, e => e.BulkCurrencyCode, false);
                    this.JoinLeft<Unit>().Get(f => f.Code, e => e.UnitNameCode, false);
                }
            }
            #endregion

            #region Query
            /// <summary>
            /// Filters by request and shipping type. It adds none of the joins in DataSource, so
            /// the currency and unit codes are not filled by this class.
            /// </summary>
            public class Query : DataSourceAuto<FabricSupplierRequestDetail>
            {
                [Where.Equal]
                public int FabricSupplierRequestId { get; set; }
                [Where.Equal]
                public FabricSupplier.Detail.ShippingTypes ShippingType { get; set; }
            }
            #endregion
        }

        /// <summary>
        /// Shared offer columns for FabricSupplier and FabricSupplierRequest: fabric and supplier,
        /// country of origin, physical specs, lead times, quote dates, and six fees each paired
        /// with a currency id and code. It also holds display names of the fabric's lookups for
        /// export, which queries such as DataSourceNew fill.
        /// </summary>
        public class FabricSupplierBase<T> : EntityAuthor<T>, ICompanyValidate, IEntityForLogShowName, IOtherFee, IMocOtherFee
            where T : ModelBase, new()
        {
            [EpplusIgnore]
            [Field(Name = "Fabric", TypeRef = typeof(Fabric)), ValidatorDenyValue0]
            public int FabricId { get; set; }

            [EpplusIgnore]
            [PropertyInfo(Name = "Fabric Code")]
            public string FabricCode { get; set; }

            [EpplusTableColumn(Order = 1, Header = "Fabric Name")]
            [FieldSearch(Name = "Fabric Name"), DataTextField("Fabric Name")]
            public string Name { get; set; }

            [EpplusIgnore]
            [Field(Name = "Supplier", TypeRef = typeof(Partner)), ValidatorRequire, ValidatorDenyValue0]
            public int PartnerId { get; set; }

            [EpplusTableColumn(Order = 3, Header = "Supplier")]
            [PropertyInfo(Name = "Supplier Name")]
            public string PartnerName { get; set; }

            [EpplusIgnore]
            [PropertyInfo(Name = "Supplier Code")]
            public string PartnerCode { get; set; }

            [EpplusIgnore]
            [Field(Name = "Country of Origin", TypeRef = typeof(Nationality)), ValidatorRequire, ValidatorDenyValue0]
            public int NationalityId { get; set; }

            [EpplusTableColumn(Order = 4, Header = "Country of Origin")]
            [PropertyInfo(Name = "Country of Origin")]
            public string NationName { get; set; }

            [EpplusTableColumn(Order = 5, Header = "Item Code")]
            [FieldSearch(Name = "Item Code")]
            public string ItemCode { get; set; }

            [EpplusTableColumn(Order = 6, Header = "Cut Width (cm)")]
            [Field(Name = "Cut Width (cm)"), ValidatorRequire]
            public decimal? CutWidth { get; set; }

            [EpplusTableColumn(Order = 7, Header = "Convert Rate")]
            [Field(Name = "Convert Rate")]
            public decimal? ConvertRate { get; set; }

            [EpplusTableColumn(Order = 8, Header = "MOC (meter)")]
            [Field(Name = "MOC (meter)"), ValidatorRequire]
            public decimal? MOC { get; set; }

            /// <summary>
            /// Each fee follows one pattern: a nullable price, a currency id related to it by
            /// ValidatorRelation in both directions, and a code string for display. Only Surcharge,
            /// Local Fee and Other Fee (with its type name) are exported, at orders 31 to 37. The
            /// mold, VAT and bank fees are EpplusIgnore.
            /// </summary>
            [EpplusTableColumn(Order = 31, Header = "Surcharge")]
            [Field(Name = "Surcharge"), ValidatorRelation("SurchargeCurrencyId", true, false)]
            public decimal? Surcharge { get; set; }

            [EpplusIgnore]
            [Field(Name = "Surcharge Currency", TypeRef = typeof(Currency)), ValidatorRelation(nameof(Surcharge), false, true)]
            public int SurchargeCurrencyId { get; set; }

            [EpplusTableColumn(Order = 32, Header = "Currency")]
            [PropertyInfo(Name = "Currency")]
            public string SurchargeCurrencyCode { get; set; }

            [EpplusTableColumn(Order = 38, Header = "Price Remark")]
            [Field(Name = "Price Remark")]
            public string PriceRemark { get; set; }

            [EpplusTableColumn(Order = 33, Header = "Local Fee")]
            [Field(Name = "Local Fee")]
            [ValidatorRelation(nameof(LocalFeeCurrencyId), true, false)]
            public decimal? LocalFeePrice { get; set; }

            [EpplusIgnore]
            [Field(Name = "Local Fee Currency", TypeRef = typeof(Currency))]
            [ValidatorRelation(nameof(LocalFeePrice), false, true)]
            public int LocalFeeCurrencyId { get; set; }

            [EpplusTableColumn(Order = 34, Header = "Currency")]
            [PropertyInfo(Name = "Currency")]
            public string LocalFeeCurrencyCode { get; set; }

            [EpplusIgnore]
            [Field(Name = "Mold Fee"), ValidatorRelation(nameof(MoldFeeCurrencyId), true, false)]
            public decimal? MoldFeePrice { get; set; }

            [EpplusIgnore]
            [Field(Name = "Mold Fee Currency", TypeRef = typeof(Currency))]
            [ValidatorRelation(nameof(MoldFeePrice), false, true)]
            public int MoldFeeCurrencyId { get; set; }

            [EpplusIgnore]
            [PropertyInfo(Name = "Currency")]
            public string MoldFeeCurrencyCode { get; set; }

            [EpplusIgnore]
            [Field(Name = "VAT Fee")]
            [ValidatorRelation(nameof(VATFeeCurrencyId), true, false)]
            public decimal? VATFeePrice { get; set; }

            [EpplusIgnore]
            [Field(Name = "VAT Fee Currency", TypeRef = typeof(Currency)), ValidatorRelation(nameof(VATFeePrice), false, true)]
            public int VATFeeCurrencyId { get; set; }

            [EpplusIgnore]
            [PropertyInfo(Name = "Currency")]
            public string VATFeeCurrencyCode { get; set; }

            [EpplusIgnore]
            [Field(Name = "Bank Fee"), ValidatorRelation(nameof(BankFeeCurrencyId), true, false)]
            public decimal? BankFeePrice { get; set; }

            [EpplusIgnore]
            [Field(Name = "Bank Fee Currency", TypeRef = typeof(Currency))]
            [ValidatorRelation(nameof(BankFeePrice), false, true)]
            public int BankFeeCurrencyId { get; set; }

            [EpplusIgnore]
            [PropertyInfo(Name = "Currency")]
            public string BankFeeCurrencyCode { get; set; }

            /// <summary>
            /// OtherFeeTypeId names the kind of other fee through FabricOtherFeeType. Unlike the
            /// amounts, it has no ValidatorRelation.
            /// </summary>
            [EpplusIgnore]
            [Field(Name = "Other Fee Type", TypeRef = typeof(FabricOtherFeeType))]
            public int OtherFeeTypeId { get; set; }
            [EpplusTableColumn(Order = 35, Header = "Other Fee Type")]
            [PropertyInfo(Name = "Other Fee Type")]
            public string OtherFeeTypeName { get; set; }

            [EpplusTableColumn(Order = 36, Header = "Other Fee")]
            [Field(Name = "Other Fee"), ValidatorRelation(nameof(OtherFeeCurrencyId), true, false)]
            public decimal? OtherFeePrice { get; set; }

            [EpplusIgnore]
            [Field(Name = "Other Fee Currency", TypeRef = typeof(Currency)), ValidatorRelation(nameof(OtherFeePrice), false, true)]
            public int OtherFeeCurrencyId { get; set; }

            [EpplusTableColumn(Order = 37, Header = "Currency")]
            [PropertyInfo(Name = "Currency")]
            public string OtherFeeCurrencyCode { get; set; }

            /// <summary>
            /// The quoted date is required and the expiry date is optional. NumberFormat gives both
            /// exported cells a yyyy-MM-dd display format.
            /// </summary>
            [EpplusTableColumn(Order = 39, Header = "Quoted Date", NumberFormat = "yyyy-MM-dd")]
            [Field(Name = "Quoted Date")]
            [ValidatorRequire]
            public DateTime? PriceQuotedDate { get; set; }

            [EpplusTableColumn(Order = 40, Header = "Expiry Date", NumberFormat = "yyyy-MM-dd")]
            [Field(Name = "Expiry Date")]
            public DateTime? PriceExpiryDate { get; set; }
            /// <summary>
            /// PriceExpired is a settable flag. Expired, by contrast, is recomputed from
            /// PriceExpiryDate on every read, with the same rule as FabricInfo.Expired: a null date
            /// reads as not expired.
            /// </summary>
            [EpplusIgnore]
            [PropertyInfo]
            public bool PriceExpired { get; set; }
            [EpplusIgnore]
            [PropertyInfo]
            public bool Expired => DateTime.Now.Date > PriceExpiryDate;

            [EpplusTableColumn(Order = 9, Header = "Shrinkage (%)")]
            [Field(Name = "Shrinkage (%)")]
            [ValidatorRequire]
            public decimal? Shrinkage { get; set; }

            [EpplusIgnore]
            [Field(TypeRef = typeof(Company))]
            public int CompanyId { get; set; }

            [EpplusIgnore]
            [Field(TypeRef = typeof(Development))]
            public int StyleFabricDevelopmentId { get; set; }

            [EpplusTableColumn(Order = 10, Header = "LT With Greige")]
            [Field(Name = "LT With Greige"), ValidatorRequire]
            public int LeadTimeWithGreigeAvailable { get; set; }

            /// <summary>
            /// Joins the number with the unit label; for example, 14 with Week gives "14 Weeks".
            /// The export instead shows the number and the unit in separate columns, orders 10 and
            /// 11 here and 12 and 13 for the no-greige pair.
            /// </summary>
            [EpplusIgnore]
            [PropertyInfo(Name = "LT With Greige")]
            public string LTWithGreige => $"{this.LeadTimeWithGreigeAvailable} {Singleton<EnumHelper<LeadTimeType, FieldInfoAttribute>>.Inst.GetAttribute(this.LeadTimeWithGreigeType).Name}";

            [EpplusTableColumn(Order = 11, Header = "Unit")]
            [PropertyInfo(Name = "Unit")]
            public string LTWithGreigeType => Singleton<EnumHelper<LeadTimeType, FieldInfoAttribute>>.Inst.GetAttribute(this.LeadTimeWithGreigeType).Name;

            /// <summary>
            /// Each lead-time unit defaults to Day on every new instance. ValidatorRelation2 ties
            /// the unit to its lead-time number.
            /// </summary>
            [EpplusIgnore]
            [Field(Name = "LT With Greige Type")]
            [ValidatorRelation2(nameof(LeadTimeWithGreigeAvailable))]
            public LeadTimeType LeadTimeWithGreigeType { get; set; } = LeadTimeType.Day;

            [EpplusTableColumn(Order = 12, Header = "LT No Greige")]
            [Field(Name = "LT No Greige"), ValidatorRequire]
            public int LeadTimeNoGreige { get; set; }

            [EpplusIgnore]
            [PropertyInfo(Name = "LT No Greige")]
            public string LTNoGreige => $"{this.LeadTimeNoGreige} {Singleton<EnumHelper<LeadTimeType, FieldInfoAttribute>>.Inst.GetAttribute(this.LeadTimeNoGreigeType).Name}";

            [EpplusTableColumn(Order = 13, Header = "Unit")]
            [PropertyInfo(Name = "Unit")]
            public string LTNoGreigeType => Singleton<EnumHelper<LeadTimeType, FieldInfoAttribute>>.Inst.GetAttribute(this.LeadTimeNoGreigeType).Name;

            [EpplusIgnore]
            [Field(Name = "LT No Greige Type")]
            [ValidatorRelation2(nameof(LeadTimeNoGreige))]
            public LeadTimeType LeadTimeNoGreigeType { get; set; } = LeadTimeType.Day;

            /// <summary>
            /// Order 0 makes the supplier's fabric code the first exported column, and it is also
            /// the DataTextField of offers.
            /// </summary>
            [EpplusTableColumn(Order = 0, Header = "Fabric Code (Supplier)")]
            [FieldSearch(Name = "Fabric Code (Supplier)"), DataTextField("Fabric Code (Supplier)")]
            public string FabricSupplierCode { get; set; }

            [EpplusTableColumn(Order = 41, Header = "Activated")]
            [Field(Name = "Activated")]
            public bool Activated { get; set; }

            /// <summary>
            /// These fabric display names are exported at order 2 and orders 15 to 22.
            /// StructureName and FabricTypeName are EpplusIgnore here, and FabricSupplierExcel
            /// re-declares StructureName to export it.
            /// </summary>
            [EpplusTableColumn(Order = 2, Header = "Kind Of Fabric")]
            [PropertyInfo(Name = "Kind Of Fabric")]
            public string KindOfFabricName { get; set; }

            [EpplusTableColumn(Order = 17, Header = "Yarn Composition")]
            [PropertyInfo(Name = "Yarn Composition")]
            public string FabricCompositionName { get; set; }

            [EpplusTableColumn(Order = 16, Header = "Yarn")]
            [PropertyInfo(Name = "Yarn")]
            public string FabricYarnName { get; set; }

            [EpplusTableColumn(Order = 20, Header = "Weight (gms)")]
            [PropertyInfo(Name = "Weight (gms)")]
            public int Weight { get; set; }

            [EpplusTableColumn(Order = 19, Header = "Unit")]
            [PropertyInfo(Name = "Unit")]
            public string UnitName { get; set; }

            [EpplusTableColumn(Order = 15, Header = "Weave Parameter")]
            [PropertyInfo(Name = "Weave Parameter")]
            public string WeaveParameterName { get; set; }

            [EpplusTableColumn(Order = 18, Header = "Color")]
            [PropertyInfo(Name = "Color")]
            public string ColorName { get; set; }

            [EpplusTableColumn(Order = 21, Header = "Hand Feel")]
            [PropertyInfo(Name = "Hand Feel")]
            public string HandFeelName { get; set; }

            [EpplusTableColumn(Order = 22, Header = "Remark")]
            public string Remark { get; set; }

            [EpplusIgnore]
            [PropertyInfo(Name = "Weave Structure")]
            public string StructureName { get; set; }

            [EpplusIgnore]
            [PropertyInfo(Name = "Kind Of Fabric")]
            public string FabricTypeName { get; set; }
        }

        /// <summary>
        /// Stored as a byte, with NA as 0. The FieldInfo names are the labels printed after
        /// lead-time numbers and in the export's unit columns.
        /// </summary>
        public enum LeadTimeType : byte
        {
            [FieldInfo(Name = "N/A")]
            NA = 0,
            [FieldInfo(Name = "Days")]
            Day = 1,
            [FieldInfo(Name = "Weeks")]
            Week = 2,
            [FieldInfo(Name = "Months")]
            Month = 3
        }
        #endregion
    }
}
