/*
 * Email providers; Gmail uses a GmailProvider attribute and Unknown a Vietnamese placeholder
 * label.
 */
using Core.Attributes;
using System;

namespace Core.Business.Entities.Send.Enum
{
    public enum EmailProvider : byte
    {
        [FieldInfo(Name = "-- Chọn công cụ mail --")]
        Unknown = 0,
        [GmailProvider(Name = "Gmail")]
        Gmail = 1,
    }
}
