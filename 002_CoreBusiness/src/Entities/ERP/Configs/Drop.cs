/*
 * Each drop pairs a required code of at most 50 characters with a free-form name and description,
 * and is scoped to a company and versioned. Display text is built from the stored code and name
 * rather than stored in the table.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Configs
{
    /// <summary>
    /// Đợt
    /// </summary>
    [TableInfo(TableName = "[ERP.Configs.Drops]", Name = "Drop", NeedValidateDelete = true)]
    public class Drop : MainDb.EntityAuthor<Drop>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
    {
        #region Properties

        /// <summary>
        /// Mã Đợt
        /// </summary>
        [FieldIdentity, DataValueField(0)]
        public int DropId { get; set; }

        /// <summary>
        /// Mã Đợt
        /// </summary>
        [FieldSearch(Name = "Drop Code"), ValidatorRequire, DataTextField("Drop"), ValidatorLength(Max = 50)]
        public string Code { get; set; }

        /// <summary>
        /// Tên Đợt
        /// </summary>
        [FieldSearch(Name = "Drop Name")]
        public string Name { get; set; }

        /// <summary>
        /// Mô Tả
        /// </summary>
        [FieldSearch(Name = "Description"), ValidatorLength(Max = 500)]
        public string Description { get; set; }
        /// <summary>
        /// CompanyId
        /// </summary>
        [Field]
        public int CompanyId { get; set; }

        /// <summary>
        /// Phiên bản cập nhật gần nhất
        /// </summary>
        [Field]
        public int Version { get; set; }

        /// <summary>
        /// NameCode has no setter and no Field attribute, so it is computed on each read and never
        /// written back. For Code "D01" and Name "Spring" it yields "D01 - Spring". A null Name
        /// still gives "D01 - ", because interpolation renders null as empty text.
        /// </summary>
        [PropertyInfo(Name = "Drop")]
        public string NameCode
        {
            get { return $"{Code} - {Name}"; }
        }
        #endregion
        #region IModel Implements

        /// <summary>
        /// Key reads and writes DropId, so the identity is serialized only once, under DropId.
        /// </summary>
        [JsonIgnore]
        public int Key { get => DropId; set => DropId = value; }

        #endregion
    }
}
