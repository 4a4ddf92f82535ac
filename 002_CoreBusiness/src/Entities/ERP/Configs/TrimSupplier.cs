/*
 * Defines the trim-supplier price records. There is a generic base with trim, supplier, origin,
 * lead time and fee fields, a generic base for MOQ price bands, and the concrete supplier record
 * with its band rows, lookup projections and an Excel report row. The bases take the concrete
 * entity as T, so the MainDb mapping base is typed to each subclass. In the two bases, every price
 * or fee amount is paired with a currency or unit id through ValidatorRelation. EpplusTableColumn
 * sets column order and header for EPPlus sheets, and EpplusIgnore leaves a property out.
 */
using System;
using System.Linq;
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.Acc;
using Core.Business.Entities.CRM;
using Core.Business.Enums.ERP;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Utility;
using Core.Utility.Json;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using OfficeOpenXml.Attributes;
using System.Collections.Generic;
using System.Linq.Expressions;
using Core.Business.Entities.ERP.Configs;
using PriceRequestStatus = Core.Business.Enums.ERP.ErpCommonEnum.PriceRequestStatus;
using PriceRequestInfoAttribute = Core.Business.Enums.ERP.ErpCommonEnum.PriceRequestInfoAttribute;

namespace Core.Business.Entities.ERP.Configs
{
    public partial class Trim
    {
        /// <summary>
        /// TrimSupplierBase luc dau
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public class TrimSupplierBase<T> : MainDb.EntityAuthor<T>, ICompanyValidate, IEntityForLogShowName, IOtherFee, IVersion, IMocOtherFee where T : ModelBase, new()
        {
            /// <summary>
            /// The trim this supplier row prices. ValidatorDenyValue0 rejects 0. The id stays out
            /// of the sheet, which shows TrimCode at column 24 instead.
            /// </summary>
            [EpplusIgnore, Field(Name = "Trim", TypeRef = typeof(Trim))]
            [ValidatorDenyValue0]
            public int TrimId { get; set; }

            [EpplusTableColumn(Order = 24, Header = "Trim Code")]
            [PropertyInfo(Name = "Trim Code")]
            public string TrimCode { get; set; }

            /// <summary>
            /// Searchable display name. With TrimCodeBySupplier at order 1, it forms the first two
            /// sheet columns.
            /// </summary>
            [EpplusTableColumn(Order = 2, Header = "Trim Name")]
            [FieldSearch(Name = "Trim Name")]
            [DataTextField("Trim Name")]
            public string Name { get; set; }

            /// <summary>
            /// The supplier must be chosen and nonzero. Its name and code come in through the
            /// PropertyInfo strings below.
            /// </summary>
            [EpplusIgnore, Field(Name = "Supplier", TypeRef = typeof(Partner))]
            [ValidatorRequire, ValidatorDenyValue0]
            public int PartnerId { get; set; }

            [EpplusTableColumn(Order = 3, Header = "Supplier")]
            [PropertyInfo(Name = "Supplier")]
            public string PartnerName { get; set; }

            [EpplusIgnore, PropertyInfo(Name = "Supplier Code")]
            public string PartnerCode { get; set; }

            /// <summary>
            /// The country of origin is required and must be nonzero. NationName carries its
            /// display text in sheet column 4.
            /// </summary>
            [EpplusIgnore, Field(Name = "Country of Origin", TypeRef = typeof(Business.Entities.ST.Configs.Nationality)), ValidatorRequire, ValidatorDenyValue0]
            public int NationalityId { get; set; }

            [EpplusTableColumn(Order = 11, Header = "Nominated"), Field]
            public bool Nominated { get; set; }

            [EpplusIgnore, Field(Name = "Style Trim")]
            public int StyleTrimId { get; set; }

            [EpplusTableColumn(Order = 4, Header = "Country of Origin")]
            [PropertyInfo(Name = "Country of Origin")]
            public string NationName { get; set; }

            [EpplusTableColumn(Order = 29, Header = "Trim Unit")]
            [PropertyInfo(Name = "Trim Unit")]
            public string UnitCode { get; set; }

            /// <summary>
            /// MOC and MOCUnitId name each other in ValidatorRelation with swapped flags. The same
            /// two-sided pattern repeats for surcharge, other, local, mold, VAT and bank fees and
            /// their currencies.
            /// </summary>
            [EpplusTableColumn(Order = 5, Header = "MOC (Color)")]
            [Field(Name = "MOC (Color)"), ValidatorRelation("MOCUnitId", true, false)]
            public decimal? MOC { get; set; }

            [EpplusIgnore, Field(Name = "MOC Unit"), ValidatorRelation("MOC", false, true)]
            public int MOCUnitId { get; set; }

            [EpplusTableColumn(Order = 6, Header = "Unit")]
            [PropertyInfo(Name = "Unit")]
            public string MOCUnitCode { get; set; }

            /// <summary>
            /// For null, zero or negative MOC the result is empty, because the lifted comparison
            /// MOC &gt; 0 is false when MOC is null. Otherwise the amount is formatted to two
            /// decimals and followed by the unit code, so 12.5 with unit code X gives "12.50 X".
            /// </summary>
            [EpplusIgnore, PropertyInfo(Name = "MOC")]
            public string MOCAndUnit => MOC > 0 ? $"{MOC:0.00} {MOCUnitCode}" : string.Empty;

            [EpplusTableColumn(Order = 7, Header = "Lead Time")]
            [Field(Name = "Lead Time"), ValidatorRequire]
            public int LeadTimeWithGreigeAvailable { get; set; }

            /// <summary>
            /// Joins the lead-time number and the Name of the FieldInfo attribute on
            /// LeadTimeWithGreigeType. If no attribute is found the name is null and the text ends
            /// in a space, so 14 gives "14 ".
            /// </summary>
            [EpplusIgnore, PropertyInfo(Name = "Unit")]
            public string LTWithGreige => $"{LeadTimeWithGreigeAvailable} {Singleton<EnumHelper<Fabric.LeadTimeType, Core.Attributes.FieldInfoAttribute>>.Inst.GetAttribute(LeadTimeWithGreigeType)?.Name}";

            /// <summary>
            /// Does the same attribute lookup without the number. It feeds the LTW Type sheet
            /// column and is null when the attribute is missing.
            /// </summary>
            [EpplusTableColumn(Order = 8, Header = "LTW Type")]
            [PropertyInfo(Name = "Unit")]
            public string LTWithGreigeType => Singleton<EnumHelper<Fabric.LeadTimeType, Core.Attributes.FieldInfoAttribute>>.Inst.GetAttribute(LeadTimeWithGreigeType)?.Name;

            /// <summary>
            /// Defaults to Day, so a new row has a lead-time unit before one is picked.
            /// ValidatorRelation2 ties it to LeadTimeWithGreigeAvailable.
            /// </summary>
            [EpplusIgnore]
            [Field(Name = "LT With Greige Type")]
            [ValidatorRelation2("LeadTimeWithGreigeAvailable")]
            public Fabric.LeadTimeType LeadTimeWithGreigeType { get; set; } = Fabric.LeadTimeType.Day;

            /// <summary>
            /// Refers to the purchase-order style trim development type through TypeRef and is not
            /// exported.
            /// </summary>
            [EpplusIgnore, Field(TypeRef = typeof(Core.Business.Entities.ERP.PO.PurchaseOrder.Style.Trim.Development))]
            public int StyleTrimDevelopmentId { get; set; }

            [EpplusTableColumn(Order = 9, Header = "Surcharge")]
            [Field(Name = "Surcharge"), ValidatorRelation("SurchargeCurrencyId", true, false)]
            public decimal? Surcharge { get; set; }

            [EpplusIgnore, Field(Name = "Surcharge Currency", TypeRef = typeof(Currency)), ValidatorRelation("Surcharge", false, true)]
            public int SurchargeCurrencyId { get; set; }

            [EpplusTableColumn(Order = 10, Header = "Currency")]
            [PropertyInfo(Name = "Currency")]
            public string SurchargeCurrencyCode { get; set; }

            [EpplusTableColumn(Order = 23, Header = "Price Remark")]
            [Field(Name = "Price Remark"), ValidatorLength(Max = 500)]
            public string PriceRemark { get; set; }

            /// <summary>
            /// The other fee is the only fee with a type id, OtherFeeTypeId, beside its amount and
            /// currency.
            /// </summary>
            [EpplusTableColumn(Order = 19, Header = "Other Fee")]
            [Field(Name = "Other Fee"), ValidatorRelation("OtherFeeCurrencyId", true, false)]
            public decimal? OtherFeePrice { get; set; }

            [EpplusIgnore, Field(Name = "Other Fee Currency", TypeRef = typeof(Currency)), ValidatorRelation("OtherFeePrice", false, true)]
            public int OtherFeeCurrencyId { get; set; }

            [EpplusTableColumn(Order = 20, Header = "Currency")]
            [PropertyInfo(Name = "Currency")]
            public string OtherFeeCurrencyCode { get; set; }

            [EpplusIgnore, Field(Name = "Other Fee Type")]
            public int OtherFeeTypeId { get; set; }

            /// <summary>
            /// The quoted date is required and the expiry date is optional. Both go through
            /// DateNullConverter for JSON and are written to the sheet as yyyy-MM-dd.
            /// </summary>
            [EpplusTableColumn(Order = 21, Header = "Quoted Date", NumberFormat = "yyyy-MM-dd")]
            [Field(Name = "Quoted Date")]
            [Newtonsoft.Json.JsonConverter(typeof(DateNullConverter))]
            [ValidatorRequire]
            public DateTime? PriceQuotedDate { get; set; }

            [EpplusTableColumn(Order = 22, Header = "Expiry Date", NumberFormat = "yyyy-MM-dd")]
            [Newtonsoft.Json.JsonConverter(typeof(DateNullConverter))]
            [Field(Name = "Expiry Date")]
            public DateTime? PriceExpiryDate { get; set; }

            [EpplusIgnore, Field]
            public int CompanyId { get; set; }

            [EpplusTableColumn(Order = 12, Header = "Local Fee")]
            [Field(Name = "Local Fee"), ValidatorRelation("LocalFeeCurrencyId", true, false)]
            public decimal? LocalFeePrice { get; set; }

            [EpplusIgnore, Field(Name = "Local Fee Currency", TypeRef = typeof(Currency)), ValidatorRelation("LocalFeePrice", false, true)]
            public int LocalFeeCurrencyId { get; set; }

            [EpplusTableColumn(Order = 13, Header = "Currency")]
            [PropertyInfo(Name = "Currency")]
            public string LocalFeeCurrencyCode { get; set; }

            [EpplusTableColumn(Order = 16, Header = "Mold Fee")]
            [Field(Name = "Mold Fee"), ValidatorRelation("MoldFeeCurrencyId", true, false)]
            public decimal? MoldFeePrice { get; set; }

            [EpplusIgnore, Field(Name = "Mold Fee Currency", TypeRef = typeof(Currency)), ValidatorRelation("MoldFeePrice", false, true)]
            public int MoldFeeCurrencyId { get; set; }

            [EpplusTableColumn(Order = 17, Header = "Currency")]
            [PropertyInfo(Name = "Currency")]
            public string MoldFeeCurrencyCode { get; set; }

            /// <summary>
            /// The VAT fee, its currency and its code are all EpplusIgnore, so unlike the other
            /// fees it never reaches the sheet.
            /// </summary>
            [EpplusIgnore, Field(Name = "VAT Fee"), ValidatorRelation("VATFeeCurrencyId", true, false)]
            public decimal? VATFeePrice { get; set; }

            [EpplusIgnore, Field(Name = "VAT Fee Currency", TypeRef = typeof(Currency)), ValidatorRelation("VATFeePrice", false, true)]
            public int VATFeeCurrencyId { get; set; }

            [EpplusIgnore, PropertyInfo(Name = "Currency")]
            public string VATFeeCurrencyCode { get; set; }

            [EpplusTableColumn(Order = 14, Header = "Bank Fee")]
            [Field(Name = "Bank Fee"), ValidatorRelation("BankFeeCurrencyId", true, false)]
            public decimal? BankFeePrice { get; set; }

            [EpplusIgnore, Field(Name = "Bank Fee Currency", TypeRef = typeof(Currency)), ValidatorRelation("BankFeePrice", false, true)]
            public int BankFeeCurrencyId { get; set; }

            [EpplusTableColumn(Order = 15, Header = "Currency")]
            [PropertyInfo(Name = "Currency")]
            public string BankFeeCurrencyCode { get; set; }

            /// <summary>
            /// The kind, type and composition ids are PropertyInfo copies of the trim's own fields,
            /// so a supplier row can show and filter by trim attributes. Only their names are
            /// exported.
            /// </summary>
            [EpplusIgnore, PropertyInfo(Name = "Kind Of Trim")]
            public int KindOfTrimId { get; set; }
            [EpplusIgnore, PropertyInfo(Name = "Type Of Trim")]
            public int TypeOfTrimId { get; set; }
            [EpplusIgnore, PropertyInfo(Name = "Trim Composition")]
            public int TrimCompositionId { get; set; }
            [EpplusTableColumn(Order = 25, Header = "Kind Of Trim")]
            [PropertyInfo(Name = "Kind Of Trim")]
            public string KindOfTrimName { get; set; }
            [EpplusTableColumn(Order = 26, Header = "Type Of Trim")]
            [PropertyInfo(Name = "Type Of Trim")]
            public string TypeOfTrimName { get; set; }
            [EpplusTableColumn(Order = 28, Header = "Trim Composition")]
            [PropertyInfo(Name = "Trim Composition")]
            public string TrimCompositionName { get; set; }
            [EpplusTableColumn(Order = 31, Header = "Length")]
            [PropertyInfo(Name = "Length")]
            public decimal? Length { get; set; }
            [EpplusTableColumn(Order = 32, Header = "Width")]
            [PropertyInfo(Name = "Width")]
            public decimal? Width { get; set; }
            [EpplusTableColumn(Order = 33, Header = "Height")]
            [PropertyInfo(Name = "Height")]
            public decimal? Height { get; set; }
            [EpplusIgnore, PropertyInfo(Name = "Trim Unit")]
            public string UnitName { get; set; }
            [EpplusTableColumn(Order = 34, Header = "Unit")]
            [PropertyInfo(Name = "Dimension Unit")]
            public string DimensionUnitCode { get; set; }
            [EpplusIgnore, PropertyInfo(Name = "Dimension")]
            public string Dimension { get; set; }
            /// <summary>
            /// The supplier's own code for the trim. It is searchable, is list display text and is
            /// the first sheet column.
            /// </summary>
            [EpplusTableColumn(Order = 1, Header = "Trim Code (Supplier)")]
            [FieldSearch(Name = "Trim Code (Supplier)")]
            [DataTextField("Trim Code (Supplier)")]
            public string TrimCodeBySupplier { get; set; }
            [PropertyInfo(Name = "Customer")]
            public string CustomerName { get; set; }
            [EpplusIgnore, Field(Name = "Customer")]
            public int CustomerId { get; set; }
            /// <summary>
            /// A plain settable flag with no logic behind it, separate from the computed Expired
            /// below.
            /// </summary>
            [EpplusIgnore, PropertyInfo(Name = "Price Expired")]
            public bool PriceExpired { get; set; }
            /// <summary>
            /// True only when today is after PriceExpiryDate. Now.Date drops the time of day, so a
            /// row expiring today still counts as valid. A null expiry date makes the lifted
            /// comparison false, so such a row never counts as expired.
            /// </summary>
            [EpplusIgnore, PropertyInfo]
            public bool Expired => System.DateTime.Now.Date > PriceExpiryDate;
            [EpplusTableColumn(Order = 35, Header = "Weight From")]
            [PropertyInfo(Name = "Weight From")]
            public decimal? WeightFrom { get; set; }
            [EpplusTableColumn(Order = 36, Header = "Weight To")]
            [PropertyInfo(Name = "Weight To")]
            public decimal? WeightTo { get; set; }
            [EpplusTableColumn(Order = 37, Header = "Unit")]
            [PropertyInfo(Name = "Weight Unit")]
            public string WeightUnitCode { get; set; }
            [EpplusTableColumn(Order = 38, Header = "Thickness")]
            [PropertyInfo(Name = "Thickness")]
            public decimal? Thickness { get; set; }
            [EpplusTableColumn(Order = 39, Header = "Unit")]
            [PropertyInfo(Name = "Thickness Unit")]
            public string ThicknessUnitCode { get; set; }
            [EpplusIgnore]
            [PropertyInfo(Name = "Photo")]
            public string PhotoFirst { get; set; }
            /// <summary>
            /// A stored flag that stands beside the single customer given by CustomerId and
            /// CustomerName.
            /// </summary>
            [EpplusTableColumn(Order = 40, Header = "All Customer")]
            [Field(Name = "All Customer")]
            public bool IsAllCustomer { get; set; }
            /// <summary>
            /// Carries only an Excel column attribute and no Field or PropertyInfo, unlike its
            /// neighbours.
            /// </summary>
            [EpplusTableColumn(Order = 41, Header = "Remark")]
            public string Remark { get; set; }
            [EpplusTableColumn(Order = 30, Header = "Color")]
            [PropertyInfo(Name = "Color")]
            public string ColorName { get; set; }
            [EpplusIgnore]
            [PropertyInfo(Name = "Photo")]
            public string Photo { get; set; }
            [EpplusIgnore]
            [PropertyInfo(Name = "Description")]
            public string DescDetail { get; set; }
            [EpplusIgnore, Field]
            public int Version { get; set; }
            /// <summary>
            /// The true initializer makes every new row start activated.
            /// </summary>
            [EpplusTableColumn(Order = 42, Header = "Activated"), Field(Name = "Activated")]
            public bool Activated { get; set; } = true;
        }
        /// <summary>
        /// TrimSupplierDetailBase = fabricSupplierDetailBase
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public class TrimSupplierDetailBase<T> : MainDb.Entity<T>, ICompanyValidate, IEntityForLogShowName, IMoqFee, IVersion, IRange<decimal> where T : ModelBase, new()
        {
            /// <summary>
            /// Parent supplier of the band. The supplier Detail maps KeyForeign onto it, which
            /// binds each band to its supplier.
            /// </summary>
            [EpplusIgnore, Field(Name = "Trim Supplier", TypeRef = typeof(TrimSupplier))]
            public int TrimSupplierId { get; set; }

            [EpplusIgnore, Field(TypeRef = typeof(Company))]
            public int CompanyId { get; set; }

            /// <summary>
            /// ValidatorNotAllowBigger ties MOQFrom to MOQTo so the lower bound of a band cannot
            /// exceed its upper bound. For example, 500 to 100 is rejected.
            /// </summary>
            [EpplusIgnore, Field(Name = "MOQ From"), ValidatorNotAllowBigger("MOQTo")]
            public decimal? MOQFrom { get; set; }

            [EpplusIgnore, Field(Name = "MOQ To")]
            public decimal? MOQTo { get; set; }

            [EpplusIgnore, Field(Name = "Unit", TypeRef = typeof(Unit))]
            public int UnitId { get; set; }

            [EpplusIgnore, PropertyInfo(Name = "Unit Code")]
            public string UnitNameCode { get; set; }

            /// <summary>
            /// Sample and bulk prices each pair with their own currency id through
            /// ValidatorRelation. The currency codes are filled by joins in the detail data
            /// sources.
            /// </summary>
            [EpplusIgnore, Field(Name = "Sample Price"), ValidatorRelation("SampleCurrencyId", true, false)]
            public decimal? SamplePrice { get; set; }

            [EpplusIgnore, Field(Name = "Bulk Price"), ValidatorRelation("BulkCurrencyId", true, false)]
            public decimal? BulkPrice { get; set; }

            [EpplusIgnore, Field(Name = "Sample Currency", TypeRef = typeof(Business.Entities.Acc.Currency)), ValidatorRelation("SamplePrice", false, true)]
            public int SampleCurrencyId { get; set; }

            [EpplusIgnore, PropertyInfo(Name = "Sample Currency Code")]
            public string SampleCurrencyCode { get; set; }

            [EpplusIgnore, Field(Name = "Bulk Currency", TypeRef = typeof(Business.Entities.Acc.Currency)), ValidatorRelation("BulkPrice", false, true)]
            public int BulkCurrencyId { get; set; }

            [EpplusIgnore, PropertyInfo(Name = "Bulk Currency Code")]
            public string BulkCurrencyCode { get; set; }

            /// <summary>
            /// Reuses the fabric supplier's ShippingTypes enum. ShippingTypeName turns it into the
            /// attribute Name for the sheet and is null if no attribute is found.
            /// </summary>
            [EpplusIgnore, Field(Name = "Shipping Type")]
            public Fabric.FabricSupplier.Detail.ShippingTypes ShippingType { get; set; }
            [EpplusTableColumn(Order = 50, Header = "Shipping Type")]
            public string ShippingTypeName => Singleton<EnumHelper<Fabric.FabricSupplier.Detail.ShippingTypes, Core.Attributes.FieldInfoAttribute>>.Inst.GetAttribute(ShippingType)?.Name;

            /// <summary>
            /// Range label built from the two bounds, with null shown as empty. So 100 and 500 give
            /// "100-500", and 100 with no upper bound gives "100-".
            /// </summary>
            [EpplusIgnore, JsonIgnore]
            public string Name => $"{MOQFrom}-{MOQTo}";

            [Field]
            public int Version { get; set; }

            /// <summary>
            /// From and To expose the MOQ bounds for IRange&lt;decimal&gt;. They stay out of JSON
            /// and the sheet so the bounds are not written twice.
            /// </summary>
            [EpplusIgnore, JsonIgnore]
            public decimal? From => MOQFrom;

            [EpplusIgnore, JsonIgnore]
            public decimal? To => MOQTo;

            [EpplusIgnore, PropertyInfo]
            public bool IsReadOnly { get; set; }

            [Field, EpplusIgnore]
            public int Stt { get; set; }
        }

        /// <summary>
        /// Trim Supplier
        /// </summary>
        [TrimSupplier.Table]
        [TableExcludeValidateDeleteAttribute(TableName = "[ERP.Configs.Trims.Suppliers.Details]")]
        [TableExcludeValidateDeleteAttribute(TableName = "[ERP.Configs.Trims.Suppliers.Developments]")]
        [TableExcludeValidateDeleteAttribute(TableName = "[ERP.Configs.Trims.Suppliers.Requests]")]
        [TableExcludeValidateDeleteAttribute(TableName = "[ERP.Configs.Trims.Suppliers.Requests.Details]")]
        public class TrimSupplier : TrimSupplierBase<TrimSupplier>, IModel<int>, IEntityForLogShowName
        {
            /// <summary>
            /// Display text made of the supplier's trim code and the name: code AB with name Zip
            /// gives "AB - Zip", and a null part prints as empty.
            /// </summary>
            [DataTextField("Trim Code (Supplier)")]
            public string NameCode => $"{TrimCodeBySupplier} - {Name}";

            [FieldIdentity, EpplusIgnore]
            [DataValueField0]
            public int TrimSupplierId { get; set; }
            /// <summary>
            /// The IModel&lt;int&gt; key maps onto TrimSupplierId and is kept out of JSON and the
            /// sheet.
            /// </summary>
            [JsonIgnore, EpplusIgnore]
            public int Key { get => TrimSupplierId; set => TrimSupplierId = value; }

            [EpplusTableColumn(Order = 53, Header = "Draft"), Field(Name = "Draft")]
            public bool IsDraft { get; set; }

            /// <summary>
            /// The processing and last-approved request ids and codes are all marked
            /// FieldDenyUpdate. The two codes are limited to 250 characters.
            /// </summary>
            [EpplusIgnore]
            [FieldDenyUpdate]
            public int ProcessingRequestId { get; set; }

            [EpplusTableColumn(Order = 51, Header = "Processing Request#")]
            [FieldDenyUpdate(Name = "Processing Request#")]
            [ValidatorLength(Max = 250)]
            public string ProcessingRequestCode { get; set; }

            [EpplusIgnore, FieldDenyUpdate]
            public int LastApprovedRequestId { get; set; }

            [EpplusTableColumn(Order = 52, Header = "Last Approved Request#")]
            [FieldDenyUpdate(Name = "Last Approved Request#")]
            [ValidatorLength(Max = 250)]
            public string LastApprovedRequestCode { get; set; }

            /// <summary>
            /// Here State is only a PropertyInfo. StateName resolves it through
            /// PriceRequestInfoAttribute and is null when none is found.
            /// </summary>
            [EpplusIgnore, PropertyInfo(Name = "State")]
            public PriceRequestStatus State { get; set; }

            [EpplusIgnore, PropertyInfo(Name = "Status")]
            public string StateName => Singleton<EnumHelper<PriceRequestStatus, PriceRequestInfoAttribute>>.Inst.GetAttribute(State)?.Name;

            [EpplusIgnore, Field(Name = "Remark Of Pur")]
            public string RemarkOfPur { get; set; }

            /// <summary>
            /// The Approved properties repeat the name, origin, customer, MOC, lead time, quote
            /// date, nomination, surcharge and fee values under an Approved prefix. They are all
            /// PropertyInfo, so a row can hold a second set of these values beside the editable
            /// one.
            /// </summary>
            [PropertyInfo(Name = "Trim Name")]
            public string ApprovedName { get; set; }

            [PropertyInfo(Name = "Country of Origin")]
            public int ApprovedNationalityId { get; set; }

            [PropertyInfo(Name = "Country of Origin")]
            public string ApprovedNationName { get; set; }

            [PropertyInfo(Name = "All Customer")]
            public bool ApprovedIsAllCustomer { get; set; }

            [PropertyInfo(Name = "MOC (Color)")]
            public decimal? ApprovedMOC { get; set; }

            [PropertyInfo(Name = "MOC Unit")]
            public int ApprovedMOCUnitId { get; set; }

            [PropertyInfo(Name = "MOC Unit")]
            public string ApprovedMOCUnitCode { get; set; }

            [PropertyInfo(Name = "Lead Time")]
            public int ApprovedLeadTimeWithGreigeAvailable { get; set; }

            [PropertyInfo(Name = "Quoted Date")]
            public DateTime? ApprovedPriceQuotedDate { get; set; }

            [PropertyInfo]
            public bool ApprovedNominated { get; set; }

            [PropertyInfo(Name = "Customer")]
            public string ApprovedCustomerName { get; set; }

            [PropertyInfo(Name = "Customer")]
            public int ApprovedCustomerId { get; set; }

            [PropertyInfo(Name = "Surcharge")]
            public decimal? ApprovedSurcharge { get; set; }

            [PropertyInfo(Name = "Surcharge Currency")]
            public int ApprovedSurchargeCurrencyId { get; set; }

            [PropertyInfo(Name = "Mold Fee")]
            public decimal? ApprovedMoldFeePrice { get; set; }

            [PropertyInfo(Name = "Mold Fee Currency")]
            public int ApprovedMoldFeeCurrencyId { get; set; }

            [PropertyInfo(Name = "Local Fee")]
            public decimal? ApprovedLocalFeePrice { get; set; }

            [PropertyInfo(Name = "Local Fee Currency")]
            public int ApprovedLocalFeeCurrencyId { get; set; }

            [PropertyInfo(Name = "Bank Fee")]
            public decimal? ApprovedBankFeePrice { get; set; }

            [PropertyInfo(Name = "Bank Fee Currency")]
            public int ApprovedBankFeeCurrencyId { get; set; }

            [PropertyInfo(Name = "Other Fee Type")]
            public int ApprovedOtherFeeTypeId { get; set; }

            [PropertyInfo(Name = "Other Fee")]
            public decimal? ApprovedOtherFeePrice { get; set; }

            [PropertyInfo(Name = "Other Fee Currency")]
            public int ApprovedOtherFeeCurrencyId { get; set; }

            /// <summary>
            /// Data Source
            /// </summary>
            public class DataSource : DataSourceAuto<TrimSupplier>
            {
                /// <summary>
                /// Equality filters on the supplier id and the trim id.
                /// </summary>
                [Where.Equal]
                public int TrimSupplierId { get; set; }
                [Where.Equal]
                public int TrimId { get; set; }
            }
            /// <summary>
            /// Trim Supplier Detail
            /// </summary>
            [TableInfo(TableName = "[ERP.Configs.Trims.Suppliers.Details]", Name = "Trim Supplier Detail", NeedValidateDelete = true)]
            public class Detail : TrimSupplierDetailBase<Detail>, IModel<int>, IEmpty, IVersion, IAuthor, IModelForeign<int, Detail>, IModelForeign<int>
            {
                /// <summary>
                /// Identity of a price band. Key and KeyForeign below wrap this id and the parent
                /// supplier id.
                /// </summary>
                [EpplusIgnore, FieldIdentity]
                [DataValueField0]
                public int TrimSupplierDetailId { get; set; }

                [EpplusIgnore, JsonIgnore]
                public int Key { get => TrimSupplierDetailId; set => TrimSupplierDetailId = value; }

                /// <summary>
                /// A band counts as empty only when both prices are null and both currency ids are
                /// still 0. One filled price or currency makes it non-empty.
                /// </summary>
                [EpplusIgnore, JsonIgnore]
                public bool IsEmpty => SamplePrice.IsNull() && BulkPrice.IsNull() && BulkCurrencyId == 0 && SampleCurrencyId == 0;

                /// <summary>
                /// Maps the IModelForeign key onto TrimSupplierId, so setting KeyForeign reassigns
                /// the band's parent.
                /// </summary>
                [EpplusIgnore, JsonIgnore]
                public int KeyForeign { get => TrimSupplierId; set => TrimSupplierId = value; }

                [EpplusIgnore]
                public bool Editted { get; set; }

                /// <summary>
                /// tác giả
                /// </summary>
                [Field(Name = "Creator")]
                public int? CreatedByUserId { get; set; }

                /// <summary>
                /// These creator and modifier columns are declared here to meet IAuthor. They are
                /// nullable, so a band can exist without them.
                /// </summary>
                [Field(Name = "Created Date")]
                public DateTime? CreatedDate { get; set; }

                [Field(Name = "Modifier")]
                public int? UpdatedByUserId { get; set; }

                [Field(Name = "Modified Date")]
                public DateTime? UpdatedDate { get; set; }

                /// <summary>
                /// Loads every band of one supplier: it sets the Datasource filter to key and calls
                /// PrepairAndGet. The inner join to the supplier table leaves out bands whose
                /// supplier row is missing.
                /// </summary>
                public List<Detail> GetDetails(int key)
                {
                    return new Datasource { TrimSupplierId = key }
                      .PrepairAndGet();
                }

                /// <summary>
                /// The inner join to the supplier table under alias ts supplies TrimSupplierName
                /// and lets the TrimId filter act on ts. The left joins fill unit and currency
                /// codes and leave a code null when its id has no match.
                /// </summary>
                [Join(JoinType = JoinType.Inner, Table = "[ERP.Configs.Trims.Suppliers]", KeyJoin = "TrimSupplierId", Alias = "ts", FieldSelect = "Name TrimSupplierName")]
                [Join(JoinType = JoinType.Left, Table = "[ERP.Configs.Units]", KeyJoin = "UnitId", FieldSelect = "Code UnitNameCode")]
                [Join(JoinType = JoinType.Left, Table = "[Acc.Currencies]", KeyJoin = "SampleCurrencyId", KeyJoinRight = "CurrencyId", FieldSelect = "Code SampleCurrencyCode")]
                [Join(JoinType = JoinType.Left, Table = "[Acc.Currencies]", KeyJoin = "BulkCurrencyId", KeyJoinRight = "CurrencyId", FieldSelect = "Code BulkCurrencyCode")]
                public class Datasource : DataSourceAuto<Detail>
                {
                    /// <summary>
                    /// TrimSupplierId
                    /// </summary>
                    [Where.Equal]
                    public int TrimSupplierId { get; set; }

                    /// <summary>
                    /// TrimId
                    /// </summary>
                    [Where.Equal(Alias = "ts")]
                    public int TrimId { get; set; }
                }
                /// <summary>
                /// Equality filters on supplier, shipping type and band id, for direct band lookups
                /// without the joins above.
                /// </summary>
                public class Query : DataSourceAuto<Detail>
                {
                    [Where.Equal] public int TrimSupplierId { get; set; }
                    [Where.Equal] public Fabric.FabricSupplier.Detail.ShippingTypes ShippingType { get; set; }
                    [Where.Equal] public int TrimSupplierDetailId { get; set; }
                }
            }

            /// <summary>
            /// Table mapping shared by TrimSupplier, TrimInfo and QuickItem. Inside TrimSupplier,
            /// [Table] resolves to this nested attribute, so all three read the same supplier table
            /// under the same TableId.
            /// </summary>
            public class TableAttribute : TableInfoAttribute
            {
                public TableAttribute()
                {
                    TableName = "[ERP.Configs.Trims.Suppliers]";
                    Name = "Trim Supplier";
                    NeedValidateDelete = true;
                    TableId = Core.Business.TableId.TrimSupplier;
                }
            }

            /// <summary>
            /// Narrow projection of a supplier row holding the id, supplier and expiry date.
            /// Expired follows the same rule as the base: after the expiry date only, and never for
            /// a null date.
            /// </summary>
            [Table]
            public class TrimInfo : MainDb.Entity<TrimInfo>
            {
                [FieldIdentity]
                public int TrimSupplierId { get; set; }

                [Field]
                public int PartnerId { get; set; }

                [Field]
                public DateTime? PriceExpiryDate { get; set; }

                [PropertyInfo]
                public bool Expired => System.DateTime.Now.Date > PriceExpiryDate;
                public class Query : DataSourceAuto<TrimInfo>
                {
                    [Where.Equal]
                    public int TrimSupplierId { get; set; }
                }
            }
            /// <summary>
            /// Flat row that joins a supplier with one of its price bands, plus the trim code,
            /// supplier name and code, and country name.
            /// </summary>
            [Table]
            public class QuickItem : MainDb.EntityAuthor<QuickItem>
            {
                [EpplusIgnore, FieldIdentity]
                public int TrimSupplierId { get; set; }

                public string TrimCode { get; set; }
                /// <summary>
                /// Joins the trim code and supplier code with a dash. String concatenation treats
                /// null as empty, so a missing supplier code gives "T1-" for trim code T1.
                /// </summary>
                public string TrimSupllierCode => TrimCode + "-" + SupplierCode;
                public string TrimName { get; set; }

                [FieldSearch, EpplusIgnore]
                public string Name { get; set; }

                public string SupplierName { get; set; }

                public string SupplierCode { get; set; }

                public string NationName { get; set; }


                [EpplusIgnore, PropertyInfo(Name = "Sample Price")]
                public decimal? SamplePrice { get; set; }

                [EpplusIgnore, PropertyInfo(Name = "Currency")]
                public int SampleCurrencyId { get; set; }

                [EpplusIgnore, PropertyInfo(Name = "Surcharge")]
                public decimal? Surcharge { get; set; }

                [EpplusIgnore, PropertyInfo(Name = "Currency")]
                public int SurchargeCurrencyId { get; set; }

                [PropertyInfo(Name = "TrimSupplierDetailId"), EpplusIgnore]
                public int TrimSupplierDetailId { get; set; }

                public string PriceRemark { get; set; }

                [EpplusIgnore, Field(Name = "Other Fee")]
                public decimal? OtherFeePrice { get; set; }

                /// <summary>
                /// In this projection only the other-fee currency has ValidatorDenyValue0, and no
                /// price is paired with its currency through ValidatorRelation.
                /// </summary>
                [EpplusIgnore, Field(Name = "Currency", TypeRef = typeof(Currency)), ValidatorDenyValue0]
                public int OtherFeeCurrencyId { get; set; }

                [EpplusIgnore, ]
                public string OtherFeeCurrencyCode { get; set; }
                [EpplusIgnore]
                public string SampleCurrencyCode { get; set; }
                [EpplusIgnore]
                public string BulkCurrencyCode { get; set; }
                [EpplusIgnore, Field(Name = "Bulk Price")]
                public decimal? BulkPrice { get; set; }

                [EpplusIgnore, Field(Name = "Currency", TypeRef = typeof(Currency))]
                public int BulkCurrencyId { get; set; }
                [PropertyInfo(Name = "MOQ From")]
                public decimal? MOQFrom { get; set; }


                [EpplusIgnore, Field(Name = "MOQ To")]
                public decimal? MOQTo { get; set; }

                [EpplusIgnore, Field(Name = "Unit", TypeRef = typeof(Unit))]
                public int UnitId { get; set; }

                [EpplusIgnore, PropertyInfo(Name = "Unit Name Code")]
                public string UnitNameCode { get; set; }

                [EpplusIgnore, PropertyInfo(Name = "Shipping Type")]
                public Fabric.FabricSupplier.Detail.ShippingTypes ShippingType { get; set; }
                [EpplusTableColumn(Order = 50, Header = "Shipping Type")]
                public string ShippingTypeName => Singleton<EnumHelper<Fabric.FabricSupplier.Detail.ShippingTypes, Core.Attributes.FieldInfoAttribute>>.Inst.GetAttribute(ShippingType)?.Name;

                [EpplusIgnore]
                [JsonConverter(typeof(DateNullConverter))]
                public DateTime? PriceQuotedDate { get; set; }

                [EpplusIgnore]
                [JsonConverter(typeof(DateNullConverter))]
                public DateTime? PriceExpiryDate { get; set; }

                public decimal? Shrinkage { get; set; }

                public int CompanyId { get; set; }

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
                /// The inner join to trims keeps only suppliers whose trim exists. The inner join
                /// to the band table under alias tsd selects all its columns, so the query yields
                /// one row per band and skips suppliers without bands.
                /// </summary>
                [Join(JoinType = JoinType.Inner, Table = "[ERP.Configs.Trims]", KeyJoin = "TrimId", FieldSelect = "Code TrimCode")]
                [Join(JoinType = JoinType.Left, Table = "[CRM.Partners]", KeyJoin = "PartnerId", FieldSelect = "Name SupplierName, Code SupplierCode")]
                [Join(JoinType = JoinType.Left, Table = "[ST.Configs.Locations.Nationalities.Languages]", KeyJoin = "NationalityId", FieldSelect = "NationName", Language = true)]
                [Join(JoinType = JoinType.Inner, Table = "[ERP.Configs.Trims.Suppliers.Details]", Alias = "tsd", KeyJoin = "TrimSupplierId", FieldSelect = "*")]
                public class DataSource : DataSourceAuto<QuickItem>.ForCompany, ILanguage
                {
                    [Where.Equal]
                    public int TrimId { get; set; }
                    [Where.Equal]
                    public int PartnerId { get; set; }
                    /// <summary>
                    /// Where.In against the tsd alias limits rows to the listed band ids.
                    /// </summary>
                    [Where.In(Alias = "tsd", Field = "TrimSupplierDetailId")]
                    public List<int> TrimSupplierDetailIds { get; set; }
                    public int LanguageId { get; set; }
                }
            }
        }

        /// <summary>
        /// Report row holding the whole supplier record plus one band's MOQ, prices and currencies,
        /// and the ids needed to fill codes after loading. It keeps the supplier table mapping. Its
        /// columns fill order gaps in the base: 18, 27, 43 to 49 and 50, between the base's 1 to 42
        /// and TrimSupplier's 51 to 53.
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.Trims.Suppliers]", Name = "Trim Supplier", NeedValidateDelete = true)]
        public class TrimSupplierExcel : TrimSupplier
        {
            /// <summary>
            /// Name of the other fee type, placed in sheet column 18 between the mold fee currency
            /// and the other fee amount.
            /// </summary>
            [EpplusTableColumn(Order = 18, Header = "Other Fee Type")]
            [PropertyInfo(Name = "Other Fee Type")]
            public string OtherFeeTypeName { get; set; }

            [EpplusIgnore]
            [PropertyInfo(Name = "Trim Code")]
            public string Code { get; set; }
            /// <summary>
            /// DimensionId, WeightUnitId and ThicknessUnitId are not exported.
            /// DataSource_AfterGetEntities turns them into DimensionUnitCode, WeightUnitCode and
            /// ThicknessUnitCode.
            /// </summary>
            [EpplusIgnore]
            public int DimensionId { get; set; }
            [EpplusIgnore]
            public int WeightUnitId { get; set; }
            [EpplusIgnore]
            public int ThicknessUnitId { get; set; }

            /// <summary>
            /// Declares CustomerName again, hiding the inherited one, so the report can put it in
            /// sheet column 27.
            /// </summary>
            [PropertyInfo(Name = "Customer")]
            [EpplusTableColumn(Order = 27, Header = "Customer")]
            public string CustomerName { get; set; }
            /// <summary>
            /// The MOQ bounds, prices and currencies of one band are declared here because this
            /// class derives from TrimSupplier, not from the band base.
            /// </summary>
            [PropertyInfo(Name = "MOQ From")]
            [EpplusTableColumn(Order = 43, Header = "MOQ From")]
            public decimal? MOQFrom { get; set; }

            [PropertyInfo(Name = "MOQ To")]
            [EpplusTableColumn(Order = 44, Header = "MOQ To")]
            public decimal? MOQTo { get; set; }

            [EpplusIgnore]
            public int DetailUnitId { get; set; }

            /// <summary>
            /// Headed "MOC Unit" but filled from DetailUnitId, the band's unit. MOCUnitCode still
            /// gets the code for MOCUnitId.
            /// </summary>
            [EpplusTableColumn(Order = 45, Header = "MOC Unit")]
            [PropertyInfo(Name = "MOC Unit")]
            public string DetailUnitCode { get; set; }
            [EpplusTableColumn(Order = 48, Header = "Sample Price")]
            [PropertyInfo(Name = "Sample Price")]
            public decimal? SamplePrice { get; set; }

            [EpplusTableColumn(Order = 46, Header = "Bulk Price")]
            [PropertyInfo(Name = "Bulk Price")]
            public decimal? BulkPrice { get; set; }

            [EpplusIgnore]
            public int BulkCurrencyId { get; set; }

            [EpplusIgnore]
            public int SampleCurrencyId { get; set; }

            [EpplusTableColumn(Order = 47, Header = "Currency")]
            [PropertyInfo(Name = "Currency")]
            public string BulkCurrencyCode { get; set; }

            [EpplusTableColumn(Order = 49, Header = "Currency")]
            [PropertyInfo(Name = "Currency")]
            public string SampleCurrencyCode { get; set; }
            /// <summary>
            /// The trim's unit id, which the handler turns into UnitCode, the Trim Unit column at
            /// order 29.
            /// </summary>
            [EpplusIgnore]
            public int UnitId { get; set; }

            [EpplusIgnore, PropertyInfo(Name = "Shipping Type")]
            public Fabric.FabricSupplier.Detail.ShippingTypes ShippingType { get; set; }
            /// <summary>
            /// Unknown gives an empty string, so unset rows show a blank cell. Any other value uses
            /// the attribute Name, which is null if absent.
            /// </summary>
            [EpplusTableColumn(Order = 50, Header = "Shipping Type"), PropertyInfo(Name = "Shipping Type")]
            public string ShippingTypeName => ShippingType != Fabric.FabricSupplier.Detail.ShippingTypes.Unknown ? Singleton<EnumHelper<Fabric.FabricSupplier.Detail.ShippingTypes, Core.Attributes.FieldInfoAttribute>>.Inst.GetAttribute(ShippingType)?.Name : string.Empty;

            /// <summary>
            /// Report query whose public properties are filter values handed to stored procedures.
            /// KeySearch, Start, Length, FieldOrder and Dir, used below, are not declared here and
            /// come from the Module base.
            /// </summary>
            public class DataSource : DataSource<TrimSupplierExcel>.Module, ICompanyValidate, ILanguage
            {
                public int CompanyId { get; set; }
                public int TrimId { get; set; }
                public int PartnerId { get; set; }
                public int NationalityId { get; set; }
                public int LanguageId { get; set; }
                public int NumberOfExpiryDay { get; set; }
                public Fabric.LeadTimeType LeadTimeWithGreigeType { get; set; }
                public int KindOfTrimId { get; set; }
                public int TypeOfTrimId { get; set; }
                public int TrimCompositionId { get; set; }
                public int ColorId { get; set; }
                public int UnitId { get; set; }
                public Fabric.FabricSupplier.Detail.ShippingTypes ShippingType { get; set; }
                public int CustomerId { get; set; }
                public bool IsAllCustomer { get; set; }

                /// <summary>
                /// Reads one page by calling the report procedure with fifteen filter values, then
                /// KeySearch, Start, Length, FieldOrder and Dir. The arguments carry no parameter
                /// names, so their order alone pairs them with the procedure's parameters.
                /// LeadTimeWithGreigeType is cast to byte, while ShippingType is passed as the
                /// enum.
                /// </summary>
                protected override List<TrimSupplierExcel> GetEntities()
                {
                    return Db.Inst.ExeStoreToList<TrimSupplierExcel>
                    ("sp_ERP_Configs_Trims_Suppliers_GetDataForReport",
                      CompanyId,
                      PartnerId,
                      CustomerId,
                      TrimId,
                      NationalityId,
                      LanguageId,
                      NumberOfExpiryDay,
                      (byte)LeadTimeWithGreigeType,
                      KindOfTrimId,
                      TypeOfTrimId,
                      TrimCompositionId,
                      ColorId,
                      UnitId,
                      ShippingType,
                      IsAllCustomer,
                      KeySearch,
                      Start,
                      Length,
                      FieldOrder,
                      Dir);
                }
                /// <summary>
                /// Counts matching rows with the count procedure, using the same fifteen filters
                /// and KeySearch but no paging or sorting. The two argument lists must stay in
                /// step, or the total will not match the rows the pages return.
                /// </summary>
                protected override int GetTotal()
                {
                    return Db.Inst.SelectFirstValue<int>
                    ("sp_ERP_Configs_Trims_Suppliers_GetDataForReport_Count",
                      CompanyId,
                      PartnerId,
                      CustomerId,
                      TrimId,
                      NationalityId,
                      LanguageId,
                      NumberOfExpiryDay,
                      (byte)LeadTimeWithGreigeType,
                      KindOfTrimId,
                      TypeOfTrimId,
                      TrimCompositionId,
                      ColorId,
                      UnitId,
                      ShippingType,
                      IsAllCustomer,
                      KeySearch);
                }
                /// <summary>
                /// Subscribes the code-filling handler to AfterGetEntities at construction, so each
                /// page raised through that event gets its codes set.
                /// </summary>
                public DataSource() => AfterGetEntities += DataSource_AfterGetEntities;

                /// <summary>
                /// Loads all units and all currencies into dictionaries keyed by id on each call;
                /// ToDictionary throws if two rows share an id. It then sets seven currency codes
                /// and six unit codes on every row. An id with no entry leaves its code null
                /// through TryGet and ?.Code.
                /// </summary>
                private void DataSource_AfterGetEntities(List<TrimSupplierExcel> data)
                {
                    var units = new Business.Services.DataSourceAuto<Unit>().PrepairAndGet().ToDictionary(u => u.UnitId);
                    var currencies = new DataSourceAuto<Currency>().PrepairAndGet().ToDictionary(c => c.CurrencyId);
                    data.ForEach(item =>
                    {
                        item.BulkCurrencyCode = currencies.TryGet(item.BulkCurrencyId)?.Code;
                        item.LocalFeeCurrencyCode = currencies.TryGet(item.LocalFeeCurrencyId)?.Code;
                        item.BankFeeCurrencyCode = currencies.TryGet(item.BankFeeCurrencyId)?.Code;
                        item.MoldFeeCurrencyCode = currencies.TryGet(item.MoldFeeCurrencyId)?.Code;
                        item.OtherFeeCurrencyCode = currencies.TryGet(item.OtherFeeCurrencyId)?.Code;
                        item.SampleCurrencyCode = currencies.TryGet(item.SampleCurrencyId)?.Code;
                        item.SurchargeCurrencyCode = currencies.TryGet(item.SurchargeCurrencyId)?.Code;
                        item.DetailUnitCode = units.TryGet(item.DetailUnitId)?.Code;
                        item.WeightUnitCode = units.TryGet(item.WeightUnitId)?.Code;
                        // DimensionUnitCode is looked up from DimensionId, not from a unit id
                        // field.
                        item.DimensionUnitCode = units.TryGet(item.DimensionId)?.Code;
                        item.ThicknessUnitCode = units.TryGet(item.ThicknessUnitId)?.Code;
                        item.UnitCode = units.TryGet(item.UnitId)?.Code;
                        item.MOCUnitCode = units.TryGet(item.MOCUnitId)?.Code;
                    });
                }
            }

            public class Db : MainDb.Entity<Db>
            {
            }
        }
    }
}
