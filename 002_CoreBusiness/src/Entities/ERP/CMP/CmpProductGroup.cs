/*
 * Entity mapped to [ERP.Configs.CMP.ProductGroups]. It holds a company's product groups: a
 * required code and name, an optional remark and an Activated flag. Unlike the neighbouring CMP
 * entities, it does not implement IVersion and has no Version field. Key is a JsonIgnore alias of
 * CmpProductGroupId, used through IModel<int>. NeedValidateDelete is set on the table info.
 */
using Core.Attributes.Validators;
using Core.Business.Entities;
//using Core.Business.Entities.Procedures;
using static Core.Business.Entities.ERP.PO.PurchaseOrder.Style;
//using Core.Business.Model;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
//using Core.Business.Entities.ERP.PO.PurchaseOrder.QuotationSources;
//using Core.Business.Entities.ERP.PO.PurchaseOrder.Quotations;
//using Core.Business.Entities.ERP.Inventory.Active.SalesDocument;

namespace Core.Business.Entities.ERP.CMP
{
    [TableInfo(TableName = "[ERP.Configs.CMP.ProductGroups]", NeedValidateDelete = true, Name = "CmpProductGroup")]
    public class CmpProductGroup : MainDb.EntityAuthor<CmpProductGroup>, IModel<int>, ICompanyValidate, IEntityForLogShowName
    {
        #region Dinh danh doi tuong
        [FieldIdentity]
        [DataValueField0]
        public int CmpProductGroupId { get; set; }
        /// <summary>
        /// Key reads and writes CmpProductGroupId; JsonIgnore keeps it out of serialized output.
        /// </summary>
        [JsonIgnore]
        public int Key
        {
            get
            {
                return CmpProductGroupId;
            }

            set
            {
                CmpProductGroupId = value;
            }
        }
        /// <summary>
        /// Required, at most 50 characters, and searchable as "Code".
        /// </summary>
        [ValidatorRequire()]
        [ValidatorLength(Max = 50)]
        [FieldSearch(Name = "Code")]
        public string Code { get; set; }
        /// <summary>
        /// Required, at most 150 characters. It is also the display text labelled "Product Group".
        /// </summary>
        [ValidatorRequire()]
        [ValidatorLength(Max = 150)]
        [FieldSearch(Name = "Name")]
        [DataTextField("Product Group")]
        public string Name { get; set; }
        /// <summary>
        /// Optional free text, limited to 500 characters.
        /// </summary>
        [Field(Name = "Remark")]
        [ValidatorLength(Max = 500)]
        public string Remark { get; set; }
        [Field(Name = "Activated")]
        public bool Activated { get; set; }
        #endregion

        #region Workflow
        /// <summary>
        /// Owning company, used for company checks through ICompanyValidate.
        /// </summary>
        [Field]
        public int CompanyId { get; set; }
        #endregion workflow
    }
}
