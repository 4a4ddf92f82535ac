/*
 * Shared fields for mockup input and output records: integer ids for the mockup, its kind and
 * target, customer, season, size, colour and product type, the style name and number, and three
 * quantities.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Enums.ERP;
using System;

namespace Core.Business.Entities.ERP.Mockups
{
    public interface IMockupRequestQuantity
    {
        [PropertyInfo(Name = "Mockup")]
        int MockupId { get; set; }
        [PropertyInfo(Name = "Mockup Kind")]
        int MockupKindId { get; set; }
        [PropertyInfo(Name = "Mockup For")]
        int MockupTypeId { get; set; }
        [PropertyInfo(Name = "Customer")]
        int PartnerId { get; set; }
        [PropertyInfo(Name = "Season")]
        int SeasonId { get; set; }
        [PropertyInfo(Name = "Size")]
        int SizeId { get; set; }
        [PropertyInfo(Name = "Color")]
        int ColorId { get; set; }
        [PropertyInfo(Name = "Product Type")]
        int StyleCategoryId { get; set; }
        [PropertyInfo(Name = "Style Name")]
        string StyleName { get; set; }
        [PropertyInfo(Name = "Style#")]
        string StyleNoInternal { get; set; }

        [PropertyInfo(Name = "Order Qty")]
        decimal? OrderQuantity { get; set; }
        [PropertyInfo(Name = "Input Qty")]
        decimal? InputQuantity { get; set; }
        /// <summary>
        /// Of the three quantities only the actual quantity is marked required; the nullable type
        /// lets it stay unset until validation runs.
        /// </summary>
        [PropertyInfo(Name = "Actual Qty")]
        [ValidatorRequire]
        decimal? ActualQuantity { get; set; }

        /// <summary>
        /// Report status of the record; unlike the other members it has no PropertyInfo display
        /// name.
        /// </summary>
        ReportStatus State { get; set; }
    }
}
