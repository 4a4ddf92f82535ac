/*
 * Describes a useful-link record in the Core.Links table, which is either an external link or a
 * library entry as given by the Type enum, and is scoped by company and a system flag. The nested
 * DataSource serves paged lists. GetEntities fetches one page filtered by CompanyId and Name,
 * passing start, length, sort field and direction. GetTotal counts rows with those same two
 * filters, so the total matches the filtered list.
 */
using System.Collections.Generic;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Attributes;
using Core.Extensions;
using static Core.Business.MainDb;
using Core.Utility;

namespace Core.Business.Entities
{
    /// <summary>
    /// Đường dẫn hữu ích
    /// </summary>
    [TableInfo(TableName = "[Core.Links]", Name = "Đường dẫn hữu ích")]
    public class Link : EntityAuthor<Link>, IModel<int>, ICompanyValidate, ICommonSystem, IEntityForLogShowName, IVersion
    {
        /// <summary>
        /// The enum is backed by a byte, so any added value must stay within 0 to 255.
        /// </summary>
        public enum Type : byte
        {
            [FieldInfo(Name = "Link ngoài")]
            ExternalLink = 0,
            [FieldInfo(Name = "Thư viện")]
            Library = 1
        }
        
        #region Properties
        [Field(IsKey = true, IsIdentity = true)]
        public int LinkId { get; set; }
        [Field(Name = "Tên đường dẫn")]
        public string Name { get; set; }
        [Field(Name = "Đường dẫn")]
        public string PathLink { get; set; }
        [Field(Name = "Công ty")]
        public int CompanyId { get; set; }
        [Field(Name = "Hệ thống")]
        public bool IsSystem { get; set; }
        [Field(Name = "Ghi chú")]
        public string Description { get; set; }
        /// <summary>
        /// Exposes LinkId as the key required by IModel&lt;int&gt;. It has no Field attribute, so
        /// it aliases the identity column rather than adding another.
        /// </summary>
        public int Key { get => LinkId; set => LinkId = value; }
        [Field]
        public int Version { get; set; }
        [Field(Name = "Loại")]
        public Type LinkType { get; set; }
        [Field(Name = "Đường link")]
        public string ExternalLink { get; set; }
        #endregion

        #region Class
        public class DataSource : DataSource<Link>.Module, ICompanyNeedDefault, ICompanyValidate
        {
            public int CompanyId { get; set; }
            public string Name { get; set; }

            protected override List<Link> GetEntities()
            {
                return Link.Inst.ExeStoreToList<Link>("sp_Core_Links_GetData", CompanyId, Name, Start, Length, FieldOrder, Dir);
            }

            protected override int GetTotal()
            {
                return Link.Inst.SelectFirstValue<int>("sp_Core_Links_GetData_Count", CompanyId, Name);
            }
        }
        #endregion
    }
}
