/*
 * Maps the lines of a warehouse export: each row records an item, a unit and an optional quantity
 * taken out under one ExportItem, tied to a source detail by ObjectDetaiId and ObjectDetailType.
 * Key exposes ExportItemDetailId through IModel<int>. The DataSource reaches the header through a
 * left join to filter by warehouse.
 */
using Core.Attributes;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Newtonsoft.Json;
using ObjectType = Core.Business.Entities.Acc.Enum.ObjectType;

namespace Core.Business.Entities.ERP.WH
{
    [TableInfo(TableName = "[WH.ExportItems.0.Details]", Name = "Export Item Detail", NeedValidateDelete = true)]
    public class ExportItemDetail : MainDb.Entity<ExportItemDetail>, IModel<int>, ICompanyValidate
    {
        #region [ Model ]
        [FieldIdentity] public int ExportItemDetailId { get; set; }

        [Field] public int CompanyId { get; set; }

        [Field] public int ExportItemId { get; set; }

        [Field] public int ItemId { get; set; }

        [Field] public int UnitId { get; set; }

        /// <summary>
        /// Nullable here, unlike the non-nullable Quantity on import details.
        /// </summary>
        [Field] public decimal? Quantity { get; set; }

        [Field] public int ObjectDetaiId { get; set; }

        [Field] public ObjectType ObjectDetailType { get; set; }
        #endregion

        [JsonIgnore]
        public int Key
        {
            get => ExportItemDetailId;
            set => ExportItemDetailId = value;
        }

        /// <summary>
        /// Each property adds an equality filter on the column of the same name; the warehouse is the one of the
        /// export item the detail belongs to.
        /// </summary>
        public class DataSource : DataSourceAuto<ExportItemDetail>.ForCompany
        {
            [Where.Equal]
            public int ObjectDetaiId { get; set; }
            [Where.Equal]
            public ObjectType ObjectDetailType { get; set; }
            /// <summary>
            /// Alias ei points this filter at the joined export header, since the detail table
            /// itself has no warehouse column.
            /// </summary>
            [Where.Equal(Alias = "ei")]
            public int WarehouseId { get; set; }

            protected override void OnBuilding()
            {
                // The alias here must stay equal to the Alias on the WarehouseId filter; renaming
                // one without the other leaves that filter on an alias absent from the query.
                JoinLeft<ExportItem>("ei");
            }
        }
    }
}
