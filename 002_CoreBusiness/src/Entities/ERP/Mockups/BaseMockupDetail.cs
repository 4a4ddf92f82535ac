using Core.Business.Entities.Acc.Enum;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using System;

namespace Core.Business.Entities.ERP.Mockups
{
    /// <summary>
    /// Class BaseMockupDetail.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <seealso cref="Core.Business.Entities.MainDb.Entity&lt;T&gt;" />
    [TableInfo(TableName = "[ERP.Mockups.Details]", Name = "Mockup Detail")]
    public class BaseMockupDetail<T> : MainDb.Entity<T>
        where T : ModelBase, new()
    {
        /// <summary>
        /// Gets or sets the mockup detail identifier.
        /// </summary>
        /// <value>The mockup detail identifier.</value>
        [FieldIdentity]
        public int MockupDetailId { get; set; }

        /// <summary>
        /// Gets or sets the mockup identifier.
        /// </summary>
        /// <value>The mockup identifier.</value>
        [Field]
        public int MockupId { get; set; }

        /// <summary>
        /// Gets or sets the mockup section.
        /// </summary>
        /// <value>The mockup section.</value>
        [Field]
        public MockupSection MockupSection { get; set; }

        /// <summary>
        /// Gets or sets the object identifier.
        /// </summary>
        /// <value>The object identifier.</value>
        [Field]
        public int ObjectId { get; set; }

        /// <summary>
        /// Gets or sets the type of the object.
        /// </summary>
        /// <value>The type of the object.</value>
        [Field]
        public ObjectType ObjectType { get; set; }

        /// <summary>
        /// Gets or sets the created date.
        /// </summary>
        /// <value>The created date.</value>
        [Field]
        public DateTime? CreatedDate { get; set; }
    }
}
