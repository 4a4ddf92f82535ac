/*
 * Describes cut-panel templates: a header tied to a required product type, with details that each
 * place an artwork position and a panel quantity on the template. Stored header columns live in
 * the generic BaseTemplateCutPanel<T> and detail columns in Detail<T>. The concrete
 * TemplateCutPanel and Detail add only keys, display names and loading logic. Details link back
 * through TemplateCutPanelId, and GetDetails builds the nested DataSource with that id. The rows
 * it returns carry the artwork position's code and names, plus the feature name. The header's
 * delete-validation exclusion names the detail table.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.POM;
using Core.Business.Entities.ERP.Treatments.Artworks;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.Configs
{
    /// <summary>
    /// Generic over the concrete type, so EntityAuthor&lt;T&gt; works on TemplateCutPanel while
    /// this column set stays reusable.
    /// </summary>
    public class BaseTemplateCutPanel<T> : EntityAuthor<T> where T : ModelBase, new()
    {
        [Core.DataBase.ADOProvider.Attributes.FieldIdentity]
        [System.ComponentModel.DataAnnotations.Key]
        [DataValueField0]
        public int TemplateCutPanelId { get; set; }
        [FieldSearch(Name = "Template Name")]
        [ValidatorRequire]
        [ValidatorLength(Max = 100)]
        [DataTextField]
        public string Name { get; set; }
        /// <summary>
        /// TypeRef links this id to StyleCategory rows; StyleCategoryName on the subclass is a
        /// display property, not a stored field.
        /// </summary>
        [Field(Name = "Product Type", TypeRef = typeof(StyleCategory))]
        [ValidatorRequire]
        public int StyleCategoryId { get; set; }
        [Field(Name = "Description")]
        [ValidatorLength(Max = 500)]
        public string Remark { get; set; }
        [Field]  //Chuẩn bị cho việc validate giá trị
        public int CompanyId { get; set; }
        [Field]
        public int Version { get; set; }
    }
    [TableInfo(TableName = "[ERP.Configs.TemplateCutPanels]", NeedValidateDelete = true, Name = "Template Cut Panel")]
    [TableExcludeValidateDelete(TableName = "[ERP.Configs.TemplateCutPanels.Details]")]
    public class TemplateCutPanel : BaseTemplateCutPanel<TemplateCutPanel>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
    {
        [PropertyInfo(Name = "Product Type")]
        public string StyleCategoryName { get; set; }
        [JsonIgnore]
        public int Key { get => TemplateCutPanelId; set => TemplateCutPanelId = value; }
        [TableInfo(TableName = "[ERP.Configs.TemplateCutPanels.Details]", Name = "Template Cut Panel Detail")]
        public class Detail : Detail<Detail>, IModel<int>, IEmpty, IModelForeign<int, Detail>, IEntityForLogShowNameByRef
        {
            [PropertyInfo(Name = "Feature")]
            public string PomFeatureId { get; set; }
            [PropertyInfo(Name = "Feature")]
            public string PomFeatureName { get; set; }
            [PropertyInfo(Name = "Cut Panel Code")]
            public string CutPanelCode { get; set; }
            [PropertyInfo(Name = "Cut Panel Name (VN)")]
            public string Name { get; set; }
            [PropertyInfo(Name = "Cut Panel Name (Eng)")]
            public string NameEng { get; set; }
            [JsonIgnore]
            public int Key { get => TemplateCutPanelDetailId; set => TemplateCutPanelDetailId = value; }
            /// <summary>
            /// A row whose ArtworkPositionId is 0 reports itself as empty.
            /// </summary>
            [JsonIgnore]
            public bool IsEmpty => ArtworkPositionId.IsNull() || ArtworkPositionId.IsZero();
            /// <summary>
            /// KeyForeign reads and writes TemplateCutPanelId, so assigning the header key through
            /// it links the detail to its template.
            /// </summary>
            [JsonIgnore]
            public int KeyForeign { get => TemplateCutPanelId; set => TemplateCutPanelId = value; }
            /// <summary>
            /// Stt and Editted have no Field attribute and are hidden from JSON, so they are not
            /// stored or serialized.
            /// </summary>
            [JsonIgnore]
            public int Stt { get; set; }
            [JsonIgnore]
            public bool Editted { get; set; }
            #region OTHERS
            /// <summary>
            /// NameKey together with TypeNameKey identifies the ArtworkPosition row, by id and
            /// type, whose name stands for this detail.
            /// </summary>
            [JsonIgnore]
            public int NameKey => ArtworkPositionId;
            [JsonIgnore]
            public Type TypeNameKey => typeof(ArtworkPosition);
            #endregion
            #region SERVICES
            /// <summary>
            /// Builds a fresh DataSource on each call, so this instance's own fields play no part;
            /// a key of 0 asks for details whose header id is 0.
            /// </summary>
            public List<Detail> GetDetails(int key) => new DataSource() { TemplateCutPanelId = key }.PrepairAndGet();
            public class DataSource : DataSourceAuto<Detail>
            {
                [Where.Equal]
                public int TemplateCutPanelId { get; set; }
                protected override void OnBuilding()
                {
                    // The first join, aliased "ap", copies ArtworkPosition's feature id, Name and
                    // NameEng into same-named properties and its Code into CutPanelCode. The false
                    // argument is passed to Get here and in the next join.
                    this
                        .JoinLeft<ArtworkPosition>("ap")
                        .Gets(
                        f => f.PomFeatureId,
                        f => f.Name,
                        f => f.NameEng
                        )
                        .Get(f => f.Code, ap => ap.CutPanelCode, false);
                    // The second join goes from ArtworkPosition's PomFeatureId to Feature, so the
                    // feature name is reached through the position. It stays empty when either
                    // link is missing.
                    this
                        .JoinLeft<Feature, ArtworkPosition>(ap => ap.PomFeatureId)
                        .Get(f => f.Name, ap => ap.PomFeatureName, false);
                }
            }
            #endregion
        }
        /// <summary>
        /// Holds the detail's stored columns. TemplateCutPanelId and ArtworkPositionId carry
        /// TypeRef links to TemplateCutPanel and ArtworkPosition.
        /// </summary>
        public class Detail<T> : MainDb.Entity<T> where T : ModelBase, new()
        {
            [Core.DataBase.ADOProvider.Attributes.FieldIdentity]
            [System.ComponentModel.DataAnnotations.Key]
            public int TemplateCutPanelDetailId { get; set; }
            [Field(Name = "Template Cut Panel", TypeRef = typeof(TemplateCutPanel))]
            public int TemplateCutPanelId { get; set; }
            [Field(TypeRef = typeof(ArtworkPosition))]
            public int ArtworkPositionId { get; set; }
            /// <summary>
            /// No validator is declared, so zero or negative quantities are not rejected here.
            /// </summary>
            [Field(Name = "Quantity")]
            public int PanelQty { get; set; }
        }
    }
}
