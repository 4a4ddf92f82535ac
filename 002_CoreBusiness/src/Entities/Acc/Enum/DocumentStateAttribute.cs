/*
 * Field-info attribute that adds a Bg string to its base.
 */
using Core.Attributes;

namespace Core.Business.Entities.Acc.Enum;

public class DocumentStateAttribute : FieldInfoAttribute
{
    public string Bg { get; set; }
}
