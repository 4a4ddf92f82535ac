/*
 * Maps packing-style rows and their per-size quantity rows to database tables, and defines the
 * query builders that read and update them. PackingStyle's columns are the properties with Field
 * attributes; its display-only properties are filled by DataSource, which joins the order style,
 * lookup configs, shipment detail and header, and a translated nation name. The nested sources
 * narrow that query: ForList adds order codes and sent or breakdown filters, ForChangeRequest
 * keeps only rows without a parent random id, StoreSent flags unsent rows of an order as sent, and
 * StoreRemoveShipmentInfor unlinks shipment details. Size rows name their PackingStyleId and load
 * size name and code through their own DataSource.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.PO;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Core.Business.Entities.ERP.Destinations
{
    /// <summary>
    /// Deletion of a packing style is checked against other tables, with the size table excluded
    /// from that check.
    /// </summary>
    [TableInfo(TableName = "[ERP.Destinations.PackingStyles]", Name = "Packing", NeedValidateDelete = true)]
    [TableExcludeValidateDelete(TableName = "[ERP.Destinations.PackingStyles.Sizes]")]
    public class PackingStyle : MainDb.EntityAuthor<PackingStyle>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion, IModelForeign<int, PackingStyle>, IModelForeign<int>, IEmpty
    {
        [FieldIdentity]
        public int PackingStyleId { get; set; }
        [Field]
        public int CompanyId { get; set; }


        [FieldSearch(Name = "Style# (Shipping)")]
        [ValidatorLength(Max = 200)]
        public string StyleShipping { get; set; }
        [Field(TypeRef = typeof(PurchaseOrder))]
        public int PurchaseOrderId { get; set; }
        [Field]
        public int Version { get; set; }
        [Field(TypeRef = typeof(ShipmentInfor))]
        public int ShipmentInforId { get; set; }
        [Field(TypeRef = typeof(ShipmentInfor.Detail))]
        public int ShipmentInforDetailId { get; set; }


        [Field(TypeRef = typeof(PurchaseOrder.Style))]
        public int StyleId { get; set; }
        [Field(Name = "Total")]
        public decimal? Total { get; set; }
        [Field]
        public int PackingStyleIdParent { get; set; }
        [Field]
        public int RandomId { get; set; }
        /// <summary>
        /// Zero or NULL here marks a top-level row, the case ForChangeRequest selects.
        /// </summary>
        [Field]
        public int RandomIdParent { get; set; }
        [Field]
        public bool BreakDownQty { get; set; }
        /// <summary>
        /// These two columns are not written by ordinary updates; StoreSent.Sent is the path that
        /// sets them.
        /// </summary>
        [FieldDenyUpdate]
        public bool SentToPackingAndShipping { get; set; }
        [FieldDenyUpdate(Name = "Sent Date")]
        public DateTime? SentDate { get; set; }
        [Field]
        public int Stt { get; set; }

        /// <summary>
        /// Key aliases the identity column and is left out of JSON so the id is not serialized
        /// twice.
        /// </summary>
        [JsonIgnore]
        public int Key
        {
            get { return PackingStyleId; }
            set { PackingStyleId = value; }
        }

        [JsonIgnore]
        public string Name => StyleShipping;
        /// <summary>
        /// From here down to WarehouseName the properties carry no Field attribute; the joins in
        /// DataSource and ForList fill them, and PropertyInfo supplies their display labels.
        /// </summary>
        [PropertyInfo(Name = "SKU# (External)")]
        public string SkuNo { get; set; }
        [PropertyInfo(Name = "Style Name (External)")]
        public string StyleName { get; set; }
        [PropertyInfo(Name = "Style# (Internal)")]
        public string StyleNoInternal { get; set; }
        [PropertyInfo(Name = "Work Type")]
        public WorkTypes WorkType { get; set; }
        [PropertyInfo(Name = "Target Price")]
        public decimal? TargetPrice { get; set; }
        [PropertyInfo(Name = "Work Type")]
        public string WorkTypeName
        {
            get
            {
                // Unknown yields an empty label without looking up the enum; every other value
                // takes the Name of its FieldInfoAttribute through the shared EnumHelper instance.
                if (WorkType == WorkTypes.Unknown) return string.Empty;
                return Singleton<EnumHelper<WorkTypes, FieldInfoAttribute>>.Inst.GetAttribute(WorkType).Name;
            }
        }

        public int ProcessTypeId { get; set; }
        public string ProcessTypeName { get; set; }
        public int StyleCategoryId { get; set; }
        [PropertyInfo(Name = "Product Type")]
        public string StyleCategoryName { get; set; }
        public int SizeTypeId { get; set; }
        public string SizeTypeName { get; set; }
        public string SizeTypeCode { get; set; }
        public string SizeTypeColor { get; set; }
        public string SizeTypeNameCode { get; set; }
        public int ColorId { get; set; }
        [PropertyInfo(Name = "Color")]
        public string ColorName { get; set; }
        public string ColorCode { get; set; }
        public string ColorRGB { get; set; }
        public string ColorNameCode { get; set; }

        [PropertyInfo(Name = "Shipping Code")]
        public string ShipmentCode { get; set; }
        [PropertyInfo(Name = "Destination")]
        public string NationName { get; set; }
        [PropertyInfo(Name = "Destination")]
        public string NationalityId { get; set; }
        [PropertyInfo(Name = "Port")]
        public string Port { get; set; }
        [PropertyInfo(Name = "Store")]
        public string Store { get; set; }
        [PropertyInfo(Name = "Shipment Mode")]
        public Configs.Fabric.FabricSupplier.Detail.ShippingTypes ShippingType { get; set; }

        /// <summary>
        /// Unknown gives an empty string; any other value without a ShippingTypesAttribute gives
        /// null through the ?. operator.
        /// </summary>
        [PropertyInfo(Name = "Shipment Mode")]
        public string ShippingTypeName => ShippingType == Configs.Fabric.FabricSupplier.Detail.ShippingTypes.Unknown ? "" : Singleton<EnumHelper<Configs.Fabric.FabricSupplier.Detail.ShippingTypes, Configs.Fabric.FabricSupplier.Detail.ShippingTypesAttribute>>.Inst.GetAttribute(ShippingType)?.Name;


        [PropertyInfo(Name = "Order# (Internal)")]
        public string POCode { get; set; }
        [PropertyInfo(Name = "Order# (External)")]
        public string POCFC { get; set; }

        [PropertyInfo(Name = "Warehouse")]
        public string WarehouseName { get; set; }


        /// <summary>
        /// The foreign parent is the purchase order, so GetDetails receives a PurchaseOrderId.
        /// </summary>
        public int KeyForeign
        {
            get => PurchaseOrderId;
            set => PurchaseOrderId = value;
        }

        public bool Editted { get; set; }

        /// <summary>
        /// Only PurchaseOrderId is set; StyleId and ShipmentInforDetailId stay 0 and carry
        /// Where.Equal without AllowDefault, the flag StoreSent uses when it must filter on zero.
        /// </summary>
        public List<PackingStyle> GetDetails(int key) => new DataSource { PurchaseOrderId = key }.PrepairAndGet();

        /// <summary>
        /// A packing style never reports itself as empty.
        /// </summary>
        public bool IsEmpty => false;

        public class DataSource : DataSourceAuto<PackingStyle>
        {
            [Where.Equal]
            public int PurchaseOrderId { get; set; }
            [Where.Equal]
            public int StyleId { get; set; }
            [Where.Equal]
            public int ShipmentInforDetailId { get; set; }
            /// <summary>
            /// LanguageId has no Where attribute; it only picks which translation the nationality
            /// join returns, and stays 0 unless the caller sets it.
            /// </summary>
            public int LanguageId { get; set; }

            protected override void OnBuilding()
            {
                // An inner join under alias s, so packing rows whose style is missing drop out of
                // the result, while every join below is left and only leaves nulls.
                Join<PurchaseOrder.Style>("s")
                    .Gets(
                    f => f.ProcessTypeId, f => f.StyleCategoryId, f => f.SizeTypeId, f => f.ColorId, f => f.SkuNo, f => f.StyleName, f => f.StyleNoInternal,
                    f => f.WorkType, f => f.TargetPrice);



                // Each lookup is keyed on an id column of the joined style, not of the packing
                // row; Get with two selectors copies a lookup column into a differently named
                // property.
                JoinLeft<Configs.ProcessType, PurchaseOrder.Style>(s => s.ProcessTypeId)
                .Get(f => f.Name, e => e.ProcessTypeName);

                JoinLeft<Configs.StyleCategory, PurchaseOrder.Style>(s => s.StyleCategoryId)
                .Get(f => f.Name, e => e.StyleCategoryName);

                JoinLeft<Configs.SizeType, PurchaseOrder.Style>(s => s.SizeTypeId)
                .Get(f => f.Name, e => e.SizeTypeName)
                .Get(f => f.Code, e => e.SizeTypeCode)
                .Get(f => f.Color, e => e.SizeTypeColor)
                .Get(f => f.NameCode, e => e.SizeTypeNameCode);

                JoinLeft<Configs.Color, PurchaseOrder.Style>(s => s.ColorId)
                .Get(f => f.Name, e => e.ColorName)
                .Get(f => f.Code, e => e.ColorCode)
                .Get(f => f.NameCode, e => e.ColorNameCode)
                .Get(f => f.ColorRGB);


                JoinLeft<ShipmentInfor.Detail>("sdt")
                .Gets(f => f.ShipmentCode, f => f.ShippingType);

                // The shipment header is reached through the detail's ShipmentInforId under alias
                // sdt, not through the packing row's own ShipmentInforId.
                JoinLeft<ShipmentInfor, ShipmentInfor.Detail>("sf", sdt => sdt.ShipmentInforId)
                .Gets(f => f.Port, f => f.Store, f => f.NationalityId, f => f.WarehouseName);


                // Keyed on the header's NationalityId and further restricted to LanguageId, so the
                // nation name is in the requested language.
                JoinLeft<ST.Configs.Nationality.Language, ShipmentInfor>(sf => sf.NationalityId).KeyE(f => f.NationalityId)
                .OnEqual(nl => nl.LanguageId, LanguageId)
                .Get(f => f.NationName);
            }

            /// <summary>
            /// Reuses every base join, since base.OnBuilding runs before the purchase order join
            /// adds the internal and external order numbers.
            /// </summary>
            public class ForList : DataSource
            {
                [Where.Equal]
                public bool SentToPackingAndShipping { get; set; }
                [Where.Equal]
                public bool BreakDownQty { get; set; }

                protected override void OnBuilding()
                {
                    base.OnBuilding();

                    JoinLeft<PurchaseOrder>()
                    .Get(f => f.Code, e => e.POCode)
                    .Get(f => f.CFC, e => e.POCFC);
                }
            }

            /// <summary>
            /// Derives from DataSourceAuto, not DataSource, so no lookup joins run and the display
            /// properties stay unset.
            /// </summary>
            public class ForChangeRequest : DataSourceAuto<PackingStyle>
            {
                [Where.Equal]
                public int PurchaseOrderId { get; set; }
                [Where.Equal]
                public int StyleId { get; set; }

                protected override void OnBuilding()
                {
                    // The raw condition uses alias e for the packing table and keeps rows whose
                    // RandomIdParent is NULL or 0.
                    Where("(e.RandomIdParent IS NULL OR e.RandomIdParent = 0)");
                }
            }
        }



        public class StoreSent : DataSourceAuto<PackingStyle>
        {
            /// <summary>
            /// AllowDefault makes the order filter apply even when PurchaseOrderId is 0.
            /// </summary>
            [Where.Equal(AllowDefault = true)]
            public int PurchaseOrderId { get; set; }

            public ISourceUpdate<PackingStyle> Sent()
            {
                // Sets the flag to true and SentDate to local DateTime.Now; because OnBuilding
                // limits the source to unsent rows, rows sent earlier keep their first SentDate.
                return Set(f => f.SentToPackingAndShipping, true).Set(f => f.SentDate, DateTime.Now);
            }

            protected override void OnBuilding()
            {
                Where("(e.SentToPackingAndShipping IS NULL OR e.SentToPackingAndShipping  = 0)");
            }
        }

        public class StoreRemoveShipmentInfor : DataSourceAuto<PackingStyle>
        {
            /// <summary>
            /// With AllowDefault, a ShipmentInforDetailId of 0 still filters, matching rows that
            /// already have no detail link.
            /// </summary>
            [Where.Equal(AllowDefault = true)]
            public int ShipmentInforDetailId { get; set; }

            public ISourceUpdate<PackingStyle> Remove()
            {
                // Both shipment ids are reset to 0 together, so no row keeps a header id without
                // its detail.
                return Set(f => f.ShipmentInforId, 0).Set(f => f.ShipmentInforDetailId, 0);
            }
        }



        /// <summary>
        /// Per-size quantities of one packing style; unlike PackingStyle it declares no delete
        /// validation.
        /// </summary>
        [TableInfo(TableName = "[ERP.Destinations.PackingStyles.Sizes]", Name = "Packing Size")]
        public class Size : MainDb.Entity<Size>, IEntityForLogShowNameByRef, IModel<int>, IEmpty, IModelForeign<int, Size>, IModelForeign<int>
        {
            [FieldIdentity]
            public int PackingStyleSizeId { get; set; }
            [Field]
            public int CompanyId { get; set; }
            [Field]
            public int PackingStyleId { get; set; }
            [Field]
            public int PurchaseOrderId { get; set; }
            [Field]
            public int StyleId { get; set; }
            [Field]
            public int SizeId { get; set; }

            [Field(Name = "Quantity")]
            public decimal? Quantity { get; set; }
            [Field]
            public int PackingStyleRandomId { get; set; }
            [Field]
            public int RandomId { get; set; }

            /// <summary>
            /// For log display the row is named by SizeId, resolved against Configs.Size.
            /// </summary>
            [JsonIgnore]
            public int NameKey => SizeId;
            [JsonIgnore]
            public Type TypeNameKey => typeof(Configs.Size);

            [JsonIgnore]
            public int Key
            {
                get { return PackingStyleSizeId; }
                set { PackingStyleSizeId = value; }
            }

            [JsonIgnore]
            public bool IsEmpty => false;
            [JsonIgnore]
            public int KeyForeign
            {
                get => PurchaseOrderId;
                set => PurchaseOrderId = value;
            }

            /// <summary>
            /// Unlike PackingStyle.Stt, this one has no Field attribute and is left out of JSON.
            /// </summary>
            [JsonIgnore]
            public int Stt { get; set; }


            public bool Editted { get; set; }

            /// <summary>
            /// Returns every size row of the order, across all its styles and packing styles.
            /// </summary>
            public List<Size> GetDetails(int key) => new DataSource { PurchaseOrderId = key }.PrepairAndGet();
            public string SizeName { get; set; }
            public string SizeCode { get; set; }

            public class DataSource : DataSourceAuto<Size>
            {
                [Where.Equal]
                public int PurchaseOrderId { get; set; }
                [Where.Equal]
                public int StyleId { get; set; }
                [Where.Equal]
                public int PackingStyleId { get; set; }
                /// <summary>
                /// Left join so size rows whose size lookup is missing are still returned, with
                /// null name and code.
                /// </summary>
                protected override void OnBuilding()
                {
                    JoinLeft<Configs.Size>()
                    .Get(f => f.Name, e => e.SizeName)
                    .Get(f => f.Code, e => e.SizeCode);
                }

                /// <summary>
                /// No joins and no parent filter, so SizeName and SizeCode stay unset and every
                /// size row of the order and style is returned.
                /// </summary>
                public class ForChangeRequest : DataSourceAuto<Size>
                {
                    [Where.Equal]
                    public int PurchaseOrderId { get; set; }
                    [Where.Equal]
                    public int StyleId { get; set; }
                }
            }
        }
    }
}
