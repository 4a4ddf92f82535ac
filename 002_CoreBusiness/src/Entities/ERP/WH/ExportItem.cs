/*
 * Maps the warehouse export header table: an export code in a warehouse, its date and user, an
 * item transaction request and a linked object, with version and author data from its base.
 * Validators reject a zero WarehouseId and an empty or over-100-character ExportCode. Key mirrors
 * the identity and Name exposes ExportCode for log display. The nested DataSource filters a
 * company's exports by user, warehouse, object and an inclusive ExportedDate range, and left-joins
 * the warehouse and user tables to fill the two name properties.
 */
using System;
using Core.Attributes;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Newtonsoft.Json;
using ObjectType = Core.Business.Entities.Acc.Enum.ObjectType;

namespace Core.Business.Entities.ERP.WH
{
    [TableInfo(TableName = "[WH.ExportItems.0]", Name = "Export Item", NeedValidateDelete = true)]
    public class ExportItem : MainDb.EntityAuthor<ExportItem>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
    {
        #region [ Model ]

        [FieldIdentity] public int ExportItemId { get; set; }

        [Field(Name = "Warehouse")]
        [Attributes.Validators.ValidatorDenyValue0]
        public int WarehouseId { get; set; }

        /// <summary>
        /// Not a stored field; filled from the warehouse join in DataSource.
        /// </summary>
        [PropertyInfo(Name = "Warehouse Name")] public string WarehouseName { get; set; }

        [FieldSearch(Name = "Export Code")]
        [Attributes.Validators.ValidatorRequire, Attributes.Validators.ValidatorLength(Max = 100)]
        public string ExportCode { get; set; }

        [Field(Name = "Exported Date")]
        public DateTime? ExportedDate { get; set; }

        [Field(Name = "Exported By")]
        public int ExportedByUserId { get; set; }

        /// <summary>
        /// Not a stored field; filled with the user's FullName by the join in DataSource.
        /// </summary>
        [PropertyInfo(Name = "Exported By")] public string ExportedByUserName { get; set; }

        [Field] public int ItemTransactionRequestId { get; set; }

        [Field(Name = "Description")]
        public string Description { get; set; }

        [Field] public int ObjectId { get; set; }

        [Field] public ObjectType ObjectType { get; set; }

        [Field] public int CompanyId { get; set; }
        #endregion

        [Field] public int Version { get; set; }

        /// <summary>
        /// Maps IModel&lt;int&gt;.Key onto the identity column, so generic code that reads or sets
        /// Key works on ExportItemId.
        /// </summary>
        [JsonIgnore]
        public int Key
        {
            get => ExportItemId;
            set => ExportItemId = value;
        }

        /// <summary>
        /// Gives IEntityForLogShowName the export code as the text shown in logs.
        /// </summary>
        [JsonIgnore] public string Name => ExportCode;

        public class DataSource : DataSourceAuto<ExportItem>.ForCompany
        {
            [Where.Equal] public int ExportedByUserId { get; set; }
            [Where.Equal] public int WarehouseId { get; set; }
            [Where.Equal] public int ObjectId { get; set; }
            [Where.Equal] public ObjectType ObjectType { get; set; }
            /// <summary>
            /// ToDate and FromDate both compare ExportedDate and include the bound, so setting both
            /// gives a closed range.
            /// </summary>
            [Where.LesserOrEqual(Field = nameof(ExportItem.ExportedDate))]
            public DateTime? ToDate { get; set; }
            [Where.GreaterOrEqual(Field = nameof(ExportItem.ExportedDate))]
            public DateTime? FromDate { get; set; }
            /// <inheritdoc />
            protected override void OnBuilding()
            {
                // Left join, so an export whose warehouse row is missing is still returned with
                // WarehouseName unset.
                JoinLeft<Entities.ERP.WH.Warehouse>().Get(wh => wh.WarehouseName);
                // Joins users under alias u on ExportedByUserId and copies their FullName into
                // ExportedByUserName.
                JoinLeft<User>("u", e => e.ExportedByUserId).Get(u => u.FullName, e => e.ExportedByUserName);
            }
        }
    }
}
