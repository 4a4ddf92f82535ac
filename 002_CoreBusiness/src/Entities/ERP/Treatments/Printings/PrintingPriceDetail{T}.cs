/*
 * Abstract base for printing price tier rows. Each row ties a quantity band, a colour count, a
 * size area and a product type to a price under one PrintingPriceId. It exposes FromQty and ToQty
 * as the From and To of Utility.IRange<int>, and it looks up the colour count's display name and
 * order through a shared enum helper singleton. It reports a row as empty when its band, colour
 * count and price are all unset.
 */
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Attributes.Validators;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System;
using Core.Business.Enums.ERP;

namespace Core.Business.Entities.ERP.Treatments.Printings
{
    public abstract class PrintingPriceDetail<T> : Entity<T>, IEmpty, Utility.IRange<int> where T : ModelBase, new()
    {
        [Field]
        public int PrintingPriceId { get; set; }

        [Field(Name = "Quantity From")]
        public int? FromQty { get; set; }

        [Field(Name = "Quantity To")]
        public int? ToQty { get; set; }

        [Field(Name = "Price")]
        public decimal? Price { get; set; }

        [Field(Name = "Area (cm2)")]
        public int SizeAreaId { get; set; }

        [Field(Name = "Product Type")]
        public int StyleCategoryId { get; set; }

        [Field(Name = "Remark")]
        [ValidatorLength(Max = 500)]
        public string Remark { get; set; }

        [Field]
        public int Stt { get; set; }

        public string SizeCode { get; set; }

        public string StyleCategoryName { get; set; }

        [Field(Name = "Number Of Color")]
        public ErpCommonEnum.NumberOfColorEnum NumberOfColor { get; set; }

        /// <summary>
        /// Both lookups go through the ?. operator, so they return null when GetAttribute finds no
        /// attribute for the enum value.
        /// </summary>
        public string NumberOfColorName =>
                Utility.Singleton<Utility.EnumHelper<ErpCommonEnum.NumberOfColorEnum,
                ErpCommonEnum.NumberOfColorInfoAttribute>>.Inst
                .GetAttribute(NumberOfColor)?.Name;

        public int? NumberOfColorDisplayOrder =>
                Utility.Singleton<Utility.EnumHelper<ErpCommonEnum.NumberOfColorEnum,
                ErpCommonEnum.NumberOfColorInfoAttribute>>.Inst
                .GetAttribute(NumberOfColor)?.DisplayOrder;

        /// <summary>
        /// SizeAreaId, StyleCategoryId and Remark are not checked, so a row holding only a remark
        /// and a size area still counts as empty.
        /// </summary>
        [JsonIgnore]
        public bool IsEmpty => !FromQty.HasValue && !ToQty.HasValue && NumberOfColor == 0 && !Price.HasValue;

        [JsonIgnore]
        public int? From => FromQty;

        [JsonIgnore]
        public int? To => ToQty;
    }
}
