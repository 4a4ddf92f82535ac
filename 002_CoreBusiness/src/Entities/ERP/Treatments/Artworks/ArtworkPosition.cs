/*
 * Defines the cut-panel position entity stored in [ERP.Artwork.Position], together with its query
 * class. Each position refers to one POM feature through PomFeatureId. The nested DataSource is
 * scoped by company through ForCompany and filters positions by feature, by id list, by one
 * excluded id and by activation. It then left-joins Feature to fill PomFeatureName.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.POM;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.Treatments.Artworks
{
    [TableInfo(TableName = "[ERP.Artwork.Position]", NeedValidateDelete = true, Name = "Cut Panel")]
    [ColumnForeignKey(ColumnName = "AllPartPositionId")]
    public class ArtworkPosition : EntityAuthor<ArtworkPosition>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
    {
        [FieldIdentity]
        [DataValueField0]
        public int ArtworkPositionId { get; set; }

        [FieldSearch(Name = "Code")]
        [ValidatorRequire]
        [ValidatorLength(Max = 50)]
        public string Code { get; set; }

        /// <summary>
        /// DataTextField marks Name, captioned Cut Panel, as the text shown for a position, while
        /// DataValueField0 marks the id as its value.
        /// </summary>
        [FieldSearch(Name = "Name (VN)")]
        [ValidatorRequire]
        [ValidatorLength(Max = 50)]
        [DataTextField("Cut Panel")]
        public string Name { get; set; }

        [FieldSearch(Name = "Name (ENG)")]
        [ValidatorRequire]
        [ValidatorLength(Max = 50)]
        public string NameEng { get; set; }

        [Field(Name = "Feature")]
        [ValidatorDenyValue0]
        public int PomFeatureId { get; set; }

        [PropertyInfo(Name = "Feature")]
        public string PomFeatureName { get; set; }

        [Field(Name = "Activated")]
        public bool Activated { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int Version { get; set; }

        [JsonIgnore]
        public int Key { get => ArtworkPositionId; set => ArtworkPositionId = value; }

        public class DataSource : DataSourceAuto<ArtworkPosition>.ForCompany, IDataSourceArtworkPosition
        {
            [Equal]
            public int PomFeatureId { get; set; }

            /// <summary>
            /// Ids keeps only ArtworkPositionId values in the list, and NotTakenCutPanelId removes
            /// one id. For example, Ids {1,2,3} with NotTakenCutPanelId 2 leaves 1 and 3.
            /// </summary>
            [In(Field = nameof(ArtworkPositionId))]
            public List<int> Ids { get; set; }

            [NotEqual(Field = nameof(ArtworkPositionId))]
            public int NotTakenCutPanelId { get; set; }

            /// <summary>
            /// Nullable here, unlike the entity's bool, so this filter has a third, unset state
            /// besides true and false.
            /// </summary>
            [Equal]
            public bool? Activated { get; set; }

            /// <summary>
            /// Because the join is left, positions whose feature row is missing are still returned,
            /// with PomFeatureName null.
            /// </summary>
            protected override void OnBuilding()
            {
                JoinLeft<Feature>()
                    .Get((f) => f.Name, (e) => e.PomFeatureName, false);
            }
        }
    }
}
