using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.Mockups
{
    /// <summary>
    /// Class MockupDetail.
    /// </summary>
    /// <seealso cref="Core.Business.Entities.ERP.Mockups.BaseMockupDetail&lt;Core.Business.Entities.ERP.Mockups.MockupDetail&gt;" />
    /// <seealso cref="Core.DataBase.ADOProvider.IModel&lt;System.Int32&gt;" />
    /// <seealso cref="Core.DataBase.ADOProvider.IModelForeign&lt;System.Int32, Core.Business.Entities.ERP.Mockups.MockupDetail&gt;" />
    /// <seealso cref="Core.DataBase.ADOProvider.IModelForeign&lt;System.Int32&gt;" />
    public class MockupDetail : BaseMockupDetail<MockupDetail>, IModel<int>, IModelForeign<int, MockupDetail>
    {
        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>The key.</value>
        [JsonIgnore]
        public int Key { get => MockupDetailId; set => MockupDetailId = value; }

        /// <summary>
        /// Gets or sets the key foreign.
        /// </summary>
        /// <value>The key foreign.</value>
        [JsonIgnore]
        public int KeyForeign { get => MockupId; set => MockupId = value; }

        /// <summary>
        /// Gets or sets the STT.
        /// </summary>
        /// <value>The STT.</value>
        public int Stt { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="MockupDetail"/> is editted.
        /// </summary>
        /// <value><c>true</c> if editted; otherwise, <c>false</c>.</value>
        public bool Editted { get; set; }

        /// <summary>
        /// Gets the details.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>List&lt;MockupDetail&gt;.</returns>
        public List<MockupDetail> GetDetails(int key) => new DataSource() { MockupId = key }.PrepairAndGet();

        /// <summary>
        /// Class DataSource.
        /// </summary>
        /// <seealso cref="Core.Business.Services.DataSourceAuto&lt;Core.Business.Entities.ERP.Mockups.MockupDetail&gt;" />
        public class DataSource : DataSourceAuto<MockupDetail>
        {
            /// <summary>
            /// Gets or sets the mockup identifier.
            /// </summary>
            /// <value>The mockup identifier.</value>
            [Equal]
            public int MockupId { get; set; }

            /// <summary>
            /// Gets or sets the mockup section.
            /// </summary>
            /// <value>The mockup section.</value>
            [Equal]
            public MockupSection MockupSection { get; set; }
        }
    }
}
