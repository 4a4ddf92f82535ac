/*
 * Describes the trim swatch requests of a purchase-order style as database models. Swatch is the
 * full record, whose readable names and codes sit beside the ids. ForProcess and ForStyle both map
 * the swatch table: ForProcess as a narrow view of its status, customer and date columns, ForStyle
 * as the detail row for a style, loaded with joined trim, partner and supplier data. Two condition
 * attributes decide, per model, whether the State column and the StyleTrimRandomId column take
 * part in a save. Query and DataSource classes declare their filters as attributed properties, and
 * ForStyle.DataSource adds the left joins that fill ForStyle's lookup names.
 */
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Utility;
using Core.Utility.Json;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Web;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder : BasePurchaseOrder<PurchaseOrder>
    {
        public partial class Style : BaseStyle<Style>
        {
            public partial class Trim : MainDb.Entity<Trim>
            {
                public partial class Swatch : MainDb.EntityAuthor<Swatch>
                {
                    /// <summary>
                    /// Carries only a PropertyInfo caption and no Field attribute, like the other
                    /// name and code properties here. In ForStyle the same value is filled from the
                    /// left join on the trim config.
                    /// </summary>
                    [Core.Attributes.PropertyInfo(Name = "Trim Code")]
                    public string TrimCode { get; set; }

                    /// <summary>
                    /// The supplier-trim id column is captioned "Trim Name", the same caption
                    /// TrimNameOfSupplier carries below, so the id and its readable name share one
                    /// label.
                    /// </summary>
                    [Core.DataBase.ADOProvider.Attributes.Field(Name = "Trim Name")]
                    public int TrimSupplierId { get; set; }

                    [Core.Attributes.PropertyInfo(Name = "Trim Name")]
                    public string TrimNameOfSupplier { get; set; }

                    /// <summary>
                    /// PartnerId, PartnerName and PartnerCode all carry the caption "Supplier".
                    /// Only PartnerId has a Field attribute; the name and code are PropertyInfo
                    /// values.
                    /// </summary>
                    [Core.DataBase.ADOProvider.Attributes.Field(Name = "Supplier")]
                    public int PartnerId { get; set; }

                    [Core.Attributes.PropertyInfo(Name = "Supplier")]
                    public string PartnerName { get; set; }

                    [Core.Attributes.PropertyInfo(Name = "Supplier")]
                    public string PartnerCode { get; set; }

                    /// <summary>
                    /// Built only when both TrimCode and PartnerCode pass IsNotNull. For example,
                    /// TrimCode "BT01" and PartnerCode "ABC" give "BT01-ABC". If either is missing
                    /// the result is string.Empty, never a half-built code.
                    /// </summary>
                    [Core.Attributes.PropertyInfo(Name = "Trim Code (Supplier)")]
                    public string TrimCodeBySupplier => TrimCode.IsNotNull() && PartnerCode.IsNotNull() ? TrimCode + "-" + PartnerCode : string.Empty;

                    /// <summary>
                    /// The kind and type ids carry PropertyInfo captions only, and each shares its
                    /// caption with the matching name property.
                    /// </summary>
                    [Core.Attributes.PropertyInfo(Name = "Kind Of Trim")]
                    public int KindOfTrimId { get; set; }

                    [Core.Attributes.PropertyInfo(Name = "Kind Of Trim")]
                    public string KindOfTrimName { get; set; }

                    [Core.Attributes.PropertyInfo(Name = "Type Of Trim")]
                    public int TypeOfTrimId { get; set; }

                    [Core.Attributes.PropertyInfo(Name = "Type Of Trim")]
                    public string TypeOfTrimName { get; set; }

                    [Core.Attributes.PropertyInfo(Name = "Trim Composition")]
                    public string TrimCompositionName { get; set; }

                    /// <summary>
                    /// SentPurDate is paired with SentToPurByUserId and SentToPurByUserName, and
                    /// PurSentMerDate with SentToMerByUserId and SentToMerByUserName. Each pair is
                    /// a date plus the User who acted.
                    /// </summary>
                    [Core.DataBase.ADOProvider.Attributes.Field(Name = "Sent Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? SentPurDate { get; set; }

                    /// <summary>
                    /// Nullable, and typed to User through TypeRef, so a swatch that has not been
                    /// sent can hold no sender id.
                    /// </summary>
                    [Core.DataBase.ADOProvider.Attributes.Field(Name = "Sent By", TypeRef = typeof(User))]
                    public int? SentToPurByUserId { get; set; }

                    [Core.Attributes.PropertyInfo(Name = "Sent By")]
                    public string SentToPurByUserName { get; set; }

                    [Core.DataBase.ADOProvider.Attributes.Field(Name = "Response Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? PurSentMerDate { get; set; }

                    [Core.DataBase.ADOProvider.Attributes.Field(Name = "Response By", TypeRef = typeof(User))]
                    public int? SentToMerByUserId { get; set; }

                    [Core.Attributes.PropertyInfo(Name = "Response By")]
                    public string SentToMerByUserName { get; set; }

                    [Core.DataBase.ADOProvider.Attributes.Field(Name = "Sent Customer")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? SentCustomerDate { get; set; }

                    [Core.DataBase.ADOProvider.Attributes.Field(Name = "Expect Receive")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? ExpectReceiveDate { get; set; }

                    /// <summary>
                    /// The received and customer approved, rejected and canceled columns use
                    /// FieldDenyUpdate rather than Field. ReceivedByUserId is a plain int here,
                    /// while the sent and response user ids are nullable.
                    /// </summary>
                    [Core.DataBase.ADOProvider.Attributes.FieldDenyUpdate(Name = "Received Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? ReceiveDateOfPur { get; set; }

                    [Core.DataBase.ADOProvider.Attributes.FieldDenyUpdate(Name = "Received By", TypeRef = typeof(User))]
                    public int ReceivedByUserId { get; set; }

                    [Core.Attributes.PropertyInfo(Name = "Received By")]
                    public string ReceivedByUserName { get; set; }

                    [Core.DataBase.ADOProvider.Attributes.FieldDenyUpdate(Name = "Customer Approved Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? CustomerApprovedDate { get; set; }

                    [Core.DataBase.ADOProvider.Attributes.FieldDenyUpdate(Name = "Customer Rejected Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? CustomerRejectedDate { get; set; }

                    /// <summary>
                    /// Unlike the other dates in Swatch, CustomerCanceledDate has no JsonConverter
                    /// attribute, so it is serialized with the default date handling.
                    /// </summary>
                    [Core.DataBase.ADOProvider.Attributes.FieldDenyUpdate(Name = "Customer Canceled Date")]
                    public DateTime? CustomerCanceledDate { get; set; }

                    [Core.DataBase.ADOProvider.Attributes.Field(Name = "Customer Comment")]
                    public string CustomerNote { get; set; }

                    /// <summary>
                    /// RemarkOfMer and RemarkOfPur are validated to at most 500 characters each.
                    /// PurRejectedReason below allows at most 300.
                    /// </summary>
                    [Core.DataBase.ADOProvider.Attributes.Field(Name = "Remark Of Mer")]
                    [Core.Attributes.Validators.ValidatorLength(Max = 500)]
                    public string RemarkOfMer { get; set; }

                    [Core.DataBase.ADOProvider.Attributes.Field(Name = "Remark Of Pur")]
                    [Core.Attributes.Validators.ValidatorLength(Max = 500)]
                    public string RemarkOfPur { get; set; }

                    [Core.DataBase.ADOProvider.Attributes.Field]
                    public bool SentAgain { get; set; }

                    /// <summary>
                    /// Version uses FieldDenyUpdate on Swatch, while ForStyle maps the same name
                    /// with a plain Field attribute.
                    /// </summary>
                    [Core.DataBase.ADOProvider.Attributes.FieldDenyUpdate]
                    public int Version { get; set; }

                    [Core.DataBase.ADOProvider.Attributes.Field]
                    public int RandomId { get; set; }

                    [Core.DataBase.ADOProvider.Attributes.Field(Name = "Reason Rejected")]
                    [Core.Attributes.Validators.ValidatorLength(Max = 300)]
                    public string PurRejectedReason { get; set; }

                    /// <summary>
                    /// State is written under FieldStatusAttribute's condition, with TypeRef tying
                    /// the column to the Style.Status enum.
                    /// </summary>
                    [FieldStatus(TypeRef = typeof(Style.Status))]
                    public Style.Status State { get; set; }

                    /// <summary>
                    /// StateName looks up the StatusAttribute on the current State through the
                    /// singleton EnumHelper. The ?. makes it null when no attribute is found for
                    /// the value.
                    /// </summary>
                    [Core.Attributes.PropertyInfo(Name = "Status")]
                    public string StateName => Core.Utility.Singleton<Core.Utility.EnumHelper<Style.Status, Style.StatusAttribute>>.Inst.GetAttribute(State)?.Name;

                    [Core.DataBase.ADOProvider.Attributes.Field(Name = "Customer Status", TypeRef = typeof(Style.CustomerState))]
                    public Style.CustomerState CustomerStatus { get; set; }

                    /// <summary>
                    /// CustomerStatusName reads the FieldInfoAttribute of CustomerStatus the same
                    /// way, and also gives null when no attribute is found.
                    /// </summary>
                    [Core.Attributes.PropertyInfo(Name = "Customer Status")]
                    public string CustomerStatusName => Core.Utility.Singleton<Core.Utility.EnumHelper<Style.CustomerState, Core.Attributes.FieldInfoAttribute>>.Inst.GetAttribute(CustomerStatus)?.Name;

                    /// <summary>
                    /// Although named as an id, SwatchWorkTypeId is typed as the Style.SwitchTypes
                    /// enum and captioned "Switch Type".
                    /// </summary>
                    [Core.DataBase.ADOProvider.Attributes.Field(Name = "Switch Type", TypeRef = typeof(Style.SwitchTypes))]
                    public Style.SwitchTypes SwatchWorkTypeId { get; set; }

                    [Core.DataBase.ADOProvider.Attributes.Field]
                    public int RecommendationTrimSupplierId { get; set; }

                    [Core.DataBase.ADOProvider.Attributes.Field]
                    public int CompanyId { get; set; }

                    /// <summary>
                    /// Included in a save only when FieldStyleTrimRandomAttribute's condition
                    /// holds, that is, when the value is above zero.
                    /// </summary>
                    [FieldStyleTrimRandom]
                    public int StyleTrimRandomId { get; set; }

                    /// <summary>
                    /// Key reads and writes StyleTrimSwatchId directly, so setting Key changes the
                    /// identity value. It is hidden from JSON so the id is not serialized twice.
                    /// </summary>
                    [Newtonsoft.Json.JsonIgnore]
                    public int Key { get => this.StyleTrimSwatchId; set => this.StyleTrimSwatchId = value; }

                    /// <summary>
                    /// Name is read-only and returns RequestCode.
                    /// </summary>
                    [Newtonsoft.Json.JsonIgnore]
                    public string Name => RequestCode;

                    [Core.Attributes.PropertyInfo(Name = "Work Type")]
                    public WorkTypes WorkType { get; set; }

                    /// <summary>
                    /// Unlike StateName, it reads .Name straight off GetAttribute's result with no
                    /// null check. GetAttribute must therefore return an attribute for the current
                    /// WorkType.
                    /// </summary>
                    [Core.Attributes.PropertyInfo(Name = "Work Type")]
                    public string WorkTypeName => Core.Utility.Singleton<Core.Utility.EnumHelper<WorkTypes, Core.Attributes.FieldInfoAttribute>>.Inst.GetAttribute(WorkType).Name;

                    #region Load
                    /// <summary>
                    /// Used by both Swatch.State and ForProcess.State. It reads State through
                    /// reflection rather than a cast to one model, so the model it is given must
                    /// expose a public State property of type Style.Status.
                    /// </summary>
                    public class FieldStatusAttribute : FieldUpdateByConditionAttribute
                    {
                        public override bool Condition(ModelBase t)
                        {
                            // The status column is written only while the swatch is still
                            // Waiting. Once it has moved past Waiting, a save leaves State
                            // untouched. State is read from the model it is on (Swatch or ForProcess).
                            return (Style.Status)t.GetType().GetProperty(nameof(State)).GetValue(t) == Style.Status.Waiting;
                        }
                    }

                    /// <summary>
                    /// Decides whether StyleTrimRandomId is part of a save. The model is cast with
                    /// 'as Swatch', so the attribute is meant for Swatch properties only.
                    /// </summary>
                    public class FieldStyleTrimRandomAttribute : FieldUpdateByConditionAttribute
                    {
                        public override bool Condition(ModelBase t)
                        {
                            // A StyleTrimRandomId of 0 or below returns false and the column is
                            // left out; a value such as 7 returns true.
                            return (t as Swatch).StyleTrimRandomId > 0;
                        }
                    }

                    #endregion

                    #region Query
                    /// <summary>
                    /// Filters swatches to one StyleTrimId and excludes rows whose State column
                    /// equals NotState.
                    /// </summary>
                    public class Query : DataSourceAuto<Swatch>
                    {
                        [Core.Business.Services.Where.Equal]
                        public int StyleTrimId { get; set; }

                        /// <summary>
                        /// Field = "State" points this filter at the State column, since the
                        /// property name NotState does not match any column.
                        /// </summary>
                        [Core.Business.Services.Where.NotEqual(Field = "State")]
                        public Style.Status NotState { get; set; }
                    }

                    #endregion

                    #region Process
                    /// <summary>
                    /// Maps the same table as ForStyle but exposes only the identity, StyleId,
                    /// State, CustomerStatus and four date columns.
                    /// </summary>
                    [Core.DataBase.ADOProvider.Attributes.TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Trims.Swatch]", Name = "Process Trim Swatch")]
                    public class ForProcess : EntityAuthor<ForProcess>
                    {

                        [Core.DataBase.ADOProvider.Attributes.FieldIdentity, Core.Web.WebBase.HtmlBuilders.DataValueField0]
                        public int StyleTrimSwatchId { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public int StyleId { get; set; }

                        /// <summary>
                        /// State keeps the same conditional write rule as Swatch.State, because
                        /// FieldStatusAttribute reads State by reflection from whichever model it
                        /// is on.
                        /// </summary>
                        [FieldStatus]
                        public Style.Status State { get; set; }

                        /// <summary>
                        /// CustomerStatus and the dates below carry plain Field attributes, without
                        /// the conditional check that applies to State.
                        /// </summary>
                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public Style.CustomerState CustomerStatus { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public DateTime? CustomerApprovedDate { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public DateTime? SentCustomerDate { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public DateTime? PurSentMerDate { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public DateTime? CustomerCanceledDate { get; set; }

                        /// <summary>
                        /// Selects ForProcess rows by equality on both StyleId and CustomerStatus.
                        /// </summary>
                        public class Query : DataSourceAuto<ForProcess>
                        {
                            [Core.Business.Services.Where.Equal]
                            public int StyleId { get; set; }

                            [Core.Business.Services.Where.Equal]
                            public Style.CustomerState CustomerStatus { get; set; }
                        }
                    }
                    #endregion

                    #region For detail style ready PDM
                    /// <summary>
                    /// ForStyle is a detail row keyed to its parent style: IModelForeign uses
                    /// StyleId as the foreign key and StyleTrimSwatchId as the key. Its lookup
                    /// names are filled by DataSource's joins.
                    /// </summary>
                    [Core.DataBase.ADOProvider.Attributes.TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Trims.Swatch]", Name = "Swatch")]
                    public class ForStyle : EntityAuthor<ForStyle>, IModelForeign<int, ForStyle>
                    {
                        [Core.DataBase.ADOProvider.Attributes.Field(Name = "Request#")]
                        public string RequestCode { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.FieldIdentity]
                        public int StyleTrimSwatchId { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public int StyleTrimId { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public int StyleId { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public int PurchaseOrderId { get; set; }

                        /// <summary>
                        /// A plain int here, while Swatch.SentToPurByUserId is nullable.
                        /// </summary>
                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public int SentToPurByUserId { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public int TrimSupplierId { get; set; }

                        [Core.Attributes.PropertyInfo]
                        public string TrimNameOfSupplier { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field(Name = "Trim Dimension")]
                        public string Dimension { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public int TrimId { get; set; }

                        [Core.Attributes.PropertyInfo]
                        public string TrimCode { get; set; }

                        /// <summary>
                        /// Uses the same rule as Swatch.TrimCodeBySupplier. Because TrimCode and
                        /// PartnerCode come from left joins, a row with no matching trim or partner
                        /// gets string.Empty.
                        /// </summary>
                        [Core.Attributes.PropertyInfo]
                        public string TrimCodeBySupplier => TrimCode.IsNotNull() && PartnerCode.IsNotNull() ? TrimCode + "-" + PartnerCode : string.Empty;

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public int PartnerId { get; set; }

                        [Core.Attributes.PropertyInfo]
                        public string PartnerName { get; set; }

                        [Core.Attributes.PropertyInfo]
                        public string PartnerCode { get; set; }

                        [Core.Attributes.PropertyInfo(Name = "Kind Of Trim")]
                        public int KindOfTrimId { get; set; }

                        [Core.Attributes.PropertyInfo(Name = "Kind Of Trim")]
                        public string KindOfTrimName { get; set; }

                        [Core.Attributes.PropertyInfo(Name = "Type Of Trim")]
                        public int TypeOfTrimId { get; set; }

                        [Core.Attributes.PropertyInfo(Name = "Type Of Trim")]
                        public string TypeOfTrimName { get; set; }

                        [Core.Attributes.PropertyInfo(Name = "Trim Composition")]
                        public string TrimCompositionName { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public bool Approved { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public bool SentAgain { get; set; }

                        /// <summary>
                        /// SentCustomerDate, CustomerApprovedDate and CustomerRejectedDate use
                        /// DateNullConverter. The sent, response, expected and received dates use
                        /// DateTimeNullConverter.
                        /// </summary>
                        [Core.DataBase.ADOProvider.Attributes.Field]
                        [JsonConverter(typeof(DateNullConverter))]
                        public DateTime? SentCustomerDate { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        [JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? SentPurDate { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        [JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? PurSentMerDate { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        [JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? ExpectReceiveDate { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        [JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? ReceiveDateOfPur { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        [JsonConverter(typeof(DateNullConverter))]
                        public DateTime? CustomerApprovedDate { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        [JsonConverter(typeof(DateNullConverter))]
                        public DateTime? CustomerRejectedDate { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public string CustomerNote { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public string RemarkOfMer { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public string RemarkOfPur { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public string PurRejectedReason { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public int CompanyId { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public int StyleTrimRandomId { get; set; }

                        /// <summary>
                        /// Here State is a plain Field, without the FieldStatus condition that
                        /// Swatch and ForProcess put on it.
                        /// </summary>
                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public Style.Status State { get; set; }

                        /// <summary>
                        /// StateName and CustomerStateName below have no attribute of their own.
                        /// Each gives null when the enum value carries no matching attribute.
                        /// </summary>
                        public string StateName => Core.Utility.Singleton<Core.Utility.EnumHelper<Style.Status, Style.StatusAttribute>>.Inst.GetAttribute(State)?.Name;

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public Style.CustomerState CustomerStatus { get; set; }

                        public string CustomerStateName => Core.Utility.Singleton<Core.Utility.EnumHelper<Style.CustomerState, Core.Attributes.FieldInfoAttribute>>.Inst.GetAttribute(CustomerStatus)?.Name;

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public int RecommendationTrimSupplierId { get; set; }

                        [Core.Attributes.PropertyInfo]
                        public string RecommendationTrimOfSupplier { get; set; }

                        /// <summary>
                        /// KeyForeign maps onto StyleId, the value GetDetails filters on, and Key
                        /// maps onto StyleTrimSwatchId. Both are kept out of JSON.
                        /// </summary>
                        [Newtonsoft.Json.JsonIgnore]
                        public int KeyForeign { get => this.StyleId; set => this.StyleId = value; }

                        [Newtonsoft.Json.JsonIgnore]
                        public int Key { get => this.StyleTrimSwatchId; set => this.StyleTrimSwatchId = value; }

                        /// <summary>
                        /// True only when none of the four values has been filled: no trim
                        /// supplier, no trim, no sent date and no expected receive date.
                        /// </summary>
                        [Newtonsoft.Json.JsonIgnore]
                        public bool IsEmpty {
                            get
                            {
                                // For example, TrimSupplierId 0, TrimId 0 and both dates null give
                                // true. Setting TrimId to 12 alone makes it false.
                                return (TrimSupplierId == 0 && TrimId == 0 && !SentPurDate.HasValue && !ExpectReceiveDate.HasValue);
                            }

                        }

                        /// <summary>
                        /// MustDeveloped uses FieldDenyUpdate, unlike the plain Field columns
                        /// around it.
                        /// </summary>
                        [Core.DataBase.ADOProvider.Attributes.FieldDenyUpdate]
                        public bool MustDeveloped { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public int Version { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public int RandomId { get; set; }

                        [Core.DataBase.ADOProvider.Attributes.Field]
                        public int Stt { get; set; }

                        
                        /// <summary>
                        /// Editted carries no attribute of any kind, unlike every other value
                        /// property in ForStyle.
                        /// </summary>
                        public bool Editted { get; set; }


                        /// <summary>
                        /// GetDetails loads every ForStyle row of one style by setting
                        /// DataSource.StyleId to key and calling PrepairAndGet. StyleTrimId is left
                        /// at its default.
                        /// </summary>
                        public List<ForStyle> GetDetails(int key)
                        {
                            return new DataSource()
                            {
                                StyleId = key
                            }.PrepairAndGet();
                        }

                        /// <summary>
                        /// Filters by StyleId and StyleTrimId with equality, and adds in OnBuilding
                        /// the joins that fill ForStyle's lookup properties.
                        /// </summary>
                        public class DataSource : DataSourceAuto<ForStyle>
                        {
                            [Core.Business.Services.Where.Equal]
                            public int StyleId { get; set; }

                            [Core.Business.Services.Where.Equal]
                            public int StyleTrimId { get; set; }

                            /// <summary>
                            /// All joins are left joins, so a missing trim, partner or supplier
                            /// leaves its name properties unset instead of dropping the swatch row.
                            /// The aliases tr and ts are used by later joins, so their joins come
                            /// first.
                            /// </summary>
                            protected override void OnBuilding()
                            {
                                // The trim config is aliased "tr", and its Code fills TrimCode.
                                // The composition, kind and type joins below all go through tr's
                                // foreign keys.
                                this.JoinLeft<Core.Business.Entities.ERP.Configs.Trim>("tr").Get(tr => tr.Code, e => e.TrimCode);
                                // PartnerName and PartnerCode come from the partner row.
                                // PartnerCode, together with TrimCode, feeds TrimCodeBySupplier.
                                this.JoinLeft<Core.Business.Entities.CRM.Partner>().Get(f => f.Name, e => e.PartnerName).Get(f => f.Code, e => e.PartnerCode);                                
                                // The supplier trim is joined as "ts" without projecting any
                                // column. It is needed only as the source of LastApprovedRequestId
                                // for the next join.
                                this.JoinLeft<Configs.Trim.TrimSupplier>("ts");
                                // Goes from ts to its last approved request, aliased "tsr", and
                                // takes that request's Name as TrimNameOfSupplier.
                                this.JoinLeft<Configs.Trim.TrimSupplierRequest, Configs.Trim.TrimSupplier>("tsr", ts => ts.LastApprovedRequestId).Get(tsr => tsr.Name, e => e.TrimNameOfSupplier);
                                // A second supplier-trim join, keyed by
                                // RecommendationTrimSupplierId, takes that supplier trim's
                                // TrimCodeBySupplier as RecommendationTrimOfSupplier.
                                this.JoinLeft<Configs.Trim.TrimSupplier>(e => e.RecommendationTrimSupplierId).Get(f => f.TrimCodeBySupplier, e => e.RecommendationTrimOfSupplier);

                                // Dimension comes from the style trim row through Gets, so it is
                                // filled even though ForStyle also marks it as a Field.
                                this.JoinLeft<Style.Trim>().Gets(f => f.Dimension);

                                // The composition, kind and type names are resolved through tr's
                                // TrimCompositionId, KindOfTrimId and TypeOfTrimId, using the
                                // aliases tc, tk and tt. Only the names are projected, so
                                // KindOfTrimId and TypeOfTrimId on ForStyle are not set by these
                                // joins.
                                this.JoinLeft<Core.Business.Entities.ERP.Configs.Trim.TrimComposition, Core.Business.Entities.ERP.Configs.Trim>("tc", tr => tr.TrimCompositionId).Get(tc => tc.Name, e => e.TrimCompositionName);
                                this.JoinLeft<Core.Business.Entities.ERP.Configs.Trim.KindOfTrim, Core.Business.Entities.ERP.Configs.Trim>("tk", tr => tr.KindOfTrimId).Get(tk => tk.Name, e => e.KindOfTrimName);
                                this.JoinLeft<Core.Business.Entities.ERP.Configs.Trim.TypeOfTrim, Core.Business.Entities.ERP.Configs.Trim>("tt", tr => tr.TypeOfTrimId).Get(tt => tt.Name, e => e.TypeOfTrimName);
                            }
                        }
                    }
                    #endregion
                }
            }
        }
    }
}
