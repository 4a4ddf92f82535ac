using System;

namespace Core.DataBase.ADOProvider
{
    /// <summary>
    /// A row that records who created and who last changed it, and when.
    /// </summary>
    public interface IAuthor
    {
        int? CreatedByUserId { get; set; }

        DateTime? CreatedDate { get; set; }

        int? UpdatedByUserId { get; set; }

        DateTime? UpdatedDate { get; set; }
    }
}
