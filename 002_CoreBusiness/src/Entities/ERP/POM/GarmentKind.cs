/*
 * Maps one row of the garment kind configuration table, scoped by CompanyId and versioned through
 * IVersion. Key reads and writes GarmentKindId, and CodeName joins code and name for display.
 */
namespace Core.Business.Entities.ERP.POM
{
    using Core.Attributes;
    using Core.Attributes.Validators;
    using Core.DataBase.ADOProvider;
    using Core.DataBase.ADOProvider.Attributes;
    using Core.Web.WebBase.HtmlBuilders;
    using Newtonsoft.Json;
    using System;

    /// <summary>
    /// Loại sản phẩm.
    /// </summary>
    [TableInfo(TableName = "[ERP.Configs.POM.GarmentKinds]", NeedValidateDelete = true, Name = "Garment Kind")]
    public class GarmentKind : MainDb.EntityAuthor<GarmentKind>, IVersion, IModel<int>, ICompanyValidate, Core.DataBase.ADOProvider.Attributes.IEntityForLogShowName
    {
        #region Properties (6) 
        [FieldIdentity]
        [DataValueField0]
        public int GarmentKindId { get; set; }

        [Field]
        public int CompanyId { get; set; }

        /// <summary>
        /// Mã loại sản phẩm.
        /// </summary>
        [Field(Name = "Code")]
        [ValidatorLength(Max = 50)]
        public string Code { get; set;}

        /// <summary>
        /// Tên loại sản phẩm.
        /// </summary>
        [FieldSearch(Name = "Name")]
        [ValidatorRequire]
        [ValidatorLength(Max = 150)]
        [DataTextField("Garment Kind")]
        public string Name { get; set; }

        /// <summary>
        /// Ghi chú.
        /// </summary>
        [Field(Name = "Remark")]
        [ValidatorLength(Max = 550)]
        public string Remark { get; set; }

        /// <summary>
        /// Stored as a plain field; nothing in this class counts features to produce it.
        /// </summary>
        [Field(Name = "Total Of Feature")]
        public int TotalOfFeature { get; set; }

        /// <summary>
        /// Kích hoạt.
        /// </summary>
        [Field(Name = "Activated")]
        public bool Activated { get; set; }

        [Field]
        public int Version { get; set; }

        /// <summary>
        /// Khóa của thực thể.
        /// </summary>
        [JsonIgnore]
        public int Key { get => GarmentKindId; set => GarmentKindId = value; }
        /// <summary>
        /// Code "T" with Name "Shirt" gives "T - Shirt". Code has no ValidatorRequire, so a null
        /// Code gives " - Shirt".
        /// </summary>
        public string CodeName => Code + " - " + Name;
        #endregion Properties 
    }
}
