using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.CRM;
using static Core.Business.Entities.ERP.PO.PurchaseOrder.Style;
using Core.Business.Entities.ERP.Treatments.Mockup;
using Core.Business.Entities.ERP.Treatments.Mockups;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using System;

namespace Core.Business.Entities.ERP.Mockups
{
    /// <summary>
    /// Class BaseMockup.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <seealso cref="Core.Business.Entities.MainDb.EntityAuthor&lt;T&gt;" />
    [TableInfo(TableName = "[ERP.Mockups]", Name = "Mockup", NeedValidateDelete = true)]
    public class BaseMockup<T> : MainDb.EntityAuthor<T>
        where T : ModelBase, new()
    {
        /// <summary>
        /// Gets or sets the mockup identifier.
        /// </summary>
        /// <value>The mockup identifier.</value>
        [FieldIdentity]
        [DataValueField]
        public int MockupId { get; set; }

        /// <summary>
        /// Gets or sets the name of the mockup.
        /// </summary>
        /// <value>The name of the mockup.</value>
        [FieldSearch(Name = "Mockup Name")]
        [ValidatorRequire]
        [ValidatorLength(Max = 400)]
        [DataTextField("Mockup Name")]
        public string MockupName { get; set; }

        /// <summary>
        /// Gets or sets the company identifier.
        /// </summary>
        /// <value>The company identifier.</value>
        [Field]
        public int CompanyId { get; set; }

        /// <summary>
        /// Gets or sets the mockup kind identifier.
        /// </summary>
        /// <value>The mockup kind identifier.</value>
        [Field(Name = "Mockup Kind", TypeRef = typeof(MockupKind))]
        [ValidatorDenyValue0]
        [ValidatorRequire]
        public int MockupKindId { get; set; }

        /// <summary>
        /// Gets or sets the name of the mockup kind.
        /// </summary>
        /// <value>The name of the mockup kind.</value>
        [PropertyInfo(Name = "Mockup Kind")]
        public string MockupKindName { get; set; }

        /// <summary>
        /// Gets or sets the mockup type identifier.
        /// </summary>
        /// <value>The mockup type identifier.</value>
        [Field(Name = "Mockup For", TypeRef = typeof(MockupType))]
        [ValidatorDenyValue0]
        [ValidatorRequire]
        public int MockupTypeId { get; set; }

        /// <summary>
        /// Gets or sets the name of the mockup type.
        /// </summary>
        /// <value>The name of the mockup type.</value>
        [PropertyInfo(Name = "Mockup For")]
        public string MockupTypeName { get; set; }

        /// <summary>
        /// Gets or sets the sent date.
        /// </summary>
        /// <value>The sent date.</value>
        [FieldDenyUpdate(Name = "Sent Date")]
        public DateTime? SentDate { get; set; }

        /// <summary>
        /// Gets or sets the expected date.
        /// </summary>
        /// <value>The expected date.</value>
        [FieldDenyUpdate(Name = "Expected Date")]
        public DateTime? ExpectedDate { get; set; }

        /// <summary>
        /// Gets or sets the fabric finished date.
        /// </summary>
        /// <value>The fabric finished date.</value>
        [FieldDenyUpdate(Name = "Fabric Finished Date")]
        public DateTime? FabricFinishedDate { get; set; }

        /// <summary>
        /// Gets or sets the trim finished date.
        /// </summary>
        /// <value>The trim finished date.</value>
        [FieldDenyUpdate(Name = "Trim Finished Date")]
        public DateTime? TrimFinishedDate { get; set; }

        /// <summary>
        /// Gets or sets the cutting finished date.
        /// </summary>
        /// <value>The cutting finished date.</value>
        [FieldDenyUpdate(Name = "Cutting Finished Date")]
        public DateTime? CuttingFinishedDate { get; set; }

        /// <summary>
        /// Gets or sets the printing finished date.
        /// </summary>
        /// <value>The printing finished date.</value>
        [FieldDenyUpdate(Name = "Printing Finished Date")]
        public DateTime? PrintingFinishedDate { get; set; }

        /// <summary>
        /// Gets or sets the emb finished date.
        /// </summary>
        /// <value>The emb finished date.</value>
        [FieldDenyUpdate(Name = "Emb Finished Date")]
        public DateTime? EmbFinishedDate { get; set; }

        /// <summary>
        /// Gets or sets the dyewash finished date.
        /// </summary>
        /// <value>The dyewash finished date.</value>
        [FieldDenyUpdate(Name = "Dyewash Finished Date")]
        public DateTime? DyewashFinishedDate { get; set; }

        /// <summary>
        /// Gets or sets the sewing finished date.
        /// </summary>
        /// <value>The sewing finished date.</value>
        [FieldDenyUpdate(Name = "Sewing Finished Date")]
        public DateTime? SewingFinishedDate { get; set; }

        /// <summary>
        /// Gets or sets the mer received mockup date.
        /// </summary>
        /// <value>The mer received mockup date.</value>
        [FieldDenyUpdate(Name = "Mer Received Mockup Date")]
        public DateTime? MerReceivedMockupDate { get; set; }

        /// <summary>
        /// Gets or sets the sent customer date.
        /// </summary>
        /// <value>The sent customer date.</value>
        [FieldDenyUpdate(Name = "Sent Customer Date")]
        public DateTime? SentCustomerDate { get; set; }

        /// <summary>
        /// Gets or sets the state of the customer.
        /// </summary>
        /// <value>The state of the customer.</value>
        [FieldDenyUpdate(Name = "Customer Status")]
        public CustomerState CustomerStatus { get; set; }

        /// <summary>
        /// Gets the name of the customer state.
        /// </summary>
        /// <value>The name of the customer state.</value>
        [PropertyInfo(Name = "Customer Status")]
        public string CustomerStatusName => Singleton<EnumHelper<CustomerState, StatusAttribute>>.Inst.GetAttribute(CustomerStatus)?.Name;

        /// <summary>
        /// Gets or sets the customer response date.
        /// </summary>
        /// <value>The customer response date.</value>
        [FieldDenyUpdate(Name = "Customer Result Date")]
        public DateTime? CustomerResponseDate { get; set; }

        /// <summary>
        /// Gets or sets the style identifier.
        /// </summary>
        /// <value>The style identifier.</value>
        [Field(Name = "Style#")]
        public int StyleId { get; set; }

        /// <summary>
        /// Gets or sets the name of the style.
        /// </summary>
        /// <value>The name of the style.</value>
        [PropertyInfo(Name = "Style Name")]
        public string StyleName { get; set; }

        /// <summary>
        /// Gets or sets the internal no.
        /// </summary>
        /// <value>The internal no.</value>
        [PropertyInfo(Name = "Style#")]
        public string StyleNoInternal { get; set; }

        /// <summary>
        /// Gets or sets the season identifier.
        /// </summary>
        /// <value>The season identifier.</value>
        [PropertyInfo(Name = "Season")]
        public int SeasonId { get; set; }

        /// <summary>
        /// Gets or sets the color identifier.
        /// </summary>
        /// <value>The color identifier.</value>
        [PropertyInfo(Name = "Color")]
        public int ColorId { get; set; }

        /// <summary>
        /// Gets or sets the sku no.
        /// </summary>
        /// <value>The sku no.</value>
        [PropertyInfo(Name = "SKU# (External)")]
        public string SkuNo { get; set; }

        /// <summary>
        /// Gets or sets the type of the process.
        /// </summary>
        /// <value>The type of the process.</value>
        [PropertyInfo(Name = "Process Type")]
        public int ProcessTypeId { get; set; }

        /// <summary>
        /// Gets or sets the product type identifier.
        /// </summary>
        /// <value>The product type identifier.</value>
        [PropertyInfo(Name = "Product Type")]
        public int StyleCategoryId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [has techpack file].
        /// </summary>
        /// <value><c>true</c> if [has techpack file]; otherwise, <c>false</c>.</value>
        [PropertyInfo(Name = "Techpack File")]
        public bool HasTechpackFile { get; set; }

        /// <summary>
        /// Gets or sets the techpack file.
        /// </summary>
        /// <value>The techpack file.</value>
        [PropertyInfo(Name = "Tech-pack")]
        public string TechpackFile { get; set; }

        /// <summary>
        /// Gets or sets the avatars.
        /// </summary>
        /// <value>The avatars.</value>
        [PropertyInfo]
        public string Avatars { get; set; }

        /// <summary>
        /// Gets or sets the purchase order identifier.
        /// </summary>
        /// <value>The purchase order identifier.</value>
        [Field(Name = "Order# (External)")]
        public int PurchaseOrderId { get; set; }

        /// <summary>
        /// Gets or sets the order code.
        /// </summary>
        /// <value>The order code.</value>
        [PropertyInfo(Name = "Order# (Internal)")]
        public string PurchaseOrderCode { get; set; }

        /// <summary>
        /// Gets or sets the partner identifier.
        /// </summary>
        /// <value>The partner identifier.</value>
        [PropertyInfo(Name = "Customer", TypeRef = typeof(Partner))]
        public int PartnerId { get; set; }

        /// <summary>
        /// Gets or sets the po created by user identifier.
        /// </summary>
        /// <value>The po created by user identifier.</value>
        [PropertyInfo(Name = "Sent By")]
        public int? POCreatedByUserId { get; set; }

        /// <summary>
        /// Gets or sets the remark.
        /// </summary>
        /// <value>The remark.</value>
        [Field(Name = "Remark")]
        [ValidatorLength(Max = 500)]
        public string Remark { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        [Field]
        public int Version { get; set; }

        /// <summary>
        /// Gets or sets the mockup status.
        /// </summary>
        /// <value>The mockup status.</value>
        [Field]
        public MockupStatus MockupStatus { get; set; }

        /// <summary>
        /// Gets or sets the out source finished date.
        /// </summary>
        /// <value>The out source finished date.</value>
        [FieldDenyUpdate(Name = "OutSource Finished Date")]
        public DateTime? OutSourceFinishedDate { get; set; }

        /// <summary>
        /// Gets or sets the pom finished date.
        /// </summary>
        /// <value>The pom finished date.</value>
        [FieldDenyUpdate(Name = "QC Finished Date")]
        public DateTime? POMFinishedDate { get; set; }
    }
}
