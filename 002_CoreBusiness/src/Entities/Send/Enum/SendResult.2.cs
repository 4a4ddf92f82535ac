/*
 * Outcome of a send: Ok (0, the default), Fail or Cancel.
 */
namespace Core.Business.Entities.Send.Enum
{
    public enum SendResult : byte
    {
        Ok = 0
        , Fail = 1
        , Cancel = 2
    }
}
