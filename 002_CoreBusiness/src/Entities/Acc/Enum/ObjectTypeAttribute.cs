/*
 * Field-info attribute that adds no members of its own to its base.
 */
using Core.Attributes;
using System;

namespace Core.Business.Entities.Acc.Enum
{
    public class ObjectTypeAttribute : FieldInfoAttribute
    {

    }
}
