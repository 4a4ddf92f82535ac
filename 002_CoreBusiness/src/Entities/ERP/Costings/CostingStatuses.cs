namespace Core.Business.Entities.ERP.Costings
{
    /// <summary>
    /// Status of a costing sheet, stored in its Status column and read by the trim costing lines
    /// and the pre-costing views through their join to the sheet. Names are shown through the
    /// FieldInfo attribute of each value.
    /// </summary>
    public enum CostingStatuses : byte
    {
    }
}
