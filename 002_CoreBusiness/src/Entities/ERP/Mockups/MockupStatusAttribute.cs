using Core.Attributes;

namespace Core.Business.Entities.ERP.Mockups
{
    /// <summary>
    /// Class MockupStatusAttribute.
    /// </summary>
    /// <seealso cref="Core.Attributes.FieldInfoAttribute" />
    public class MockupStatusAttribute : FieldInfoAttribute
    {
        /// <summary>
        /// Gets or sets the background color.
        /// </summary>
        /// <value>The background color.</value>
        public string BgColor { get; set; }
    }
}
