using Core.Attributes.Validators;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Configs
{
    /// <summary>
    /// Đại Lục
    /// </summary>
    [TableInfo(TableName = "[ERP.Configs.Continents]", Name = "Continent", NeedValidateDelete = true)]
    public class Continent : MainDb.EntityAuthor<Continent>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
    {
        #region Properties

        /// <summary>
        /// Mã Đại Lục
        /// </summary>
        [FieldIdentity, DataValueField(0)]
        public int ContinentId { get; set; }

        /// <summary>
        /// Tên Đại Lục
        /// </summary>
        [FieldSearch(Name = "Continent Name"), DataTextField("Continent")]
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
        #endregion

        #region IModel Implements

        /// <summary>
        /// Key aliases ContinentId and is excluded from JSON output. Name carries no
        /// ValidatorRequire, so a continent can be saved without a name even though Name is the
        /// display text in lists; only Description is length-checked, at 500 characters. CompanyId
        /// scopes each row.
        /// </summary>
        [JsonIgnore]
        public int Key { get => ContinentId; set => ContinentId = value; }

        #endregion
    }
}
