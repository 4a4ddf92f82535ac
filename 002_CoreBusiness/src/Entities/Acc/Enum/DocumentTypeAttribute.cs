/*
 * Field-info attribute that adds a byte Group and a Bg string.
 */
using System;
using Core.Attributes;

namespace Core.Business.Entities.Acc.Enum;

public class DocumentTypeAttribute : FieldInfoAttribute
{
    public byte Group { get; set; }

    public string Bg { get; set; }
}
