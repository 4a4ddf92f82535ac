/*
 * Maps warehouse records, scoped by company and versioned. Each record has a required name of up
 * to 200 characters and a required code of up to 50. Optional address and description fields allow
 * up to 500 characters each. Key aliases StoreId for generic model code, and a computed
 * code-plus-name string serves as the display text.
 */
using Core.Attributes.Validators;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Configs
{
    [TableInfo(TableName = "[ERP.Configs.Stores]", Name = "Kho hàng", NeedValidateDelete = true)]
    public class Store : EntityAuthor<Store>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
    {
        [Core.DataBase.ADOProvider.Attributes.FieldIdentity]
        [DataValueField0]
        public int StoreId { get; set; }
        [Field]  //Chuẩn bị cho việc validate giá trị
        public int CompanyId { get; set; }
        [Field(Name = "Tên kho")]
        [ValidatorRequire]
        [ValidatorLength(Max = 200)]
        public string Name { get; set; }
        [Field(Name = "Mã kho")]
        [ValidatorRequire]
        [ValidatorLength(Max = 50)]
        public string Code { get; set; }
        /// <summary>
        /// Computed only, with no Field attribute, so it is not a stored column. A store with code
        /// K01 and name Main shows as "K01 - Main", and a null part becomes empty text beside the
        /// dash.
        /// </summary>
        [DataTextField("Kho hàng")]
        public string NameCode => $"{Code} - {Name}";
        [Field(Name = "Địa chỉ")]
        [ValidatorLength(Max = 500)]
        public string Address { get; set; }
        [Field(Name = "Ghi chú")]
        [ValidatorLength(Max = 500)]
        public string Description { get; set; }
        [Field]
        public int Version { get; set; }
        //--- Others ---
        [JsonIgnore]
        public int Key { get => StoreId; set => StoreId = value; }
    }
}
