/*
 * Entity mapped to the [CRM.Deliveries] table. It stores one delivery method for a company: its
 * identity, code, name and version number. Code and Name are both required and are the searchable
 * fields. Key reads and writes DeliveryId directly, so code that works through IModel<int> uses
 * the same identity value.
 */
using Core.Attributes;
using Core.Attributes.Validators;
//using Core.Business.Entities.ERP.Settings;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using System;

namespace Core.Business.Entities.CRM
{
    [TableInfo(TableName = "[CRM.Deliveries]", Name = "Delivery Method")]
    public class Delivery : MainDb.EntityAuthor<Delivery>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
    {
        #region Dinh danh doi tuong
        [FieldIdentity]
        [DataValueField0]
        public int DeliveryId { get; set; }
        [Field(Name = "Company")]
        public int CompanyId { get; set; }
        [FieldSearch(Name = "Code")]
        [ValidatorRequire()]
        public string Code { get; set; }
        [FieldSearch(Name = "Name")]
        [ValidatorRequire()]
        [DataTextField("Delivery Method")]
        public string Name { get; set; }
        #endregion

        /// <summary>
        /// Key is a plain alias for DeliveryId with no JsonIgnore, so serialized output carries the
        /// same number under both names.
        /// </summary>
        public int Key
        {
            get
            {
                return DeliveryId;
            }

            set
            {
                DeliveryId = value;
            }
        }
        #region Version
        /// <summary>
        /// Stored version number, exposed through IVersion.
        /// </summary>
        [Field]
        public int Version { get; set; }
        #endregion
    }
}
