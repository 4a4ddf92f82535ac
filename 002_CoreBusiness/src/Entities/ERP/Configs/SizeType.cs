/*
 * Defines the size-type lookup that sizes point to through SizeTypeId. Each type has a required
 * code and a required name, both up to 50 characters, plus an optional color, a searchable
 * NameCode, a company id and a version. Key exposes SizeTypeId under the generic IModel<int>
 * contract. Size's data source joins on SizeTypeId to copy this Name into its SizeTypeName.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Configs
{
    [TableInfo(TableName = "[ERP.Configs.SizeTypes]", Name = "Bảng loại kích thước", NeedValidateDelete = true)]
    public class SizeType : EntityAuthor<SizeType>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
    {
        [Core.DataBase.ADOProvider.Attributes.FieldIdentity]
        [DataValueField0]
        public int SizeTypeId { get; set; }
        [FieldSearch(Name = "Code")]
        [ValidatorRequire]
        [ValidatorLength(Max = 50)]
        public string Code { get; set; }
        [FieldSearch(Name = "Type Name")]
        [ValidatorRequire]
        [DataTextField("SizeType")]
        [ValidatorLength(Max = 50)]
        public string Name { get; set; }
        [Field(Name = "Color")]
        public string Color { get; set; }
        /// <summary>
        /// NameCode is a stored search field set independently of Code and Name, unlike Store's
        /// computed NameCode.
        /// </summary>
        [FieldSearch(Name = "SizeType")]
        public string NameCode { get; set; }
        [Field]  //Chuẩn bị cho việc validate giá trị
        public int CompanyId { get; set; }
        [Field]
        public int Version { get; set; }
        //--- Others ---
        [JsonIgnore]
        public int Key { get => SizeTypeId; set => SizeTypeId = value; }
    }
}
