/*
 * Maps rows of the technical panels table to entity objects, and defines two query sources that
 * filter them by style and technical request. Properties marked as fields are stored columns. The
 * unmarked text properties (request code, cut panel names and code, feature name) are filled from
 * joined tables when the query sources run. Key reads and writes the identity column, so generic
 * model code can treat the entity by its id.
 */
using System;
using System.Collections.Generic;
using Core.Business.Entities.ERP.Treatments.Artworks;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using PurchaseOrder.Style.Technical;
using Core.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using Core.Business.Entities.ERP.POM;

namespace Core.Business.Entities.ERP.PO
{
    [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Technicals.Panels]")]
    public class PanelForStyle : MainDb.Entity<PanelForStyle>, IModel<int>, IOriginalId
    {
        #region DataSource

        public class DataSource : Core.Business.Services.DataSourceAuto<PanelForStyle>
        {
            [Where.Equal(Alias = "pn")]
            public int StyleId { get; set; }

            [Where.Equal(Alias = "pn")]
            public int StyleTechnicalId { get; set; }

            /// <summary>
            /// Excludes rows whose ArtworkPositionId equals this value, so a cut panel already in
            /// use can be left out of the results.
            /// </summary>
            [Where.NotEqual(Field = "ArtworkPositionId")]
            public int NotTakenCutPanelId { get; set; }
            protected override void OnBuilding()
            {
                Join<PurchaseOrder.Style.Technical.ForStyle>("pn")
                    .Get(f => f.RequestCode);

                // The position's Code is stored into CutPanelCode because the two names differ.
                // Name and NameEng are taken under their own names.
                Join<ArtworkPosition>("ap")
                    .Gets(f => f.PomFeatureId, f => f.Name, f => f.NameEng)
                    .Get(f => f.Code, e => e.CutPanelCode);
            }
        }
        /// <summary>
        /// Works like DataSource, but matches any technical id in a list and also brings in the
        /// feature name.
        /// </summary>
        public class GetByListStyleTechnicalId : Core.Business.Services.DataSourceAuto<PanelForStyle>
        {
            [Where.Equal(Alias = "pn")]
            public int StyleId { get; set; }

            [Where.In(Alias = "pn", Field = "StyleTechnicalId")]
            public List<int> StyleTechnicalId { get; set; }

            [Where.NotEqual(Field = "ArtworkPositionId")]
            public int NotTakenCutPanelId { get; set; }
            protected override void OnBuilding()
            {

                Join<PurchaseOrder.Style.Technical.ForStyle>("pn")
                    .Get(f => f.RequestCode);

                Join<ArtworkPosition>("ap")
                    .Gets(f => f.PomFeatureId, f => f.Name, f => f.NameEng)
                    .Get(f => f.Code, e => e.CutPanelCode);

                // A left join, so panels whose position has no matching feature still appear, with
                // PomFeatureName left empty.
                JoinLeft<Feature, ArtworkPosition>(ap => ap.PomFeatureId)
                     .Get(f => f.Name, e => e.PomFeatureName);
            }
        }


        #endregion
        [FieldIdentity]
        [DataValueField0]
        public int TechnicalPanelId { get; set; }
        [Field]
        public int StyleTechnicalId { get; set; }
        public string RequestCode { get; set; }
        [Field]
        public int ArtworkPositionId { get; set; }
        [Field]
        public decimal? PanelQty { get; set; }
        [Field]
        public string PanelRemark { get; set; }
        [PropertyInfo(Name = "Cut Panel Name(VN)")]
        public string Name { get; set; }
        [PropertyInfo(Name = "Cut Panel Code")]
        public string CutPanelCode { get; set; }
        [PropertyInfo(Name = "Cut Panel Name (Eng)")]
        public string NameEng { get; set; }
        [PropertyInfo(Name = "Feature Name")]
        public string PomFeatureName { get; set; }
        /// <summary>
        /// Version and OriginalId are written on insert but held back from updates.
        /// </summary>
        [FieldDenyUpdate]
        public int Version { get; set; }
        [Field]
        public int CompanyId { get; set; }
        [FieldDenyUpdate]
        public int OriginalId { get; set; }


        /// <summary>
        /// Kept out of JSON because it only mirrors TechnicalPanelId.
        /// </summary>
        [JsonIgnore]
        public int Key { get => TechnicalPanelId; set => TechnicalPanelId = value; }
    }
}
