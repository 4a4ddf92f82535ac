/*
 * Byte-sized light/dark classification whose FieldInfo names label each value; MEDIUM (2) displays
 * as SENSITIVE, and Unknown (0) is the placeholder entry.
 */
using Core.Attributes;
using System;

namespace Core.Business.Entities.ERP.IPO
{
    public enum LDType : byte
    {
        [FieldInfo(Name = "-- L/D Type --")]
        Unknown = 0,
        [FieldInfo(Name = "LIGHT")]
        LIGHT = 1,
        [FieldInfo(Name = "SENSITIVE")]
        MEDIUM = 2,
        [FieldInfo(Name = "DARK")]
        DARK = 3,
    }
}
