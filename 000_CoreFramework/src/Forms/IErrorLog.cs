using System;

namespace Core.Forms
{
    /// <summary>
    /// Lets a worker report a control's failure to its center.
    /// </summary>
    internal interface IErrorLog
    {
        void WriteLogError(string name, Exception ex);
    }
}
