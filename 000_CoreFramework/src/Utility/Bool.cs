namespace Core.Utility
{
    /// <summary>
    /// A yes/no filter value that can also be left unset: None filters nothing, True and False ask for that value.
    /// </summary>
    public enum Bool : byte
    {
        None = 0,
        True = 1,
        False = 2
    }
}
