/*
 * Entity mapped to the [CRM.EnterPriseSizes] table. It holds a company's enterprise-size entries,
 * each with a required code and name, an Activated flag and a version. Key and Name are JsonIgnore
 * aliases over EnterPriseSizeId and EnterPriseSizeName. They satisfy the IModel<int> and
 * IEntityForLogShowName contracts without writing the same value into JSON twice.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using System;

namespace Core.Business.Entities.CRM
{
    [TableInfo(TableName = "[CRM.EnterPriseSizes]", Name = "Enterprise Size")]
    public class EnterpriseSize : MainDb.EntityAuthor<EnterpriseSize>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
    {
        #region Dinh danh doi tuong
        [FieldIdentity]
        [DataValueField0]
        public int EnterPriseSizeId { get; set; }
        /// <summary>
        /// Required and capped at 300 characters. It is also the text shown as "Enterprise Size"
        /// when the entity is offered as a choice.
        /// </summary>
        [FieldSearch(Name = "Name")]
        [ValidatorRequire()]
        [ValidatorLength(Max = 300)]
        [DataTextField("Enterprise Size")]
        public string EnterPriseSizeName { get; set; }
        /// <summary>
        /// Required; the length limit here is 100, tighter than the name's limit.
        /// </summary>
        [FieldSearch(Name = "Code")]
        [ValidatorRequire()]
        [ValidatorLength(Max = 100)]
        public string EnterPriseSizeCode { get; set; }
        [Field(Name = "Activated")]
        public bool Activated { get; set; }

        #endregion

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int Version { get; set; }
        [JsonIgnore]
        public int Key
        {
            get
            {
                return EnterPriseSizeId;
            }

            set
            {
                EnterPriseSizeId = value;
            }
        }
        /// <summary>
        /// Read-only view of EnterPriseSizeName. It has no setter, so assigning a name must go
        /// through EnterPriseSizeName.
        /// </summary>
        [JsonIgnore]
        public string Name
        {
            get
            {
                return EnterPriseSizeName;
            }
        }
    }
}
