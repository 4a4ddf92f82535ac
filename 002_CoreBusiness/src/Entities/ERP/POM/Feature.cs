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
    /// Tính năng 
    /// </summary>
    [TableInfo(TableName = "[ERP.Configs.POM.Features]", NeedValidateDelete = true, Name = "Feature")]
    public class Feature : MainDb.EntityAuthor<Feature>, IModel<int>, ICompanyValidate, Core.DataBase.ADOProvider.Attributes.IEntityForLogShowName, IVersion
    {
        #region Properties (8) 
        /// <summary>
        /// Identity column; also the value field that lookups bind to.
        /// </summary>
        [FieldIdentity]
        [DataValueField0]
        public int PomFeatureId { get; set; }

        [Field]
        public int CompanyId { get; set; }

        /// <summary>
        /// Mã tính năng POM.
        /// </summary>
        [FieldSearch(Name = "Code")]
        [ValidatorRequire]
        [ValidatorLength(Max = 50)]
        public string Code { get; set;}

        /// <summary>
        /// Tên tính năng POM.
        /// </summary>
        [FieldSearch(Name = "Name")]
        [ValidatorRequire]
        [ValidatorLength(Max = 150)]
        [DataTextField("Feature")]
        public string Name { get; set; }

        /// <summary>
        /// sắp xếp thứ tự hiển thị
        /// </summary>
        [Field]
        public int DisplayOrder { get; set; }

        /// <summary>
        /// Kích hoạt
        /// </summary>
        [Field(Name = "Activated")]
        public bool Activated { get; set; }

        /// <summary>
        /// Khóa của thực thể.
        /// </summary>
        [JsonIgnore]
        public int Key { get => PomFeatureId; set => PomFeatureId = value; }

        /// <summary>
        /// Version is a writable field here, unlike the rating entity where updates are denied.
        /// </summary>
        [Field]
        public int Version { get; set; }

        /// <summary>
        /// IsPOM and IsCutPanel are independent flags, so a feature can be both or neither.
        /// </summary>
        [Field(Name = "POM")]
        public bool IsPOM { get; set; }//type POM

        [Field(Name = "Cut Panel")]
        public bool IsCutPanel { get; set; }//Type cut-panel

        /// <summary>
        /// Mã POM - Tên POM.
        /// </summary>
        [DataTextField("Feature")]
        public string CodeName => Code + " - " + Name;//Column này dùng để combo lên Trim trong phần sort trim theo POM
        #endregion Properties 

        #region Classes (1) 

        /// <summary>
        /// Chi tiết tính năng 
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.POM.Features.Details]", NeedValidateDelete = true, Name = "Feature Detail")]
        public class Detail : MainDb.EntityAuthor<Detail>, IModel<int>, ICompanyValidate, Core.DataBase.ADOProvider.Attributes.IEntityForLogShowName, IVersion
        {
            #region Properties (10) 
            /// <summary>
            /// Each detail is one point of measure for one feature on one garment kind;
            /// ValidatorDenyValue0 on both ids rejects saves with either left at 0.
            /// </summary>
            [FieldIdentity]
            [DataValueField0]
            public int PomFeatureDetailId { get; set; }

            [Field]
            public int CompanyId { get; set; }

            /// <summary>
            /// Tính năng
            /// </summary>
            [Field(Name = "Feature", TypeRef = typeof(Feature))]
            [ValidatorDenyValue0]
            public int PomFeatureId { get; set; }

            [PropertyInfo(Name = "Feature")]
            public string PomFeatureCode { get; set; }
            [PropertyInfo(Name = "Feature")]
            public string PomFeatureName { get; set; }

            /// <summary>
            /// Loại sp :id :mã.
            /// </summary>
            [Field(Name = "Garment", TypeRef = typeof(GarmentKind))]
            [ValidatorDenyValue0]
            public int GarmentKindId { get; set; }

            [PropertyInfo(Name = "Garment Kind")]
            public string GarmentKindCode { get; set; }
            [PropertyInfo(Name = "Garment Kind")]
            public string GarmentKindName { get; set; }

            /// <summary>
            /// Mã chi tiết tính năng.
            /// </summary>
            [FieldSearch(Name = "POM Code")]
            [ValidatorRequire]
            [ValidatorLength(Max = 50)]
            public string Code { get; set;}

            /// <summary>
            /// Diễn giải Việt nam.
            /// </summary>
            [FieldSearch(Name = "Description (VN)")]
            [ValidatorRequire]
            [ValidatorLength( Max = 150)]
            public string Description { get; set;}

            /// <summary>
            /// Diễn giải Nước ngoài.
            /// </summary>
            [FieldSearch(Name = "Description (ENG)")]
            [ValidatorLength( Max = 150)]
            public string DescriptionEN { get; set;}

            /// <summary>
            /// Mô tả cách đo.
            /// </summary>
            [Field(Name = "How To Measure (VN)")]
            [ValidatorRequire]
            [ValidatorLength(Max = 250)]
            public string MeasureDescription { get; set;}

            /// <summary>
            ///  Mô tả cách đo nước ngoài.
            /// </summary>
            [Field(Name = "How To Measure (ENG)")]
            [ValidatorLength( Max = 250)]
            public string MeasureDescriptionEN { get; set;}

            /// <summary>
            /// Thứ tự hiển thị.
            /// </summary>
            [Field(Name = "Display Order")]
            public int DisplayOrder { get; set; }

            /// <summary>
            /// Hình ảnh mô tả cách đo.
            /// </summary>
            [Field(Name = "Photo")]
            public string Photos { get; set;}
            #endregion Properties 

            #region Methods (3) 
            [JsonIgnore]
            public int Key { get => PomFeatureDetailId; set => PomFeatureDetailId = value; }
            /// <summary>
            /// Log display name is the point-of-measure code, not a description.
            /// </summary>
            [JsonIgnore]
            public string Name => Code;

            [Field]
            public int Version { get; set; }

            /// <summary>
            /// Kích hoạt.
            /// </summary>
            [Field(Name = "Activated")]
            public bool Activated { get; set; }
            #endregion Methods 
        }
        #endregion Classes 
    }
}
