/*
 * Int-backed callback provider kind whose only member is Unknown (0).
 */
using Core.Business.Enums;

namespace Core.Business.Entities.Send.Enum
{
    public enum TypeCallbackProvider : int
    {
        Unknown = 0
    }
}
