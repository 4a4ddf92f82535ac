/*
 * Work progress: Unknown is 0, then Doing 1, Done 2 and Error 3 implicitly.
 */
namespace Core.Business.Enums
{
    public enum WorkState :byte
    {
        Unknown = 0
        , Doing
        , Done
        , Error
    }
}
