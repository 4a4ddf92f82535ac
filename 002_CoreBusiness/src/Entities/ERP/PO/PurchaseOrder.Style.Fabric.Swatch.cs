/*
 * Defines the database entities for a purchase order style's fabric swatches and for the style
 * reference list, plus the enums and attributes that drive their workflow labels. The nested
 * Swatch members expose Key and Name for generic model handling. They gate field updates through
 * FieldUpdateByConditionAttribute subclasses that inspect the model being saved. ForStyle maps one
 * swatch row; its DataSource adds left joins that fill the properties without a Field attribute,
 * and GetDetails runs that source for one style. ForReference maps the styles table, and its Query
 * adds exact-match filters; every status-name getter turns an enum value into text through a
 * shared EnumHelper.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.DataBase.ADOProvider.Sqls;
//using Core.DataBase.ADOProvider.Sqls.Queries;
//using Core.ERP;
//using Core.ERP.Configs;
//using Core.ERP.Configs.Fabric;
using Core.Extensions;
using Core.Utility;
using Core.Utility.Json;
using Core.Web.WebBase.HtmlBuilders;
//using Core.Web.WebBase.Inputs;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder
    {
        public partial class Style
        {
            public partial class Fabric : MainDb.Entity<Fabric>, IModel<int>, IStyleId, IPurchaseOrderId, IOriginalId
            {
                public partial class Swatch : MainDb.EntityAuthor<Swatch>, IStyleId, IPurchaseOrderId, IOriginalId, ICustomerAuditable
                {
                    /// <summary>
                    /// Key aliases StyleFabricSwatchId, so generic code that reads or writes Key
                    /// works on the swatch identity; JsonIgnore keeps the alias out of JSON so the
                    /// id is serialized once.
                    /// </summary>
                    [Newtonsoft.Json.JsonIgnore]
                    public int Key
                    {
                        get
                        {
                            return StyleFabricSwatchId;
                        }
                        set
                        {
                            StyleFabricSwatchId = value;
                        }
                    }

                    /// <summary>
                    /// Name is read-only and returns RequestCode, so anything that shows a model's
                    /// Name shows the request code; it cannot be set through this property.
                    /// </summary>
                    [Newtonsoft.Json.JsonIgnore]
                    public string Name
                    {
                        get
                        {
                            return RequestCode;
                        }
                    }

                    /// <summary>
                    /// FieldDenyUpdate marks OriginalId so that updates do not touch it.
                    /// </summary>
                    [FieldDenyUpdate]
                    public int OriginalId
                    {
                        get; set;
                    }

                    [PropertyInfo(Name = "Work Type")]
                    public WorkTypes WorkType
                    {
                        get; set;
                    }

                    [PropertyInfo(Name = "Work Type")]
                    public string WorkTypeName
                    {
                        get
                        {
                            // Looks up the FieldInfoAttribute on the current WorkType member
                            // through the shared EnumHelper instance and returns its Name; the
                            // result is dereferenced without a null check, so each WorkTypes value
                            // read here must carry FieldInfo.
                            return Singleton<EnumHelper<WorkTypes, FieldInfoAttribute>>.Inst.GetAttribute(WorkType).Name;
                        }
                    }


                    #region DataSource

                    /// <summary>
                    /// Guards fields whose updates depend on the workflow state; the framework
                    /// passes the model being saved to Condition.
                    /// </summary>
                    public class FieldStatusAttribute : FieldUpdateByConditionAttribute
                    {
                        /// <summary>
                        /// Reads State by reflection on the runtime type, so it works for any model
                        /// declaring a State property; the value is unboxed to Style.Status, so
                        /// that property must be of that enum type, and a model without State makes
                        /// GetProperty return null and the read throw.
                        /// </summary>
                        public override bool Condition(ModelBase t)
                        {
                            // Updates to fields marked with this attribute are allowed only while
                            // the swatch (or the board row of BaseForBoard) is in the Waiting state.
                            return (Style.Status)t.GetType().GetProperty(nameof(State)).GetValue(t) == Style.Status.Waiting;
                        }
                    }

                    /// <summary>
                    /// Allows updates to the marked fields only when the swatch points at a
                    /// random-fabric record: a StyleFabricRandomId of 5 passes, while 0 or a
                    /// negative value is refused.
                    /// </summary>
                    public class FieldStyleFabricRandomAttribute : FieldUpdateByConditionAttribute
                    {
                        public override bool Condition(ModelBase t)
                        {
                            // The as-cast gives null for any model that is not a Fabric.Swatch,
                            // and the property read would then throw, so this attribute belongs
                            // only on Swatch members.
                            return (t as Fabric.Swatch).StyleFabricRandomId > 0;
                        }
                    }

                    /// <summary>
                    /// Query source for swatches: StyleFabricId is matched exactly, and NotState
                    /// excludes rows whose State column equals the given status.
                    /// </summary>
                    public class Query : DataSourceAuto<Swatch>
                    {
                        [Where.Equal]
                        public int StyleFabricId
                        {
                            get; set;
                        }

                        /// <summary>
                        /// Field = "State" points the not-equal filter at the State column, because
                        /// the property name NotState is not a column name.
                        /// </summary>
                        [Where.NotEqual(Field = "State")]
                        public Style.Status NotState
                        {
                            get; set;

                        }
                    }

                    #endregion DataSource

                    /// <summary>
                    /// Maps the swatch table row as seen from a style; properties with Field are
                    /// columns, while FabricCode, PartnerName, PartnerCode, FabricNameOfSupplier,
                    /// CutWidth and FabricSupplierCode are set by the joins in
                    /// DataSource.OnBuilding.
                    /// </summary>
                    [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Fabrics.Swatchs]", Name = "Swatch")]
                    public class ForStyle : MainDb.EntityAuthor<ForStyle>, IModelForeign<int, ForStyle>, IEmpty
                    {
                        #region Property

                        /// <summary>
                        /// Identity column; the Key property reads and writes this same value.
                        /// </summary>
                        [FieldIdentity]
                        public int StyleFabricSwatchId
                        {
                            get; set;
                        }

                        [Field]
                        public int StyleFabricId
                        {
                            get; set;
                        }

                        [Field]
                        public int StyleId
                        {
                            get; set;
                        }

                        [Field]
                        public int PurchaseOrderId
                        {
                            get; set;
                        }

                        [Field]
                        public int SentToPurByUserId
                        {
                            get; set;
                        }


                        [Field]
                        public int FabricSupplierId
                        {
                            get; set;
                        }

                        /// <summary>
                        /// Filled from the FabricSupplier join aliased fs in OnBuilding.
                        /// </summary>
                        public string FabricNameOfSupplier
                        {
                            get; set;
                        }

                        [Field]
                        public int FabricId
                        {
                            get; set;
                        }

                        public string FabricCode
                        {
                            get; set;
                        }

                        /// <summary>
                        /// Joins the two codes with a hyphen: FabricCode "F100" and PartnerCode
                        /// "AB" give "F100-AB"; if either fails IsNotNull the result is an empty
                        /// string rather than null.
                        /// </summary>
                        public string FabricCodeBySupplier
                        {
                            get
                            {
                                if (FabricCode.IsNotNull()
                                    && PartnerCode.IsNotNull())
                                    return FabricCode + "-" + PartnerCode;
                                return string.Empty;
                            }
                        }

                        [Field]
                        public int PartnerId
                        {
                            get; set;
                        }

                        public string PartnerName
                        {
                            get; set;
                        }
                        public string PartnerCode
                        {
                            get; set;
                        }

                        [Field]
                        public bool Approved
                        {
                            get; set;
                        }

                        [Field]
                        public bool SentAgain
                        {
                            get; set;
                        }

                        /// <summary>
                        /// Each workflow date here is nullable and uses DateTimeNullConverter, so
                        /// an unset date and a set one pass through the same JSON converter.
                        /// </summary>
                        [Field]
                        [JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? SentCustomerDate
                        {
                            get; set;
                        }

                        [Field]
                        [JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? SentPurDate
                        {
                            get; set;
                        }

                        [Field]
                        [JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? PurSentMerDate
                        {
                            get; set;
                        }


                        [Field]
                        [JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? ExpectReceiveDate
                        {
                            get; set;
                        }

                        [Field]
                        [JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? ReceiveDateOfPur
                        {
                            get; set;
                        }

                        [Field]
                        [JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? CustomerApprovedDate
                        {
                            get; set;
                        }

                        [Field]
                        [JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? CustomerRejectedDate
                        {
                            get; set;
                        }

                        [Field]
                        public string CustomerNote
                        {
                            get; set;
                        }
                        /// <summary>
                        /// CutWidth has no Field attribute; the fsr join fills it from the supplier
                        /// request named by LastApprovedRequestId.
                        /// </summary>
                        [PropertyInfo]
                        public string CutWidth
                        {
                            get; set;
                        }

                        [Field]
                        public int StyleFabricRandomId
                        {
                            get; set;
                        }

                        [Field]
                        public string RemarkOfMer
                        {
                            get; set;
                        }
                        [Field]
                        public string RemarkOfPur
                        {
                            get; set;
                        }
                        [Field]
                        public string PurRejectedReason
                        {
                            get; set;
                        }

                        [Field]
                        public int CompanyId
                        {
                            get; set;
                        }

                        /// <summary>
                        /// The Style.Status workflow value; StateName below turns it into a label.
                        /// </summary>
                        [Field]
                        public Style.Status State
                        {
                            get; set;
                        }

                        public string StateName
                        {
                            get
                            {
                                // Returns the Name of the StatusAttribute on the current State, or
                                // null through the null-conditional when that member carries no
                                // StatusAttribute.
                                return Singleton<EnumHelper<Status, StatusAttribute>>.Inst.GetAttribute(State)?.Name;
                            }
                        }

                        [Field]
                        public Style.CustomerState CustomerStatus
                        {
                            get; set;
                        }

                        public string CustomerStateName
                        {
                            get
                            {
                                // Same lookup for CustomerStatus using FieldInfoAttribute; yields
                                // null when the member has no such attribute.
                                return Singleton<EnumHelper<CustomerState, FieldInfoAttribute>>.Inst.GetAttribute(CustomerStatus)?.Name;
                            }
                        }

                        #endregion Property

                        #region IModelForeign
                        /// <summary>
                        /// KeyForeign aliases StyleId, so IModelForeign consumers tie these rows to
                        /// their parent style.
                        /// </summary>
                        [JsonIgnore]
                        public int KeyForeign
                        {
                            get
                            {
                                return this.StyleId;
                            }
                            set
                            {
                                this.StyleId = value;
                            }
                        }
                        #endregion IModelForeign

                        #region IView

                        /// <summary>
                        /// Số thứ tự
                        /// </summary>
                        [Field]
                        public int Stt
                        {
                            get; set;
                        }

                        public bool Editted
                        {
                            get; set;
                        }
                        #endregion IView

                        #region IEmpty

                        /// <summary>
                        /// Key aliases the identity, so generic code addresses a row by
                        /// StyleFabricSwatchId.
                        /// </summary>
                        [Newtonsoft.Json.JsonIgnore]
                        public int Key
                        {
                            get
                            {
                                return StyleFabricSwatchId;
                            }
                            set
                            {
                                StyleFabricSwatchId = value;
                            }
                        }

                        /// <summary>
                        /// True only when supplier, fabric, sent-to-purchasing date and expected
                        /// receive date are all unset; a row with FabricId 12 and everything else
                        /// unset is not empty, and remarks, partner or state are not checked.
                        /// </summary>
                        [Newtonsoft.Json.JsonIgnore]
                        public bool IsEmpty
                        {
                            get
                            {
                                return this.FabricSupplierId == 0
                                    && this.FabricId == 0
                                    && SentPurDate == null
                                    && ExpectReceiveDate == null;
                            }
                        }
                        #endregion IEmpty

                        /// <summary>
                        /// FieldDenyUpdate marks MustDeveloped so that updates do not touch it.
                        /// </summary>
                        [FieldDenyUpdate]
                        public bool MustDeveloped
                        {
                            get; set;
                        }

                        [Field]
                        public int Version
                        {
                            get;
                            set;
                        }

                        [Field(Name = "Request#")]
                        public string RequestCode
                        {
                            get; set;
                        }

                        [Field]
                        public int RandomId
                        {
                            get; set;
                        }

                        /// <summary>
                        /// Set by the join on RecommendFabricSupplierId, so it holds the
                        /// recommended supplier's code, not the code of FabricSupplierId.
                        /// </summary>
                        public string FabricSupplierCode
                        {
                            get; set;
                        }

                        /// <summary>
                        /// Nullable, so a swatch may have no recommended supplier; the left join
                        /// then finds no match and FabricSupplierCode stays unset.
                        /// </summary>
                        [Field]
                        public int? RecommendFabricSupplierId
                        {
                            get; set;
                        }

                        #region Function

                        /// <summary>
                        /// Builds a DataSource with only StyleId set to key and returns its rows
                        /// with the joined fields filled; the instance's own values are not read,
                        /// so any ForStyle object can call it.
                        /// </summary>
                        public List<Fabric.Swatch.ForStyle> GetDetails(int key)
                        {
                            var ds = new DataSource() { StyleId = key };
                            return ds.PrepairAndGet();
                        }

                        #endregion  

                        #region Datasource

                        /// <summary>
                        /// Data source for ForStyle rows: StyleId and StyleFabricId are exact-match
                        /// filters, and OnBuilding adds the joins for the display-only properties.
                        /// </summary>
                        public class DataSource : DataSourceAuto<ForStyle>
                        {
                            [Where.Equal]
                            public int StyleId
                            {
                                get; set;
                            }

                            [Where.Equal]
                            public int StyleFabricId
                            {
                                get; set;
                            }

                            /// <summary>
                            /// All joins are left joins, so a swatch row is kept even when its
                            /// fabric, partner or supplier record is missing; only the matching
                            /// display properties stay unset.
                            /// </summary>
                            protected override void OnBuilding()
                            {
                                // The fabric config's Code fills FabricCode.
                                JoinLeft<Configs.Fabric>().Get(f => f.Code, 
                                    e => e.FabricCode, false);
                                // Partner Name and Code fill PartnerName and PartnerCode, which
                                // FabricCodeBySupplier later combines.
                                JoinLeft<Partner>().Get(f => f.Name, e => e.PartnerName, false)
                                    .Get(f => f.Code, e => e.PartnerCode, false);
                                // The fs alias keeps this FabricSupplier join apart from the later
                                // recommended-supplier join on the same table, and the next join
                                // refers to it by that alias.
                                JoinLeft<Configs.Fabric.FabricSupplier>("fs").Get(fs=>fs.Name, e=>e.FabricNameOfSupplier, false);
                                // Joins FabricSupplierRequest through fs.LastApprovedRequestId;
                                // Gets copies CutWidth into the property of the same name, and a
                                // supplier with no matching request leaves it unset.
                                JoinLeft<Configs.Fabric.FabricSupplierRequest, Configs.Fabric.FabricSupplier>("fsr", fs=>fs.LastApprovedRequestId)
                                    .Gets(fsr => fsr.CutWidth);
                                // Second FabricSupplier join, keyed by RecommendFabricSupplierId
                                // and not by FabricSupplierId; a null id matches nothing.
                                JoinLeft<Configs.Fabric.FabricSupplier>(e => e.RecommendFabricSupplierId)
                                    .Gets(e=>e.FabricSupplierCode);
                            }
                        }

                        #endregion
                    }
                }

                /// <summary>
                /// Each action's byte equals the PurchasingStates member it moves to, so an action
                /// casts straight to its target state: ToProcess is 16, the same as Done.
                /// </summary>
                public enum FlowAction : byte
                {
                    /// <summary>
                    /// ChangeToState repeats the target that the enum value already encodes, so
                    /// both must change together.
                    /// </summary>
                    [FlowAction(Name = "Gửi duyệt", ChangeToState = PurchasingStates.SentToMer, ConfirmMessage = "UA_4")]
                    SentToMer = (byte)PurchasingStates.SentToMer,

                    [FlowAction(Name = "Xác nhận", ChangeToState = PurchasingStates.Done, ConfirmMessage = "UA_5")]
                    ToProcess = (byte)PurchasingStates.Done,
                }

                /// <summary>
                /// The values 2, 8 and 16 are distinct single bits, and FlowAction depends on
                /// SentToMer being 8 and Done being 16.
                /// </summary>
                public enum PurchasingStates : byte
                {
                    /// <summary>
                    /// None = 0 is the default for an unset byte field and shows as the unknown
                    /// label.
                    /// </summary>
                    [FieldInfo(Name = "-- Unknown --")]
                    None = 0,
                    [FieldInfo(Name = "Purchasing")]
                    Purchasing = 2,
                    [FieldInfo(Name = "Sent2Mer")]
                    SentToMer = 8,
                    [FieldInfo(Name = "Done")]
                    Done = 16
                }

                public enum RequestTypes : byte
                {
                    /// <summary>
                    /// None = 0 is the unset default and is labelled as a placeholder prompt.
                    /// </summary>
                    [FieldInfo(Name = "-- Request Type --")]
                    None = 0,
                    [FieldInfo(Name = "Swatch")]
                    Swatch = 1,
                    [FieldInfo(Name = "Development")]
                    Development = 2
                }
            }
            

            /// <summary>
            /// Status label attribute that also carries background colours; ForStyle.StateName
            /// reads its Name through EnumHelper.
            /// </summary>
            public class StatusAttribute : FieldInfoAttribute 
            { 
                public string BgColor
                {
                    get;set;
                }

                public string BgColorHex
                {
                    get; set;
                }
            }
            /// <summary>
            /// These separate attribute types let the same Style.Status values carry different
            /// labels per use; PurStatusName reads the StatusForSwatch labels.
            /// </summary>
            public class StatusForSwatchAttribute : FieldInfoAttribute { }
            public class StatusInputForSwatchAttribute : FieldInfoAttribute { }

            [TableInfo(TableName = "[ERP.PurchaseOrders.Styles]")]
            public partial class ForReference : MainDb.Entity<ForReference>, IModel<int>, IStyleId, IPurchaseOrderId
            {

                #region Property

                /// <summary>
                /// StyleId is the identity column, and Key reads and writes it.
                /// </summary>
                [FieldIdentity]
                [Key]
                [DataValueField0]
                public int StyleId
                {
                    get; set;
                }

                [Field]
                public int PurchaseOrderId
                {
                    get; set;
                }

                /// <summary>
                /// Row is labelled Stt, a sequence number for display.
                /// </summary>
                [PropertyInfo(Name = "Stt")]
                public int Row
                {
                    get; set;
                }

                /// <summary>
                /// Length validators cap SkuNo and StyleNoInternal at 200 characters and StyleName
                /// at 300.
                /// </summary>
                [FieldSearch(Name = "SKU#")]
                [ValidatorLength(Max = 200)]
                public string SkuNo
                {
                    get; set;
                }

                [FieldSearch(Name = "Style Name")]
                [ValidatorLength(Max = 300)]
                public string StyleName
                {
                    get; set;
                }

                [FieldSearch(Name = "Style#")]
                [ValidatorLength(Max = 200)]
                public string StyleNoInternal
                {
                    get; set;
                }

                /// <summary>
                /// TypeRef ties ColorId to Color; ColorNameCode carries the display text.
                /// </summary>
                [Field(TypeRef = typeof(Color), Name = "Color")]
                public int ColorId
                {
                    get; set;
                }

                [PropertyInfo(Name = "Color")]
                public string ColorNameCode
                {
                    get; set;
                }

                [Field(TypeRef = typeof(SizeType), Name = "SizeType")]
                public int SizeTypeId
                {
                    get; set;
                }

                [PropertyInfo(Name = "Size Type")]
                public string SizeTypeNameCode
                {
                    get; set;
                }

                [Field(TypeRef = typeof(StyleCategory), Name = "Product Type")]
                public int StyleCategoryId
                {
                    get; set;
                }

                [PropertyInfo(Name = "Product Type")]
                public string StyleCategoryName
                {
                    get; set;
                }

                [PropertyInfo(Name = "Order# (Internal)")]
                public string POCode
                {
                    get; set;
                }

                [Field(Name = "Customer")]
                public int PartnerId
                {
                    get; set;
                }

                [PropertyInfo(Name = "Customer")]
                public string PartnerName
                {
                    get; set;
                }

                [Field(Name = "Season")]
                public int SeasonId
                {
                    get; set;
                }

                [PropertyInfo(Name = "Season")]
                public string SeasonCode
                {
                    get; set;
                }

                /// <summary>
                /// FieldDenyUpdate marks DropId so that updates do not touch it; DropCode carries
                /// its display text.
                /// </summary>
                [FieldDenyUpdate]
                public int DropId
                {
                    get; set;
                }

                [PropertyInfo(Name = "Drop")]
                public string DropCode
                {
                    get; set;
                }

                [PropertyInfo(Name = "Pantone")]
                public string Pantone
                {
                    get; set;
                }

                [PropertyInfo(Name = "Fabric Type")]
                public int FabricTypeId
                {
                    get; set;
                }

                [PropertyInfo(Name = "Fabric Type")]
                public string FabricTypeName
                {
                    get; set;
                }

                [PropertyInfo]
                public int StyleFabricId
                {
                    get; set;
                }

                [PropertyInfo]
                public int StyleFabricLabDipId
                {
                    get; set;
                }

                [PropertyInfo(Name = "L/D Option")]
                public string ShadeBandName
                {
                    get; set;
                }    

                [PropertyInfo(Name = "L/D Code")]
                public string PantoneOfSupplier
                {
                    get; set;
                }

                [PropertyInfo(Name = "Swatch Approved Date")]
                [Newtonsoft.Json.JsonConverter(typeof(DateTimeNullConverter))]
                public DateTime? SwatchApprovedDate
                {
                    get; set;
                }

                [PropertyInfo(Name = "Labdip Approved Date")]
                [Newtonsoft.Json.JsonConverter(typeof(DateTimeNullConverter))]
                public DateTime? LabDipApprovedDate
                {
                    get; set;
                }

                [PropertyInfo(Name = "Pur Status")]
                public Style.Status PurStatus
                {
                    get; set;
                }

                /// <summary>
                /// Uses StatusForSwatchAttribute rather than StatusAttribute, so the label for a
                /// value can differ from ForStyle.StateName; yields null when the member has no
                /// such attribute.
                /// </summary>
                [PropertyInfo(Name = "Pur Status")]
                public string PurStatusName
                {
                    get
                    {
                        return Singleton<EnumHelper<Style.Status, Style.StatusForSwatchAttribute>>.Inst.GetAttribute(PurStatus)?.Name;
                    }
                }
                #endregion

                #region IEmpty

                /// <summary>
                /// Key aliases StyleId for generic model code.
                /// </summary>
                [Newtonsoft.Json.JsonIgnore]
                public int Key
                {
                    get
                    {
                        return StyleId;
                    }

                    set
                    {
                        StyleId = value;
                    }
                }
                #endregion

                #region Query

                public partial class Query : DataSourceAuto<ForReference>.ForCompany
                {
                    /// <summary>
                    /// {0} takes the company id and {1} the list for the IN clause on
                    /// CustomerStatus; ROW_NUMBER partitioned by StyleFabricId and ordered by
                    /// SentPurDate descending numbers each fabric's lab dips, so of two lab dips of
                    /// one fabric the later-sent gets Row 1 and the earlier Row 2.
                    /// </summary>
                    private const string ViewLabdip = @"SELECT StyleFabricId, StyleFabricLabDipId, PantoneOfSupplier, ShadebandId, State, 
                                                                ROW_NUMBER() OVER (PARTITION BY StyleFabricId ORDER BY SentPurDate DESC) Row 
                                                        FROM [ERP.PurchaseOrders.Styles.Fabrics.LabDips] 
                                                        WHERE CompanyId = {0} " +
                                                         " AND CustomerStatus IN ({1})";
                    #region Where
                    /// <summary>
                    /// Each Where.Equal property adds an exact-match filter on the column of the
                    /// same name.
                    /// </summary>
                    [Where.Equal]
                    public int PurchaseOrderId
                    {
                        get; set;
                    }

                    [Where.Equal]
                    public int ColorId
                    {
                        get; set;
                    }

                    [Where.Equal]
                    public int SizeTypeId
                    {
                        get; set;
                    }

                    [Where.Equal]
                    public int StyleCategoryId
                    {
                        get; set;
                    }

                    [Where.Equal]
                    public int PartnerId
                    {
                        get; set;
                    }

                    [Where.Equal]
                    public int StyleId
                    {
                        get; set;
                    }

                    [Where.Equal]
                    public int SeasonId
                    {
                        get; set;
                    }

                    /// <summary>
                    /// Alias "fb" points this filter at the table aliased fb instead of the styles
                    /// table.
                    /// </summary>
                    [Where.Equal(Alias = "fb")]
                    public int FabricTypeId
                    {
                        get; set;
                    }

                    /// <summary>
                    /// Alias "fl" with Field = "State" makes PurStatus filter the State column of
                    /// the table aliased fl, since there is no PurStatus column to match.
                    /// </summary>
                    [Where.Equal(Alias = "fl", Field = "State")]
                    public Style.Status PurStatus
                    {
                        get; set;
                    }

                    #endregion
                }

                #endregion
            }
        }
    }
}
