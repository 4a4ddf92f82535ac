/*
 * Declares the header record of a warehouse export of fabric-supplier items, mapped by its
 * attributes to the [WH.ExportItems.1.FabricSuppliers] table. The class holds data only: its
 * behaviour comes from the EntityAuthor base class and the field and validator attributes. Detail
 * rows in ExportItemFabricSupplierDetail point back to it through ExportItemFabricSupplierId, and
 * Key exposes that identity to generic code through IModel<int>.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.Business.Entities.ERP.WH;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using System;
using System.Linq.Expressions;
namespace Core.Business.Entities.ERP.WH
{
    [TableInfo(TableName = "[WH.ExportItems.1.FabricSuppliers]", Name = "Export Item Fabric Supplier", NeedValidateDelete = true)]
    public class ExportItemFabricSupplier : EntityAuthor<ExportItemFabricSupplier>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
    {
        #region Models

        [FieldIdentity, DataValueField0]
        public int ExportItemFabricSupplierId { get; set; }

        /// <summary>
        /// ValidatorDenyValue0 rejects 0, so a header cannot be saved until a warehouse is chosen.
        /// WarehouseName below carries the warehouse's display name and is marked PropertyInfo
        /// rather than Field, unlike the stored columns.
        /// </summary>
        [Field(Name = "Warehouse", TypeRef = typeof(Warehouse)), ValidatorDenyValue0]
        public int WarehouseId { get; set; }

        [PropertyInfo(Name = "Warehouse")]
        public string WarehouseName { get; set; }

        [FieldSearch(Name = "Code"), ValidatorLength(Max = 100), ValidatorRequire]
        public string ExportCode { get; set; }

        /// <summary>
        /// Nullable so that an unset date reaches ValidatorRequire as null instead of defaulting to
        /// DateTime.MinValue.
        /// </summary>
        [Field(Name = "Exported Date"), ValidatorRequire]
        public DateTime? ExportedDate { get; set; }

        [Field(Name = "Exported By", TypeRef = typeof(User)), DataValueField0]
        public int ExportedByUserId { get; set; }

        [Attributes.PropertyInfo(Name = "Exported By")]
        public string ExportedByUserName { get; set; }

        [Field(Name = "Transaction Request")]
        public int ItemTransactionRequestId { get; set; }

        [Field(Name = "Description"), ValidatorLength(Max = 1000)]
        public string Description { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int Version { get; set; }
        #endregion

        #region Interfaces implement


        /// <summary>
        /// Both aliases are JsonIgnore'd so they are not serialized next to the columns they
        /// mirror; setting Key writes ExportItemFabricSupplierId, and Name returns ExportCode as
        /// the record's display name.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Key { get => ExportItemFabricSupplierId; set => ExportItemFabricSupplierId = value; }
        [Newtonsoft.Json.JsonIgnore]
        public string Name { get => ExportCode; }

        #endregion

        #region Controllers
        #endregion
    }
}
