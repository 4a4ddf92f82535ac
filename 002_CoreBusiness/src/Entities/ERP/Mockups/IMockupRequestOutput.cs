/*
 * Output side of a mockup quantity record: a required output date and pass quantity, plus optional
 * defect and missing quantities and a remark.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using System;

namespace Core.Business.Entities.ERP.Mockups
{
    public interface IMockupRequestOutput : IMockupRequestQuantity
    {
        [PropertyInfo(Name = "Date Output")]
        [ValidatorRequire]
        DateTime? OutputDate { get; set; }
        [PropertyInfo(Name = "Defect Qty")]
        decimal? Defect { get; set; }
        [PropertyInfo(Name = "Pass")]
        [ValidatorRequire]
        decimal? PassQuantity { get; set; }
        [PropertyInfo(Name = "Missing Qty")]
        decimal? Missing { get; set; }
        /// <summary>
        /// Remark is capped at 500 by its length validator.
        /// </summary>
        [PropertyInfo(Name = "Remark")]
        [ValidatorLength(Max = 500)]
        string Remark { get; set; }
    }
}
