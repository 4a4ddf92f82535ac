/*
 * Defines the company-scoped purchase-order greige record stored in the [ERP.IPO.Fabrics.Greiges]
 * table. Its columns hold the status, the fabric supplier link, ship mode, price, quantities,
 * remarks and purchasing dates. Fabric code and name, supplier name, cut width and yarn
 * composition are plain properties that the nested DataSource fills. Its OnBuilding chains left
 * joins from the fabric supplier to its last approved request, its fabric, its partner and the
 * fabric's composition. The DataSource also offers equality filters on id, supplier, partner and
 * status.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Configs;
using static Core.Business.Entities.ERP.Configs.Fabric;
using static Core.Business.Entities.ERP.Configs.Fabric.FabricSupplier.Detail;
using Core.Business.Services;
//using Core.Business.Services.Validators;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.DataBase.ADOProvider.Cacher;
//using Core.DataBase.Cache;
//using Core.Utility.Logs;

using System;
using Newtonsoft.Json;
using Core.Utility;

namespace Core.Business.Entities.ERP.IPO
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Greiges]", Name = "PO Fabric Greige")]
    public class IpoFabricGreige : MainDb.EntityAuthor<IpoFabricGreige>, ICompanyValidate, IModel<int>, IVersion
    {
        [FieldIdentity]
        public int IPOFabricGreigeId { get; set; }

        [FieldSearch(Name = "PO Greige#"), ValidatorLength(Max = 100)]
        public string IPOFabricGreigeCode { get; set; }

        [Field]
        public IpoGreigeStatus IPOFabricGreigeStatus { get; set; }
        [PropertyInfo(Name = "PO Greige Status")]
        public string IPOFabricGreigeStatusName
        {
            get
            {
                // A status of 0 yields an empty string; any other value is looked up in the
                // FieldInfoAttribute of its enum member through a shared EnumHelper instance, and
                // that attribute's Name becomes the display text.
                return IPOFabricGreigeStatus == 0 ? string.Empty : Singleton<EnumHelper<IpoGreigeStatus, FieldInfoAttribute>>.Inst.GetAttribute(IPOFabricGreigeStatus).Name;
            }
        }

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int FabricSupplierId { get; set; }

        /// <summary>
        /// Tagged PropertyInfo rather than Field; this property and the next four receive their
        /// values from the joins in DataSource.OnBuilding, for example FabricSupplierName from
        /// fs.Name.
        /// </summary>
        [PropertyInfo(Name = "Fabric Code")]
        public string FabricSupplierCode { get; set; }
        [PropertyInfo(Name = "Fabric Name")]
        public string FabricSupplierName { get; set; }
        [PropertyInfo(Name = "Supplier")]
        public string SupplierName { get; set; }
        [PropertyInfo(Name = "Cut Width")]
        public decimal? CutWidth { get; set; }
        [PropertyInfo(Name = "Yarn Composition")]
        public string FabricCompositionName { get; set; }

        /// <summary>
        /// ValidatorDenyValue0 rejects the zero value of ShippingTypes, so a ship mode has to be
        /// chosen explicitly.
        /// </summary>
        [Field(Name = "Ship Mode"), ValidatorDenyValue0]
        public ShippingTypes ShippingType { get; set; }

        [FieldSearch(Name = "Unit Price ($)")]
        public decimal? UnitPrice { get; set; }

        /// <summary>
        /// Order Qty must be present and at least 0, while TotalPoQuantity below carries no
        /// validator.
        /// </summary>
        [Field(Name = "Order Qty")]
        [ValidatorRequire, ValidatorRange(Min = 0)]
        public decimal? Qty { get; set; }

        [Field(Name = "Total PO Qty")]
        public decimal? TotalPoQuantity { get; set; }

        [Field(Name = "Greige In Stock")]
        public int GreigeInStock { get; set; }

        [Field(Name = "Remark Of Mer"), ValidatorLength(Max = 500)]
        public string RemarkOfMer { get; set; }

        [Field(Name = "Remark Of Pur"), ValidatorLength(Max = 500)]
        public string RemarkOfPur { get; set; }

        /// <summary>
        /// Unlike the other dates in this record, this one is marked FieldDenyUpdate.
        /// </summary>
        [FieldDenyUpdate(Name = "Sent Pur Date")]
        public DateTime? SentPurDate { get; set; }

        [Field(Name = "Pur Received Date")]
        public DateTime? PurReceivedDate { get; set; }

        [Field(Name = "Amount")]
        public decimal? Amount { get; set; }

        [Field(Name = "ETA Fabric Received")]
        public DateTime? EtaFabricReceived { get; set; }

        [Field(Name = "Actual Fabric Received Date")]
        public DateTime? ActualFabricReceivedDate { get; set; }

        /// <summary>
        /// Key reads and writes IPOFabricGreigeId for IModel&lt;int&gt;; JsonIgnore keeps it out of
        /// serialized JSON.
        /// </summary>
        [JsonIgnore]
        public int Key { get { return IPOFabricGreigeId; } set => IPOFabricGreigeId = value; }

        [Field]
        public int Version { get; set; }

        /// <summary>
        /// Defaults to true when a new instance is constructed, before any stored value is
        /// assigned.
        /// </summary>
        [Field(Name = "Shipping Sample")]
        public bool ShippingSample { get; set; } = true;

        public class DataSource : DataSourceAuto<IpoFabricGreige>.ForCompany
        {
            [Equal]
            public int IPOFabricGreigeId { get; set; }

            [Equal]
            public int FabricSupplierId { get; set; }

            /// <summary>
            /// Alias "p" matches the Partner join in OnBuilding, so this filter targets the partner
            /// table rather than the greige table.
            /// </summary>
            [Equal(Alias = "p")]
            public int PartnerId { get; set; }

            [Equal]
            public IpoGreigeStatus IPOFabricGreigeStatus { get; set; }

            protected override void OnBuilding()
            {
                // The fs join comes first because every later join except fyc hangs from
                // FabricSupplier; it also fills FabricSupplierName from fs.Name and
                // FabricSupplierCode.
                JoinLeft<FabricSupplier>("fs").Get(fs => fs.Name, e => e.FabricSupplierName, true).Gets(fs => fs.FabricSupplierCode);
                // Joins only the supplier's last approved request, through LastApprovedRequestId,
                // to supply CutWidth.
                JoinLeft<FabricSupplierRequest, FabricSupplier>("fsr", fs => fs.LastApprovedRequestId).Gets(fsr => fsr.CutWidth);
                JoinLeft<Fabric, FabricSupplier>("f", fs => fs.FabricId).KeyE(f => f.FabricId);
                JoinLeft<Partner, FabricSupplier>("p", fs => fs.PartnerId).Get(p => p.Name, e => e.SupplierName, false);
                // Reaches the yarn composition through the FabricCompositionId of the Fabric
                // joined as f above.
                JoinLeft<FabricComposition, Fabric>("fyc", f => f.FabricCompositionId).KeyE(fyc => fyc.FabricCompositionId).Get(fyc => fyc.Name, e => e.FabricCompositionName, false);
            }
        }
    }
}
