/*
 * Describes one trim swatch request row. It links the request to a style trim, a style and a
 * purchase order by id. Properties marked Field are table columns. PropertyInfo members carry
 * display labels for descriptive values such as style, customer, trim group and external colour
 * data. OriginalId is marked FieldDenyUpdate, and RequestCode is marked as a search field labelled
 * Request#.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.DataBase.ADOProvider.Orm;
using Core.Utility;
using Core.Utility.Json;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using System;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder
    {
        public partial class Style
        {
            public partial class Trim
            {
                [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Trims.Swatch]", Name = "Trim Swatch")]
                public partial class Swatch : MainDb.EntityAuthor<Swatch>, IModel<int>, IVersion, IStyleId, IPurchaseOrderId, IOriginalId, ICustomerAuditable, IEntityForLogShowName
                {
                    /// <summary>
                    /// This is the identity column of the swatch table.
                    /// </summary>
                    [FieldIdentity]
                    [DataValueField0]
                    public int StyleTrimSwatchId { get; set; }
                    [FieldSearch(Name = "Request#")]
                    public string RequestCode { get; set; }

                    /// <summary>
                    /// The label reads "Trim# (External)", but TypeRef points to Style.Trim, so the
                    /// value is the internal style trim id.
                    /// </summary>
                    [Field(Name = "Trim# (External)", TypeRef = typeof(Style.Trim))]
                    public int StyleTrimId { get; set; }

                    [Field(Name = "Style# (Internal)", TypeRef = typeof(Style))]
                    public int StyleId { get; set; }
                    [PropertyInfo(Name = "Style# (Internal)")]
                    public string StyleNoInternal { get; set; }
                    [PropertyInfo(Name = "SKU# (External)")]
                    public string SkuNo { get; set; }
                    [PropertyInfo(Name = "Style Name (External)")]
                    public string StyleName { get; set; }

                    /// <summary>
                    /// OriginalId matches the IOriginalId interface on the class. It is marked
                    /// FieldDenyUpdate.
                    /// </summary>
                    [FieldDenyUpdate]
                    public int OriginalId { get; set; }

                    /// <summary>
                    /// This is the purchase order id. PurchaseOrderCode below carries its display
                    /// code.
                    /// </summary>
                    [Field(Name = "Order# (Internal)", TypeRef = typeof(PurchaseOrder))]
                    public int PurchaseOrderId { get; set; }
                    [PropertyInfo(Name = "Order# (Internal)")]
                    public string PurchaseOrderCode { get; set; }

                    [PropertyInfo(Name = "Techpack File")]
                    public bool HasTechpackFile { get; set; }

                    [PropertyInfo(Name = "Customer")]
                    public string POPartnerName { get; set; }
                    [PropertyInfo(Name = "Sample Type")]
                    public string ProcessTypeName { get; set; }
                    [PropertyInfo(Name = "Trim Group")]
                    public int TrimGroupId { get; set; }
                    [PropertyInfo(Name = "Trim Group")]
                    public string TrimGroupName { get; set; }
                    [PropertyInfo(Name = "Color (External)")]
                    public string ColorExt { get; set; }
                    [PropertyInfo(Name = "Pantone (External)")]
                    public string PantoneExt { get; set; }
                    [PropertyInfo(Name = "Trim Name (External)")]
                    public string TrimNameExternal { get; set; }
                    [PropertyInfo(Name = "Dimension (External)")]
                    public string DimensionExt { get; set; }
                    /// <summary>
                    /// Here NominationId is nullable, unlike the int NominationId on LabDip.
                    /// </summary>
                    [PropertyInfo(Name = "Nominated")]
                    public int? NominationId { get; set; }
                    [PropertyInfo(Name = "Nominated")]
                    public string NominationName { get; set; }
                    [PropertyInfo(Name = "Drop")]
                    public string DropCode { get; set; }
                    [PropertyInfo(Name = "Season")]
                    public int SeasonId { get; set; }
                    /// <summary>
                    /// MarkAsLogo is a nullable bool, so it can be left unset instead of being
                    /// forced to true or false.
                    /// </summary>
                    [PropertyInfo(Name = "Logo")]
                    public bool? MarkAsLogo { get; set; }

                    /// <summary>
                    /// On Swatch, Dimension is a Field column with its own label. On LabDip it
                    /// carries only a PropertyInfo label.
                    /// </summary>
                    [Field(Name = "Trim Dimension")]
                    public string Dimension { get; set; }
                    /// <summary>
                    /// TrimId is the internal trim code id, labelled the same way as on LabDip.
                    /// </summary>
                    [Field(Name = "Trim Code (Internal)")]
                    public int TrimId { get; set; }
                }
            }
        }
    }
}
