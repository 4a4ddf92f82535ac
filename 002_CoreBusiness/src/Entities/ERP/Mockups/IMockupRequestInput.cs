/*
 * Input side of a mockup quantity record, adding a required input date to the shared quantity
 * fields.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using System;

namespace Core.Business.Entities.ERP.Mockups
{
    public interface IMockupRequestInput : IMockupRequestQuantity
    {
        [PropertyInfo(Name = "Date Input")]
        [ValidatorRequire]
        DateTime? InputDate { get; set; }
    }
}
