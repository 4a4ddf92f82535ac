using Core.Attributes.Validators;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Configs
{
    /// <summary>
    /// Danh mục Màu Sắc
    /// </summary>
    [TableInfo(TableName = "[ERP.Configs.Colors]", Name = "Color", NeedValidateDelete = true)]
    public class Color : MainDb.EntityAuthor<Color>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
    {
        #region Properties

        /// <summary>
        /// Mã Màu
        /// </summary>
        [FieldIdentity, DataValueField(0)]
        public int ColorId { get; set; }

        /// <summary>
        /// Mã màu
        /// </summary>
        [FieldSearch(Name = "Code"), ValidatorRequire, ValidatorLength(Max = 50)]
        public string Code { get; set; }

        /// <summary>
        /// Tên Màu
        /// </summary>
        [FieldSearch(Name = "Name"), ValidatorRequire, DataTextField("Color"), ValidatorLength(Max = 50)]
        public string Name { get; set; }

        /// <summary>
        /// Mã RGB
        /// </summary>
        [FieldSearch(Name = "Mã RGB")]
        public string ColorRGB { get; set; }

        /// <summary>
        /// Color Full
        /// </summary>
        [FieldSearch(Name = "Color")]
        public string NameCode { get; set; }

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
        #endregion

        #region IModel Implements
        /// <summary>
        /// Key aliases ColorId for the IModel contract and is kept out of JSON so the id is
        /// serialized only once as ColorId. The Code and Name fields are both required and limited
        /// to 50 characters; ColorRGB and NameCode have no validators, so either may be empty. Rows
        /// are scoped by CompanyId, and the Version field records the most recent update of the
        /// colour.
        /// </summary>
        [JsonIgnore]
        public int Key { get => ColorId; set => ColorId = value; }
        #endregion
    }
}
