/*
 * Declares the header record of a warehouse import of fabric-supplier items, stored in
 * [WH.ImportItems.1.FabricSuppliers] and matching the export header field for field: warehouse,
 * code, date, user, transaction request and remark. ImportItemFabricSupplierDetail rows refer back
 * to it through ImportItemFabricSupplierId. Its behaviour comes from the EntityAuthor base class
 * and the attributes; the class itself holds data plus the Key and Name aliases.
 */
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.Business.Entities.Acc;
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.Configs;
//using Core.Business.Entities.ERP.HR;
//using Core.Business.Entities.ERP.SMD;
//using Core.Business.Entities.Enum;
using Core.Business.Entities.ERP.WH;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using static Core.Business.MainDb;
using System;
using Core.Web.WebBase.HtmlBuilders;

namespace Core.Business.Entities.ERP.WH
{
    [TableInfo(TableName = "[WH.ImportItems.1.FabricSuppliers]", Name = "Fabric Supplier", NeedValidateDelete = true)]
    public class ImportItemFabricSupplier : EntityAuthor<ImportItemFabricSupplier>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
    {
        #region Models
        [FieldIdentity]
        public int ImportItemFabricSupplierId { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int Version { get; set; }

        /// <summary>
        /// ValidatorDenyValue0 makes a warehouse id of 0 invalid, so a warehouse must be chosen
        /// before saving.
        /// </summary>
        [Field(Name = "Warehouse", TypeRef = typeof(Warehouse)), ValidatorDenyValue0]
        public int WarehouseId { get; set; }

        [PropertyInfo(Name = "Warehouse")]
        public string WarehouseName { get; set; }

        [Field(Name = "Code"), ValidatorRequire, ValidatorLength(Max = 100)]
        public string ImportCode { get; set; }

        /// <summary>
        /// Nullable so that a missing date reaches ValidatorRequire as null rather than as
        /// DateTime.MinValue.
        /// </summary>
        [Field(Name = "Imported Date"), ValidatorRequire]
        public DateTime? ImportedDate { get; set; }

        /// <summary>
        /// Unlike ExportedByUserId on the export header, this column carries no TypeRef to User.
        /// </summary>
        [Field(Name = "Imported By")]
        public int ImportedByUserId { get; set; }

        [Attributes.PropertyInfo(Name = "Imported By")]
        public string ImportedByUserName { get; set; }


        [Field]
        public int ItemTransactionRequestId { get; set; }

        [Field(Name = "Remark"), ValidatorLength(Max = 1000)]
        public string Description { get; set; }

        /// <summary>
        /// ImportCode serves as the display name; both aliases are JsonIgnore'd so they are not
        /// serialized next to the columns they mirror.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string Name => ImportCode;

        [Newtonsoft.Json.JsonIgnore]
        public int Key { get => ImportItemFabricSupplierId; set => ImportItemFabricSupplierId = value; }


        #endregion

        #region Interfaces Implements


        #endregion

        #region Methods


        #endregion
    }
}
