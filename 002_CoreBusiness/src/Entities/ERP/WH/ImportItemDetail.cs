/*
 * Maps the lines of a warehouse import: each row records an item, unit and quantity brought in
 * under one ImportItem, linked to a source detail by ObjectDetaiId and ObjectDetailType. Key
 * exposes ImportItemDetailId for IModel<int>, and DataSource filters a company's lines by equality
 * on unit, source detail, import header and detail type.
 */
using Core.Attributes;
using Core.Business.Entities.Acc.Enum;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.WH
{
    [TableInfo(TableName = "[WH.ImportItems.0.Details]", Name = "Import Item Detail", NeedValidateDelete = true)]
    public class ImportItemDetail : MainDb.Entity<ImportItemDetail>, IModel<int>, ICompanyValidate
    {
        #region [ Model ]

        [FieldIdentity] public int ImportItemDetailId { get; set; }

        [Field] public int CompanyId { get; set; }

        [Field] public int ImportItemId { get; set; }

        [Field] public int ItemId { get; set; }

        [Field] public int UnitId { get; set; }

        /// <summary>
        /// Non-nullable, so an unset quantity reads as 0, unlike the nullable Quantity on export
        /// details.
        /// </summary>
        [Field] public decimal Quantity { get; set; }

        [Field] public int ObjectDetaiId { get; set; }

        [Field] public ObjectType ObjectDetailType { get; set; }
        #endregion

        /// <summary>
        /// Maps IModel&lt;int&gt;.Key onto the identity column.
        /// </summary>
        [JsonIgnore]
        public int Key
        {
            get => ImportItemDetailId;
            set => ImportItemDetailId = value;
        }

        public class DataSource : DataSourceAuto<ImportItemDetail>.ForCompany
        {
            [Where.Equal]
            public int UnitId { get; set; }
            [Where.Equal]
            public int ObjectDetaiId { get; set; }
            [Where.Equal]
            public int ImportItemId { get; set; }
            [Where.Equal]
            public ObjectType ObjectDetailType { get; set; }
        }
    }
}
