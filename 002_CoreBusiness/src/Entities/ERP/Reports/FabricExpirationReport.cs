//using Account.Business.Entities;
using Core.Attributes;
using Core.Business.Entities;
using Core.Business.Entities.ERP.Configs;
using static Core.Business.Entities.ERP.Configs.Fabric;
using Core.Business.Entities.ERP.ShippingSample;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.DataBase.ADOProvider.Extensions;
//using Core.DataBase.ADOProvider.Enums;
using Core.Utility;
using static Core.Business.MainDb;
using System;

namespace Core.Business.Entities.ERP.Reports
{
    [TableInfo(TableName = "[ERP.Configs.Fabrics.Suppliers]")]
    public partial class FabricExpirationReport : Entity<FabricExpirationReport>, IReportSummary
    {
        /// <summary>
        /// One row of the fabric expiration report. Row holds the sequence number, shown under the
        /// label set in its attribute.
        /// </summary>
        [PropertyInfo(Name = "Stt")]
        public int Row { get; set; }

        /// <summary>
        /// Each row carries the fabric and supplier ids together with their codes and names, so it
        /// names the fabric and supplier pair it reports on.
        /// </summary>
        [PropertyInfo(Name = "Fabric")]
        public int FabricId { get; set; }

        [PropertyInfo(Name = "Fabric Code")]
        public string FabricCode { get; set; }

        [FieldSearch(Name = "Fabric Name")]
        public string Name{ get; set; }

        [PropertyInfo(Name = "Supplier")]  
        public int FabricSupplierId { get; set; }

        [PropertyInfo(Name = "Supplier Code")]
        public string SupplierCode { get; set; }

        [PropertyInfo(Name = "Supplier Name")]      
        public string SupplierName { get; set; }

        [FieldSearch(Name = "Item Code")]
        public string ItemCode { get; set; }

        /// <summary>
        /// Cut width, convert rate, MOC and the prices are nullable decimals, so a row can leave
        /// any of them without a value instead of showing zero.
        /// </summary>
        [FieldSearch(Name = "Cut Width (cm)")]
        public decimal? CutWidth { get; set; }

        [PropertyInfo(Name = "Convert Rate")]
        public decimal? ConvertRate { get; set; }

        [PropertyInfo(Name= "MOC (meter)")]
        public decimal? MOC { get; set; }

        [PropertyInfo(Name = "Sample Price")]
        public decimal? SamplePrice { get; set; }

        /// <summary>
        /// Each price has its own currency id. Sample price, surcharge, other fee and bulk price
        /// may therefore be in different currencies, and nothing here adds them together.
        /// </summary>
        [PropertyInfo(Name = "Sample Currency")]
        public int SampleCurrencyId { get; set; }

        [PropertyInfo(Name = "Surcharge")]
        public decimal? Surcharge { get; set; }

        [PropertyInfo(Name = "Surcharge Currency")]
        public int SurchargeCurrencyId { get; set; }

        [PropertyInfo(Name = "Price Remark")]
        public string PriceRemark { get; set; }

        [PropertyInfo(Name = "Other Fee Type")]
        public int OtherFeeTypeId { get; set; }

        [PropertyInfo(Name = "Other Fee")]
        public decimal? OtherFeePrice { get; set; }

        [PropertyInfo(Name = "Other Fee Currency")]
        public int OtherFeeCurrencyId { get; set; }

        [PropertyInfo(Name = "Other Fee")]
        public string OtherFeeCurrencyName { get; set; }

        [PropertyInfo(Name = "Bulk Price")]
        public decimal? BulkPrice { get; set; }

        [PropertyInfo(Name = "Currency")]
        public int BulkCurrencyId { get; set; }

        [PropertyInfo(Name = "Quoted Date")]
        public DateTime PriceQuotedDate { get; set; }

        /// <summary>
        /// Together with the quoted date, this gives the span of the price. Unlike the prices, both
        /// dates are non-nullable DateTime values.
        /// </summary>
        [PropertyInfo(Name = "Expiry Date")]
        public DateTime PriceExpiryDate { get; set; }

        [PropertyInfo(Name = "Shrinkage (%)")]
        public decimal? Shrinkage { get; set; }
        
        /// <summary>
        /// The lead time type and count are stored separately and are only combined for display by
        /// LTWithGreige. Neither one has a display attribute of its own.
        /// </summary>
        public LeadTimeType LeadTimeWithGreigeType { get; set; }

        public int LeadTimeWithGreigeAvailable { get; set; }

        /// <summary>
        /// Joins the count with the Name of the FieldInfoAttribute on the enum value, which is
        /// looked up through the shared EnumHelper instance. For example, a count of 15 and an
        /// attribute named N read "15 N". The lookup runs again on every read.
        /// </summary>
        [PropertyInfo(Name = "LT With Greige")]
        public string LTWithGreige => $"{LeadTimeWithGreigeAvailable} {Singleton<EnumHelper<LeadTimeType, FieldInfoAttribute>>.Inst.GetAttribute(LeadTimeWithGreigeType).Name}"; 

        public LeadTimeType LeadTimeNoGreigeType { get; set; }

        public int LeadTimeNoGreige { get; set; }

        /// <summary>
        /// Built the same way as LTWithGreige, from LeadTimeNoGreige and LeadTimeNoGreigeType.
        /// </summary>
        [PropertyInfo(Name = "LT No Greige")]
        public string LTNoGreige => $"{LeadTimeNoGreige} {Singleton<EnumHelper<LeadTimeType, FieldInfoAttribute>>.Inst.GetAttribute(LeadTimeNoGreigeType).Name}";

        /// <summary>
        /// Total and TitleSummary have no display attribute, unlike the report columns above.
        /// </summary>
        public int Total { get; set; }

        public string TitleSummary { get; set; }
    }
}
