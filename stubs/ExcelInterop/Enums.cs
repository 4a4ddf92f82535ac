// Stand-in of Excel's automation interface (Microsoft.Office.Interop.Excel) for runs and tests under
// Mono, handing on to EPPlus. Only the enums and members the project calls are declared; the values
// are Excel's own.

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Direction of Range.Find (Excel's XlSearchDirection).</summary>
    public enum XlSearchDirection
    {
        xlNext = 1,
        xlPrevious = 2,
    }
}

namespace Microsoft.Office.Core
{
    /// <summary>Office's tri-state flag (office.dll's MsoTriState), as Shapes.AddPicture takes it.</summary>
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0,
        msoCTrue = 1,
        msoTriStateMixed = -2,
        msoTriStateToggle = -3,
    }
}
