/*
 * Work type of an order, sample or bulk, with Unknown (0) as the placeholder option.
 */
using Core.Attributes;
using System;

namespace Core.Business.Entities.ERP.PO
{
    public enum WorkTypes : byte
    {
        [FieldInfo(Name = "-- Work Type --")]
        Unknown = 0,
        [FieldInfo(Name = "Sample")]
        Sample = 1,
        [FieldInfo(Name = "Bulk")]
        Bulk = 2,
    }
}
