namespace Core.DataBase.ADOProvider.Attributes
{
    /// <summary>
    /// Where on the edit form a column is shown.
    /// </summary>
    public enum Position
    {
        TabBasic = 0
    }
}
