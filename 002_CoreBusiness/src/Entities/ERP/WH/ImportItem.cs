/*
 * Maps the warehouse import header table, the counterpart of ExportItem: an import code in a
 * warehouse, its date and user, an item transaction request and a linked object. Validators
 * require a non-zero warehouse, a code of at most 100 characters and an imported date, and cap the
 * description at 3000 characters. Key mirrors ImportItemId and Name exposes ImportCode for log
 * display. DataSource narrows a company's imports by linked object and adds no joins of its own.
 */
using System;
using Core.Attributes;
using Core.Business.Entities.Acc.Enum;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.WH
{
    [TableInfo(TableName = "[WH.ImportItems.0]", Name = "Import Item", NeedValidateDelete = true)]
    public class ImportItem : MainDb.EntityAuthor<ImportItem>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
    {
        #region [ Model ]

        [FieldIdentity] public int ImportItemId { get; set; }

        [Field] public int CompanyId { get; set; }

        /// <summary>
        /// Cộng lên mỗi khi cập nhật.
        /// </summary>
        [Field]
        public int Version { get; set; }

        [Field(Name = "Warehouse")]
        [Attributes.Validators.ValidatorDenyValue0]
        public int WarehouseId { get; set; }

        /// <summary>
        /// Not a stored field, so it holds a value only when a query supplies one.
        /// </summary>
        [PropertyInfo(Name = "Warehouse Name")]
        public string WarehouseName { get; set; }

        [Field(Name = "Import Code")]
        [Attributes.Validators.ValidatorRequire, Attributes.Validators.ValidatorLength(Max = 100)]
        public string ImportCode { get; set; }

        /// <summary>
        /// Declared nullable, yet ValidatorRequire demands a value, unlike ExportedDate on exports.
        /// </summary>
        [Field(Name = "Imported Date")]
        [Attributes.Validators.ValidatorRequire]
        public DateTime? ImportedDate { get; set; }

        [Field(Name = "Imported By")]
        public int ImportedByUserId { get; set; }

        /// <summary>
        /// Tên người tạo.
        /// </summary>
        [PropertyInfo(Name = "Imported By")]
        public string ImportedByUserName { get; set; }

        [Field] public int ItemTransactionRequestId { get; set; }

        [Field(Name = "Description")]
        [Attributes.Validators.ValidatorLength(Max = 3000)]
        public string Description { get; set; }

        [Field(Name = "Object Id")] public int ObjectId { get; set; }

        [Field(Name = "Object Type")] public ObjectType ObjectType { get; set; }
        #endregion

        /// <summary>
        /// Text shown for this entity in logs.
        /// </summary>
        [JsonIgnore] public string Name => ImportCode;

        /// <summary>
        /// Maps IModel&lt;int&gt;.Key onto the identity column.
        /// </summary>
        [JsonIgnore]
        public int Key
        {
            get => ImportItemId;
            set => ImportItemId = value;
        }

        public class DataSource : DataSourceAuto<ImportItem>.ForCompany
        {
            /// <summary>
            /// Both filters apply together, each as an equality on its own column.
            /// </summary>
            [Where.Equal]
            public int ObjectId { get; set; }
            [Where.Equal]
            public ObjectType ObjectType { get; set; }
        }
    }
}
