/*
 * Models a shipment destination record and its child rows of shipment codes, shipping types and
 * delivery dates. The parent points to a Warehouse through PartnerWarehouseId and to a Nationality
 * through NationalityId. It also carries its own warehouse name, code and contact fields. The
 * nested Detail rows link back through ShipmentInforId, which Detail exposes as KeyForeign.
 * GetDetails loads every detail for a parent key. The shipping-mode name and code properties on
 * both types come from the ShippingTypesAttribute on the enum value, read through a singleton
 * EnumHelper.
 */
using System;
using System.Collections.Generic;
using Core.Attributes;
using Core.Utility;
using Core.Utility.Json;
using Core.DataBase.ADOProvider.Attributes;
using Core.DataBase.ADOProvider;
using Core.Web.WebBase.HtmlBuilders;
using Core.Attributes.Validators;
using Core.Web.WebBase;
using Core.Extensions;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Destinations
{
    using Core.Business.Entities.ST;
    using Core.Business.Entities.ST.Configs;
    //using Core.Business.Entities.ST.Fabrics.Details;
    using Core.Business.Entities.ERP.Configs;
    using System.Collections.Generic;
    using static Core.Business.Entities.ERP.Configs.Fabric;
    using static Core.Business.Entities.ERP.Configs.Fabric.FabricSupplier.Detail;
    using Core.Business.Services;

    [TableInfo("[ERP.Destinations.ShipmentInfors]", Name = "ShipmentInfor", NeedValidateDelete = false)]
    public class ShipmentInfor : MainDb.EntityAuthor<ShipmentInfor>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
    {
        [FieldIdentity, DataValueField0]
        public int ShipmentInforId { get; set; }
        /// <summary>
        /// Stores the key of a Warehouse row, yet the warehouse name, code, store, address, port
        /// and contacts below are separate fields with their own length limits.
        /// </summary>
        [Field(Name = "Warehouse", TypeRef = typeof(Warehouse))]
        public int PartnerWarehouseId { get; set; }
        [Field(Name = "Order# (Internal)")]
        public int PurchaseOrderId { get; set; }
        [Field(Name = "Warehouse Name")]
        [ValidatorLength(Max = 300)]
        public string WarehouseName { get; set; }
        [Field(Name = "Warehouse ID")]
        [ValidatorLength(Max = 20)]
        public string WarehouseCode { get; set; }
        [Field(Name = "Store")]
        [ValidatorLength(Max = 50)]
        public string Store { get; set; }
        [Field(Name = "Address")]
        [ValidatorLength(Max = 400)]
        public string Address { get; set; }
        /// <summary>
        /// ValidatorDenyValue0 rejects 0, so a destination must be chosen before the record
        /// validates; NationName beside it holds only display text.
        /// </summary>
        [Field(Name = "Destination", TypeRef = typeof(Nationality))]
        [ValidatorDenyValue0]
        public int NationalityId { get; set; }        
        [Field(Name = "Port")]
        [ValidatorLength(Max = 100)]
        public string Port { get; set; }
        [Field]
        [ValidatorLength(Max = 200)]
        public string Contact { get; set; }
        [Field]
        [ValidatorLength(Max = 50)]
        public string Tel { get; set; }
        [Field]
        [ValidatorLength(Max = 50)]
        public string Mobile { get; set; }
        [Field]
        public int CompanyId { get; set; }
        [Field]
        public int Version { get; set; }

        [PropertyInfo(Name = "Destination")]
        public string NationName { get; set; }
        /// <summary>
        /// Key aliases the identity so generic IModel&lt;int&gt; code reads and writes
        /// ShipmentInforId; JsonIgnore keeps the id from being serialized a second time.
        /// </summary>
        [JsonIgnore]
        public int Key { get => ShipmentInforId; set => ShipmentInforId = value; }

        /// <summary>
        /// These PropertyInfo members have the same names and types as the Detail fields, not
        /// persisted through Field attributes on this class.
        /// </summary>
        [PropertyInfo(Name = "Shipping Code")]
        public string ShipmentCode { get; set; }

        [PropertyInfo(Name = "Delivery Date")]
        [JsonConverter(typeof(DateNullConverter))]
        public DateTime? DeliveryDate { get; set; }

        [PropertyInfo]
        public ShippingTypes ShippingType { get; set; }
        [PropertyInfo]
        public int PartnerId { get; set; }
        [PropertyInfo(Name = "Shipping Mode")]
        public string ShippingTypeName
        {
            get
            {
                // Unknown gives an empty string without consulting the attribute; any other value
                // gives the attribute's Name, or null when that enum value has no attribute.
                if (ShippingType != ShippingTypes.Unknown)
                {
                    return Singleton<EnumHelper<ShippingTypes, ShippingTypesAttribute>>.Inst.GetAttribute(ShippingType)?.Name;
                }
                return string.Empty;
            }
        }


        [PropertyInfo(Name = "Ship Mode ID")]
        public string ShippingTypeCode
        {
            get
            {
                // There is no Unknown guard here, so Unknown returns whatever Code its attribute
                // carries, or null if it has none.
                return Singleton<EnumHelper<ShippingTypes, ShippingTypesAttribute>>.Inst.GetAttribute(ShippingType)?.Code;
            }
        }

        [PropertyInfo]
        public int ShipmentInforDetailId { get; set; }


        [JsonIgnore]
        public string Name => WarehouseName;

        /// <summary>
        /// Child row; ShipmentInforId ties each detail to one parent, and KeyForeign exposes that
        /// link for IModelForeign.
        /// </summary>
        [TableInfo("[ERP.Destinations.ShipmentInfors.Details]", Name = "Detail", NeedValidateDelete = false)]
        public class Detail : MainDb.Entity<Detail>, IModel<int>, IEmpty, IModelForeign<int, Detail>, IEntityForLogShowName
        {
            [FieldIdentity, DataValueField0]
            public int ShipmentInforDetailId { get; set; }
            [Field(Name = "Shipment Code"), ValidatorLength(Max = 100)]
            public string ShipmentCode { get; set; }
            [Field]
            public int ShipmentInforId { get; set; }
            [Field(Name = "Shipping Type")]
            public ShippingTypes ShippingType { get; set; }
            [Field]
            [JsonConverter(typeof(DateNullConverter))]
            public DateTime? DeliveryDate { get; set; }

            [JsonIgnore]
            public int Key { get => ShipmentInforDetailId; set => ShipmentInforDetailId = value; }

            /// <summary>
            /// Empty only when both the delivery date is null and the type is Unknown; a row
            /// holding just a shipment code still counts as empty.
            /// </summary>
            [JsonIgnore]
            public bool IsEmpty => DeliveryDate.IsNull() && ShippingType == ShippingTypes.Unknown;

            [PropertyInfo(Name = "Ship Mode")]
            public string ShippingTypeName
            {
                get
                {
                    // Unlike the parent's ShippingTypeName, Unknown is not turned into an empty
                    // string here.
                    return Singleton<EnumHelper<ShippingTypes, ShippingTypesAttribute>>.Inst.GetAttribute(ShippingType)?.Name;
                }
            }

            [PropertyInfo(Name = "Ship Mode ID")]
            public string ShippingTypeCode
            {
                get
                {
                    return Singleton<EnumHelper<ShippingTypes, ShippingTypesAttribute>>.Inst.GetAttribute(ShippingType)?.Code;
                }
            }
            [JsonIgnore]
            public int KeyForeign { get => ShipmentInforId; set => ShipmentInforId = value; }

            public int Stt { get; set; }
            public bool Editted { get; set; }
            [JsonIgnore]
            public string Name => ShipmentCode;
            /// <summary>
            /// Builds a Datasource with ShipmentInforId set to key, leaving ShipmentInforDetailId
            /// at its default 0, and returns the rows PrepairAndGet produces.
            /// </summary>
            public List<Detail> GetDetails(int key)
            {
                return new Datasource
                {
                    ShipmentInforId = key
                }.PrepairAndGet();
            }
            public class Datasource : Services.DataSourceAuto<Detail>
            {
                [Where.Equal]
                public int ShipmentInforId { get; set; }

                [Where.Equal]
                public int ShipmentInforDetailId { get; set; }
            }
        }
    }
}
