/*
 * Models a customer's warehouse, the record that ShipmentInfor.PartnerWarehouseId refers to by its
 * TypeRef. The customer, warehouse name and destination nation must all be set, with zero rejected
 * for the two ids. Key and Name alias the identity and the warehouse name for generic model and
 * log code.
 */
using System;
using Core.Attributes;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase;
using Core.Extensions;
using Core.Web.WebBase.HtmlBuilders;
using System.ComponentModel.DataAnnotations;
using Core.Settings;
using Core.Attributes.Validators;
using Core.Utility;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ST;
using Core.Business.Services;
using Core.Utility.Json;
using static Core.Business.Services.Where;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Destinations
{
    using Core.Business.Entities.ST.Configs;
    using Core.Business.Entities.CRM;
    using Core.Business.Services;

    [TableInfo("[ERP.Destinations.Warehouses]", Name = "Warehouse", NeedValidateDelete = true)]
    public class Warehouse : MainDb.EntityAuthor<Warehouse>, IModel<int>, IVersion, ICompanyNeedDefault, ICompanyValidate, IEntityForLogShowName
    {
        [FieldIdentity, DataValueField0]
        public int PartnerWarehouseId { get; set; }
        /// <summary>
        /// Required and non-zero, so every warehouse belongs to a customer; PartnerName only
        /// carries that customer's display text.
        /// </summary>
        [Field(Name = "Customer", TypeRef = typeof(Partner)), ValidatorRequire, ValidatorDenyValue0]
        public int PartnerId { get; set; }
        [PropertyInfo(Name = "Customer")]
        public string PartnerName { get; set; }
        /// <summary>
        /// Searchable and used as the list text; required, with the same 300-character cap as
        /// ShipmentInfor.WarehouseName.
        /// </summary>
        [FieldSearch(Name = "Warehouse Name"), ValidatorRequire, ValidatorLength(Max = 300), DataTextField("Warehouse")]
        public string WarehouseName { get; set; }
        /// <summary>
        /// This 20-character cap matches ShipmentInfor.WarehouseCode, but Store, Address, Port,
        /// Contact, Tel and Mobile below have no length validator here, while ShipmentInfor caps
        /// its fields of the same names.
        /// </summary>
        [Field(Name = "Warehouse Code"),ValidatorLength(Max = 20)]
        public string WarehouseCode { get; set; }       
        [Field(Name = "Store")]
        public string Store { get; set; }
        [Field(Name = "Address")]
        public string Address { get; set; }
        [Field(Name = "Destination", TypeRef = typeof(Nationality)), ValidatorRequire, ValidatorDenyValue0]
        public int NationalityId { get; set; }
        [PropertyInfo(Name = "Destination")]
        public string NationName { get; set; }
        [Field(Name = "Port")]
        public string Port { get; set; }
        [Field(Name = "Contact")]
        public string Contact { get; set; }
        [Field(Name = "Tel")]
        public string Tel { get; set; }
        [Field(Name = "Mobile")]
        public string Mobile { get; set; }
        [Field(Name = "Handle By")]
        public string HandleBy { get; set; }
        [Field(Name = "Activated")]
        public bool Activated { get; set; }
        [Field]
        public int Version { get; set; }
        [Field]
        public int CompanyId { get; set; }
                
        /// <summary>
        /// JsonIgnore keeps these aliases out of JSON so PartnerWarehouseId and WarehouseName
        /// appear once.
        /// </summary>
        [JsonIgnore]
        public int Key { get => PartnerWarehouseId; set => PartnerWarehouseId = value; }
        [JsonIgnore]
        public string Name => WarehouseName;
    }
}
