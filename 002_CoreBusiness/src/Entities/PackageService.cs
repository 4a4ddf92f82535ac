using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Exceptions;
using Core.Attributes;
using static Core.Business.MainDb;
//using Core.Web.Security;
using Core.Attributes.Validators;
using Core.Web.WebBase.HtmlBuilders;

namespace Core.Business.Entities
{
    /// <summary>
    /// Nhóm quyền
    /// </summary>
    [TableInfo(TableName = "PackageServices", Name = "Nhóm quyền", NeedValidateDelete = true)]
    public class PackageService : Entity<PackageService>, IModel<int>
    {

        #region Properties

        /// <summary>
        ///  Id nhóm chức năng
        /// </summary>
        [Field(IsKey = true, IsIdentity = true), DataValueField0]
        public int PackageServiceId { get; set; }

        /// <summary>
        /// Tên gói dịch vụ
        /// </summary>
        [FieldSearch(Name = "Package Name", Description = "Tên gói dịch vụ"),
         DataTextField("Nhóm quyền"), ValidatorRequire]
        public string Name { get; set; }

        /// <summary>
        /// Người tạo mẫu bảng tin
        /// </summary>
        [Field(Name = "Mẫu bảng tin của")]
        public int UserIdForDashBoard { get; set; }

        /// <summary>
        /// Danh sách bảng tin
        /// </summary>
        [Field(Name = "Bảng tin")]
        public string DashBoardTabIds { get; set; }

        /// <summary>
        /// Unlike the stored properties, Row has no Field attribute, so it is not mapped as a
        /// column like them.
        /// </summary>
        [PropertyInfo(Name = "Stt")]
        public int Row { get; set; }

        /// <summary>
        /// Alias of PackageServiceId for IModel&lt;int&gt;; writing Key changes the identity value.
        /// </summary>
        public int Key { get => PackageServiceId; set => PackageServiceId = value; }
        #endregion
    }
}
