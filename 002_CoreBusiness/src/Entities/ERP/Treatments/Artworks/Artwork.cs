//using Core.Auth.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Attributes;
using Core.Attributes.Validators;
//using Core.Business.Entities.ERP.UserAccounts;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Core.Business.Entities.ERP.Configs;
using System;
using Core.Extensions;

namespace Core.Business.Entities.ERP.Treatments.Artworks
{
    /// <summary>
    /// Artwork header row stored in [ERP.Artworks]. It carries company and version columns through
    /// ICompanyValidate and IVersion, and its print-detail lines live in the nested Detail class,
    /// which links back to the header by ArtworkId.
    /// </summary>
    [TableInfo(TableName = "[ERP.Artworks]", NeedValidateDelete = true, Name = "Artwork")]
    [TableExcludeValidateDelete(TableName = "[ERP.Artwork.Details]")]
    public class Artwork : EntityAuthor<Artwork>, IModel<int>, ICompanyValidate, IVersion
    {
        [FieldIdentity]
        [DataValueField0]
        public int ArtworkId { get; set; }

        [FieldSearch(Name = "Code")]
        [ValidatorRequire]
        [ValidatorLength(Max = 50)]
        public string Code { get; set; }

        [FieldSearch(Name = "Name")]
        [ValidatorRequire]
        [ValidatorLength(Max = 50)]
        public string Name { get; set; }

        [Field(Name = "Photo")]
        [ValidatorLength(Max = 500)]
        public string Photo { get; set; }

        /// <summary>
        /// TypeRef points this column at ArtworkPosition. A position that was never picked leaves
        /// the int at its default of 0, which is the value ValidatorDenyValue0 is set against.
        /// </summary>
        [Field(Name = "Position", TypeRef = typeof(ArtworkPosition))]
        [ValidatorDenyValue0]
        public int ArtworkPositionId { get; set; }

        /// <summary>
        /// Display text for the chosen position. Nothing in this class fills it, so it stays null
        /// unless a query or caller sets it.
        /// </summary>
        [PropertyInfo(Name = "Position")]
        public string ArtworkPositionName { get; set; }

        [Field(Name = "File")]
        [ValidatorLength(Max = 500)]
        public string ArtworkFile { get; set; }

        [Field(Name = "Activated")]
        public bool Activated { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int Version { get; set; }

        /// <summary>
        /// Key aliases ArtworkId for generic IModel&lt;int&gt; code. JsonIgnore keeps the id from
        /// being serialized a second time under this name.
        /// </summary>
        [JsonIgnore]
        public int Key { get => ArtworkId; set => ArtworkId = value; }


        /// <summary>
        /// One print-detail line of an artwork, stored in [ERP.Artwork.Details]. It passes itself
        /// as T to ArtworkDetail, so the inherited Entity&lt;T&gt; code works on Detail.
        /// </summary>
        [TableInfo(TableName = "[ERP.Artwork.Details]", NeedValidateDelete = true, Name = "Detail")]
        public class Detail : ArtworkDetail<Detail>, IModel<int>, IEmpty, IModelForeign<int, Detail>
        {
            [JsonIgnore]
            public int Key { get => ArtworkDetailId; set => ArtworkDetailId = value; }

            /// <summary>
            /// A line counts as empty on PrintTypeId alone, tested with the IsNull extension. A
            /// line that has a code, sizes and a remark but no print type is still empty.
            /// </summary>
            [JsonIgnore]
            public bool IsEmpty => PrintTypeId.IsNull();

            /// <summary>
            /// KeyForeign reads and writes ArtworkId, the parent artwork's id, so IModelForeign
            /// code sets the parent link through it.
            /// </summary>
            [JsonIgnore]
            public int KeyForeign { get => ArtworkId; set => ArtworkId = value; }

            /// <summary>
            /// Stt and Editted carry no Field attribute, unlike the mapped columns around them.
            /// </summary>
            public int Stt { get; set; }
            public bool Editted { get; set; }

            /// <summary>
            /// Loads the detail lines of the artwork whose id is key. DataSource filters on
            /// ArtworkId equal to key, and PrepairAndGet runs the query and returns the list.
            /// </summary>
            public List<Detail> GetDetails(int key)
            {
                return new DataSource()
                {
                    ArtworkId = key
                }.PrepairAndGet();
            }

            /// <summary>
            /// PrintTypeName is NotMapped in ArtworkDetail and gets its value here from the aliased
            /// Name of [ERP.Configs.PrintTypes]. Because the join is left, lines whose PrintTypeId
            /// is null or unmatched are still returned, with PrintTypeName null.
            /// </summary>
            [Join(JoinType = JoinType.Left,
                Table = "[ERP.Configs.PrintTypes]",
                KeyJoin = nameof(PrintTypeId), FieldSelect = "Name PrintTypeName")]
            public class DataSource : DataSourceAuto<Detail>
            {
                [Equal]
                public int ArtworkId { get; set; }
            }
        }
    }

    /// <summary>
    /// Shared column set for artwork detail lines. T is the concrete entity type, so
    /// Entity&lt;T&gt; works on the right class.
    /// </summary>
    public class ArtworkDetail<T> : Entity<T> where T : ModelBase, new()
    {
        [FieldIdentity]
        [DataValueField0]
        public int ArtworkDetailId { get; set; }

        [FieldSearch(Name = "Code")]
        [ValidatorLength(Max = 50)]
        public string Code { get; set; }

        [Field(Name = "Artwork")]
        public int ArtworkId { get; set; }

        [Field(Name = "Print UA Code")]
        [ValidatorLength(Max = 50)]
        public string PrtUACode { get; set; }

        [Field(Name = "Print Type")]
        public int? PrintTypeId { get; set; }

        [NotMapped]
        public string PrintTypeName { get; set; }

        [Field(Name = "Length")]
        public decimal? Length { get; set; }

        [Field(Name = "Width")]
        public decimal? Width { get; set; }

        [Field(Name = "Height")]
        public decimal? Height { get; set; }

        [Field(Name = "NumberOfColor")]
        public int? NumberOfColor { get; set; }

        [Field(Name = "Pantone")]
        [ValidatorLength(Max = 100)]
        public string Pantone { get; set; }

        [Field(Name = "Remark")]
        [ValidatorLength(Max = 500)]
        public string Remark { get; set; }
    }
}
