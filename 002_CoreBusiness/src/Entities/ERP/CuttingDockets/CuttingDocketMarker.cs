/*
 * Maps the marker files attached to a cutting docket. Each row holds a file path and name, a
 * display order, a description and a style technical id. DataSource returns every marker of one
 * docket. GetByListStyleTechnicalId further limits those markers to a given set of style technical
 * ids. IsEmpty is fixed to false, so every row counts as content.
 */
using Core.Attributes;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.Utility;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.CuttingDockets
{
    [TableInfo(TableName = "[ERP.CuttingDocket.Markers]", Name = "Cutting Docket Marker")]
    public class CuttingDocketMarker : Entity<CuttingDocketMarker>, IEmpty, IModelForeign<int, CuttingDocketMarker>
    {
        [FieldIdentity]
        [DataValueField0]
        public int CuttingDocketMarkerId { get; set; }
        [Field]
        public int CuttingDocketId { get; set; }
        [Field]
        public string FilePath { get; set; }
        [Field]
        public string FileName { get; set; }
        [Field]
        public int DisplayOrder { get; set; }
        [Field]
        public string Description { get; set; }
        [Field]
        public int StyleTechnicalId { get; set; }

        [JsonIgnore]
        public int Key { get => CuttingDocketMarkerId; set => CuttingDocketMarkerId = value; }

        /// <summary>
        /// Always false, so a marker row is never treated as a blank line.
        /// </summary>
        public bool IsEmpty { get { return false; } }
        [JsonIgnore]
        public int KeyForeign { get => CuttingDocketId; set => CuttingDocketId = value; }
        [JsonIgnore]
        public int Stt { get; set; }
        public bool Editted { get; set; }

        /// <summary>
        /// Loads every marker of the given docket through DataSource.
        /// </summary>
        public List<CuttingDocketMarker> GetDetails(int key)
        {
            return new CuttingDocketMarker.DataSource
            {
                CuttingDocketId = key,
            }.PrepairAndGet();
        }

        public class DataSource : DataSourceAuto<CuttingDocketMarker>.ForCompany
        {
            [Equal]
            public int CuttingDocketId { get; set; }
        }

        /// <summary>
        /// Filters by docket id and by a list of style technical ids. Unlike DataSource, it does
        /// not derive from the ForCompany variant.
        /// </summary>
        public class GetByListStyleTechnicalId : DataSourceAuto<CuttingDocketMarker>
        {
            [Equal]
            public int CuttingDocketId { get; set; }
            /// <summary>
            /// Matches rows whose StyleTechnicalId is in the list, for example ids {3, 7} return
            /// markers of styles 3 and 7 only.
            /// </summary>
            [In(Field = "StyleTechnicalId")]
            public List<int> StyleTechnicalId { get; set; }
        }
    }
}
