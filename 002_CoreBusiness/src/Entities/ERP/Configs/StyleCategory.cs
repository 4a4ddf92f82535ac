/*
 * Models a tree of product-type categories in which each row names its parent through ParentId.
 * The ITreeItem members expose id, name and parent as objects, so generic tree code can nest rows
 * without knowing this type. TreeLevel is not a stored field and is left for tree code to set.
 * Lead time must not be negative, and company and version follow the same pattern as the other
 * config entities.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility.Trees;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Configs
{
    [TableInfo(TableName = "[ERP.Configs.StyleCategories]", Name = "Product Type", NeedValidateDelete = true)]
    public class StyleCategory : EntityAuthor<StyleCategory>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion, ITreeItem
    {
        [Core.DataBase.ADOProvider.Attributes.FieldIdentity]
        [DataValueField0]
        public int StyleCategoryId { get; set; }
        [FieldSearch(Name = "Code")]
        [ValidatorRequire]
        public string Code { get; set; }
        [FieldSearch(Name = "Name")]
        [DataTextField("Product Type")]
        [ValidatorRequire]
        public string Name { get; set; }
        /// <summary>
        /// Parent links point into this same table, and ParentId is exposed to tree code through
        /// TreeItemParent.
        /// </summary>
        [FieldParent(Name = "Product Type")]
        public int ParentId { get; set; }
        [Field(Name = "Lead Time")]
        [ValidatorRange(RangeType.GreaterEqual, Min = 0)]
        public int LeadTime { get; set; }
        [Field]  //Chuẩn bị cho việc validate giá trị
        public int CompanyId { get; set; }
        [Field]
        public int Version { get; set; }
        //--- Others ---
        [JsonIgnore]
        public object TreeItemId => StyleCategoryId;
        [JsonIgnore]
        public string TreeItemName { get => Name; set => Name = value; }
        [PropertyInfo(Name = "Parent")]
        [JsonIgnore]
        public object TreeItemParent => ParentId;
        [JsonIgnore]
        public int TreeLevel { get; set; }
        [JsonIgnore]
        public int Key { get => StyleCategoryId; set => StyleCategoryId = value; }
    }
}
