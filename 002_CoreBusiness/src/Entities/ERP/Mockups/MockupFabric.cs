using Core.Attributes;
using static Core.Business.Entities.ERP.PO.PurchaseOrder.Style.Fabric;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Business.Entities.ERP.Mockups
{
    /// <summary>
    /// Class MockupFabric.
    /// </summary>
    /// <seealso cref="Core.Business.Entities.MainDb.Entity&lt;Core.Business.Entities.ERP.Mockups.MockupFabric&gt;" />
    /// <seealso cref="Core.DataBase.ADOProvider.IModel&lt;System.Int32&gt;" />
    /// <seealso cref="Core.DataBase.ADOProvider.IModelForeign&lt;System.Int32, Core.Business.Entities.ERP.Mockups.MockupFabric&gt;" />
    /// <seealso cref="Core.DataBase.ADOProvider.IModelForeign&lt;System.Int32&gt;" />
    /// <seealso cref="Core.DataBase.ADOProvider.IEmpty" />
    [TableInfo(TableName = "[ERP.Mockups.Fabrics]", Name = "Mockup Fabrics")]
    public class MockupFabric : MainDb.Entity<MockupFabric>, IModel<int>, IModelForeign<int, MockupFabric>, IEmpty
    {
        /// <summary>
        /// Gets or sets the mockup fabric identifier.
        /// </summary>
        /// <value>The mockup fabric identifier.</value>
        [FieldIdentity]
        public int MockupFabricId { get; set; }

        /// <summary>
        /// Gets or sets the mockup detail identifier.
        /// </summary>
        /// <value>The mockup detail identifier.</value>
        [Field]
        public int MockupDetailId { get; set; }

        /// <summary>
        /// Gets or sets the style fabric identifier.
        /// </summary>
        /// <value>The style fabric identifier.</value>
        [Field]
        public int StyleFabricId { get; set; }

        /// <summary>
        /// Gets or sets the purchase order identifier.
        /// </summary>
        /// <value>The purchase order identifier.</value>
        [Field]
        public int PurchaseOrderId { get; set; }

        /// <summary>
        /// Gets or sets the style identifier.
        /// </summary>
        /// <value>The style identifier.</value>
        [Field]
        public int StyleId { get; set; }

        /// <summary>
        /// Gets or sets the rating value.
        /// </summary>
        /// <value>The rating value.</value>
        [Field]
        public decimal? RatingValue { get; set; }

        /// <summary>
        /// Gets or sets the net qty.
        /// </summary>
        /// <value>The net qty.</value>
        [Field]
        public decimal? NetQty { get; set; }

        /// <summary>
        /// Gets or sets the defect qty.
        /// </summary>
        /// <value>The defect qty.</value>
        [Field]
        public decimal? DefectQty { get; set; }

        /// <summary>
        /// Gets or sets the test qty.
        /// </summary>
        /// <value>The test qty.</value>
        [Field]
        public decimal? TestQty { get; set; }

        /// <summary>
        /// Gets or sets the gross qty.
        /// </summary>
        /// <value>The gross qty.</value>
        [Field]
        public decimal? GrossQty { get; set; }

        /// <summary>
        /// Gets or sets the remark mockup.
        /// </summary>
        /// <value>The remark mockup.</value>
        [Field]
        public string RemarkMockup { get; set; }

        /// <summary>
        /// Gets or sets the fabric code.
        /// </summary>
        /// <value>The fabric code.</value>
        [PropertyInfo(Name = "Fabric Code (Internal)")]
        public string FabricCode { get; set; }

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>The key.</value>
        public int Key { get => MockupFabricId; set => MockupFabricId = value; }

        /// <summary>
        /// Gets or sets the key foreign.
        /// </summary>
        /// <value>The key foreign.</value>
        public int KeyForeign { get => MockupDetailId; set => MockupDetailId = value; }

        /// <summary>
        /// Gets or sets the STT.
        /// </summary>
        /// <value>The STT.</value>
        public int Stt { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="MockupFabric"/> is editted.
        /// </summary>
        /// <value><c>true</c> if editted; otherwise, <c>false</c>.</value>
        public bool Editted { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value><c>true</c> if this instance is empty; otherwise, <c>false</c>.</value>
        public bool IsEmpty => this.StyleFabricId == 0;

        /// <summary>
        /// Gets the details.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>List&lt;MockupFabric&gt;.</returns>
        public List<MockupFabric> GetDetails(int key)
        {
            // A key of 0 is answered with an empty list without running any query. This keeps a
            // detail with no id from being matched against mockup fabric rows.
            if (key == 0)
                return new List<MockupFabric>();

            // Loads only the fabric rows whose MockupDetailId equals the key, through the Equal
            // filter on DataSource.
            return new DataSource() { MockupDetailId = key }.PrepairAndGet();
        }

        /// <summary>
        /// Class DataSource.
        /// </summary>
        /// <seealso cref="Core.Business.Services.DataSourceAuto&lt;Core.Business.Entities.ERP.Mockups.MockupFabric&gt;" />
        public class DataSource : DataSourceAuto<MockupFabric>
        {
            /// <summary>
            /// Gets or sets the mockup detail identifier.
            /// </summary>
            /// <value>The mockup detail identifier.</value>
            [Where.Equal]
            public int MockupDetailId { get; set; }
        }

        /// <summary>
        /// Class DataSourceDetail.
        /// </summary>
        /// <seealso cref="Core.Business.Services.DataSourceAuto&lt;Core.Business.Entities.ERP.Mockups.MockupFabric.Detail&gt;" />
        [Join(Table = "[ERP.Configs.FabricTypes]", JoinType = JoinType.Left, KeyJoin = "FabricTypeId", FieldSelect = "Name FabricTypeName")]
        [Join(Table = "[ERP.Configs.Fabrics]", JoinType = JoinType.Left, Alias = "fb", KeyJoin = "FabricId", FieldSelect = "Code FabricCode")]
        [Join(Table = "[CRM.Partners]", JoinType = JoinType.Left, KeyJoin = "PartnerId", FieldSelect = "Name PartnerName, Code PartnerCode")]
        [Join(Table = "[ERP.Configs.Fabrics.Suppliers]", JoinType = JoinType.Left, KeyJoin = "FabricSupplierId", FieldSelect = "Name FabricNameOfSupplier")]
        [Join(Table = "[ERP.Mockups.Fabrics]", JoinType = JoinType.Inner, KeyJoin = nameof(StyleFabricId), Alias = "mf", FieldSelect = "RatingValue, NetQty, DefectQty, TestQty, GrossQty, RemarkMockup,RemarkMockup, MockupFabricId, MockupDetailId")]
        public class DataSourceDetail : DataSourceAuto<Detail>
        {
            /// <summary>
            /// Gets or sets the mockup detail identifier.
            /// </summary>
            /// <value>The mockup detail identifier.</value>
            public int MockupDetailId { get; set; }

            /// <summary>
            /// Gets or sets the style fabric ids.
            /// </summary>
            /// <value>The style fabric ids.</value>
            public List<int> StyleFabricIds { get; set; }

            /// <summary>
            /// Called when [building].
            /// </summary>
            protected override void OnBuilding()
            {
                // This join is INNER while the fabric table "fb" is joined LEFT, so a row whose
                // fabric is missing or has no matching unit is dropped here. The popup source uses
                // LEFT for the same join and keeps such rows.
                Sql.Joins.Add("INNER JOIN [ERP.Configs.Units] u1 ON fb.UnitId = u1.UnitId");
                // The "u1" alias must match the join just added. The selected column is read into
                // UnitCode on Detail.
                Sql.ExtendFieldSelects.Add("u1.Code UnitCode");

                // A null list and an empty list are treated the same: neither one filters by style
                // fabric.
                if (StyleFabricIds.IsNotNull() && StyleFabricIds.Count > 0)
                {
                    // The ids are joined into an IN list, so ids 3, 7 and 9 give "e.StyleFabricId
                    // IN (3,7,9)". The "e" prefix points at the base table, not at the "mf" mockup
                    // fabric join.
                    Sql.Wheres.Add($"e.{nameof(StyleFabricId)} IN (" + string.Join(",", StyleFabricIds) + ")");
                    // A MockupDetailId, when also set, is applied below as well.
                }

                // If no ids were given and MockupDetailId is zero or negative, no WHERE clause is
                // added. The query then returns every style fabric that has at least one mockup
                // fabric row, through the inner "mf" join.
                if (MockupDetailId > 0)
                {
                    // The "mf" alias comes from the INNER join on [ERP.Mockups.Fabrics] declared
                    // on this class. The filter applies to the mockup fabric row, not to the base
                    // style fabric.
                    Sql.Wheres.Add($"mf.{nameof(MockupDetailId)} = {MockupDetailId}");
                }
            }
        }

        /// <summary>
        /// Class DataSourceForPopup.
        /// </summary>
        /// <seealso cref="Core.Business.Services.DataSourceAuto&lt;Core.Business.Entities.ERP.Mockups.MockupFabric.Detail&gt;" />
        [Join(Table = "[ERP.Configs.FabricTypes]", JoinType = JoinType.Left, KeyJoin = "FabricTypeId", FieldSelect = "Name FabricTypeName")]
        [Join(Table = "[ERP.Configs.Fabrics]", JoinType = JoinType.Left, Alias = "fb", KeyJoin = "FabricId", FieldSelect = "Code FabricCode")]
        [Join(Table = "[CRM.Partners]", JoinType = JoinType.Left, KeyJoin = "PartnerId", FieldSelect = "Name PartnerName, Code PartnerCode")]
        [Join(Table = "[ERP.Configs.Fabrics.Suppliers]", JoinType = JoinType.Left, KeyJoin = "FabricSupplierId", FieldSelect = "Name FabricNameOfSupplier")]
        public class DataSourceForPopup : DataSourceAuto<Detail>
        {
            /// <summary>
            /// Gets or sets the style fabric ids.
            /// </summary>
            /// <value>The style fabric ids.</value>
            public List<int> StyleFabricIds { get; set; }

            /// <summary>
            /// Called when [building].
            /// </summary>
            protected override void OnBuilding()
            {
                // LEFT JOIN keeps fabrics that have no unit, so the popup can list them with a
                // null UnitCode. This differs from DataSourceDetail, which uses an inner join
                // here.
                this.Sql.Joins.Add("LEFT JOIN [ERP.Configs.Units] u1 ON fb.UnitId = u1.UnitId");
                // The "u1" alias must stay in step with the join above.
                this.Sql.ExtendFieldSelects.Add("u1.Code UnitCode");

                // There is no other filter in this source. A null or empty list lists every style
                // fabric, with no mockup join and no mockup quantities.
                if (this.StyleFabricIds.IsNotNull() && this.StyleFabricIds.Count > 0)
                {
                    // This builds the same IN list shape as DataSourceDetail, for example
                    // "e.StyleFabricId IN (3,7,9)".
                    this.Sql.Wheres.Add($"e.{nameof(StyleFabricId)} IN (" + string.Join(",", this.StyleFabricIds) + ")");
                }
            }
        }

        /// <summary>
        /// Class Detail.
        /// </summary>
        /// <seealso cref="Core.Business.Entities.ERP.PO.PurchaseOrder.Style.Fabric.ForBOM" />
        public class Detail : ForBOM
        {
            /// <summary>
            /// Gets or sets the mockup fabric identifier.
            /// </summary>
            /// <value>The mockup fabric identifier.</value>
            public decimal? MockupFabricId { get; set; }

            /// <summary>
            /// Gets or sets the mockup detail identifier.
            /// </summary>
            /// <value>The mockup detail identifier.</value>
            public decimal? MockupDetailId { get; set; }

            /// <summary>
            /// Gets or sets the net qty.
            /// </summary>
            /// <value>The net qty.</value>
            public decimal? NetQty { get; set; }

            /// <summary>
            /// Gets or sets the defect qty.
            /// </summary>
            /// <value>The defect qty.</value>
            public decimal? DefectQty { get; set; }

            /// <summary>
            /// Gets or sets the test qty.
            /// </summary>
            /// <value>The test qty.</value>
            public decimal? TestQty { get; set; }

            /// <summary>
            /// Gets or sets the gross qty.
            /// </summary>
            /// <value>The gross qty.</value>
            public decimal? GrossQty { get; set; }

            /// <summary>
            /// Gets or sets the remark mockup.
            /// </summary>
            /// <value>The remark mockup.</value>
            public string RemarkMockup { get; set; }
        }
    }
}
