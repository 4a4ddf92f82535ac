using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.Mockups
{
    /// <summary>
    /// Class MockupOrderQty.
    /// </summary>
    /// <seealso cref="Core.Business.Entities.ERP.Mockups.MockupOrderQty&lt;Core.Business.Entities.ERP.Mockups.MockupOrderQty&gt;" />
    /// <seealso cref="Core.DataBase.ADOProvider.IModel&lt;System.Int32&gt;" />
    public class MockupOrderQty : MockupOrderQty<MockupOrderQty>, IModel<int>
    {
        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>The key.</value>
        [JsonIgnore]
        public int Key { get => MockupOrderQtyId; set => MockupOrderQtyId = value; }
    }

    /// <summary>
    /// Class MockupOrderQty.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <seealso cref="Core.Business.Entities.MainDb.Entity&lt;T&gt;" />
    [TableInfo(TableName = "[ERP.Mockups.OrderQty]")]
    public class MockupOrderQty<T> : MainDb.Entity<T>
        where T : ModelBase, new()
    {
        /// <summary>
        /// Gets or sets the mockup order qty identifier.
        /// </summary>
        /// <value>The mockup order qty identifier.</value>
        [FieldIdentity]
        public int MockupOrderQtyId { get; set; }

        /// <summary>
        /// Gets or sets the size identifier minimum.
        /// </summary>
        /// <value>The size identifier minimum.</value>
        [Field]
        public int SizeIdMin { get; set; }

        /// <summary>
        /// Gets or sets the size identifier maximum.
        /// </summary>
        /// <value>The size identifier maximum.</value>
        [Field]
        public int SizeIdMax { get; set; }
    }

    /// <summary>
    /// Class MockupOrderQtySize.
    /// </summary>
    /// <seealso cref="Core.Business.Entities.ERP.Mockups.MockupOrderQtySize&lt;Core.Business.Entities.ERP.Mockups.MockupOrderQtySize&gt;" />
    /// <seealso cref="Core.DataBase.ADOProvider.IModel&lt;System.Int32&gt;" />
    /// <seealso cref="Core.DataBase.ADOProvider.IModelForeign&lt;System.Int32, Core.Business.Entities.ERP.Mockups.MockupOrderQtySize&gt;" />
    /// <seealso cref="Core.DataBase.ADOProvider.IModelForeign&lt;System.Int32&gt;" />
    /// <seealso cref="Core.DataBase.ADOProvider.IEmpty" />
    public class MockupOrderQtySize : MockupOrderQtySize<MockupOrderQtySize>, IModel<int>, IModelForeign<int, MockupOrderQtySize>, IEmpty
    {
        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>The key.</value>
        [JsonIgnore]
        public int Key { get => MockupOrderQtySizeId; set => MockupOrderQtySizeId = value; }

        /// <summary>
        /// Gets or sets the key foreign.
        /// </summary>
        /// <value>The key foreign.</value>
        [JsonIgnore]
        public int KeyForeign { get => MockupOrderQtyId; set => MockupOrderQtyId = value; }

        /// <summary>
        /// Gets or sets the STT.
        /// </summary>
        /// <value>The STT.</value>
        [JsonIgnore]
        public int Stt { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="MockupOrderQtySize"/> is editted.
        /// </summary>
        /// <value><c>true</c> if editted; otherwise, <c>false</c>.</value>
        public bool Editted { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value><c>true</c> if this instance is empty; otherwise, <c>false</c>.</value>
        [JsonIgnore]
        public bool IsEmpty => false;

        /// <summary>
        /// Gets the details.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>List&lt;MockupOrderQtySize&gt;.</returns>
        public List<MockupOrderQtySize> GetDetails(int key) => new DataSource() { MockupOrderQtyId = key }.PrepairAndGet();

        /// <summary>
        /// Class DataSource.
        /// </summary>
        /// <seealso cref="Core.Business.Services.DataSourceAuto&lt;Core.Business.Entities.ERP.Mockups.MockupOrderQtySize&gt;" />
        public class DataSource : Services.DataSourceAuto<MockupOrderQtySize>
        {
            /// <summary>
            /// Gets or sets the mockup order qty identifier.
            /// </summary>
            /// <value>The mockup order qty identifier.</value>
            [Services.Where.Equal]
            public int MockupOrderQtyId { get; set; }

            /// <summary>
            /// Gets or sets the size identifier.
            /// </summary>
            /// <value>The size identifier.</value>
            [Services.Where.Equal]
            public int SizeId { get; set; }
        }
    }

    /// <summary>
    /// Class MockupOrderQtySize.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <seealso cref="Core.Business.Entities.MainDb.Entity&lt;T&gt;" />
    [TableInfo(TableName = "[ERP.Mockups.OrderQty.Sizes]")]
    public class MockupOrderQtySize<T> : MainDb.Entity<T>
        where T : ModelBase, new()
    {
        /// <summary>
        /// Gets or sets the mockup order qty size identifier.
        /// </summary>
        /// <value>The mockup order qty size identifier.</value>
        [FieldIdentity]
        public int MockupOrderQtySizeId { get; set; }

        /// <summary>
        /// Gets or sets the mockup order qty identifier.
        /// </summary>
        /// <value>The mockup order qty identifier.</value>
        [Field]
        public int MockupOrderQtyId { get; set; }

        /// <summary>
        /// Gets or sets the cut qty.
        /// </summary>
        /// <value>The cut qty.</value>
        [Field]
        public decimal? CutQty { get; set; }

        /// <summary>
        /// Gets or sets the extra qty.
        /// </summary>
        /// <value>The extra qty.</value>
        [Field]
        public decimal? ExtraQty { get; set; }

        /// <summary>
        /// Gets or sets the total.
        /// </summary>
        /// <value>The total.</value>
        [Field]
        public decimal? Total { get; set; }

        /// <summary>
        /// Gets or sets the size identifier.
        /// </summary>
        /// <value>The size identifier.</value>
        [Field]
        public int SizeId { get; set; }
    }
}
