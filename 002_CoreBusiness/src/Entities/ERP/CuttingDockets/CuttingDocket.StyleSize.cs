/*
 * Maps the per-size quantities of a cutting docket's style to [ERP.CuttingDocket.StyleSizes], one
 * row per SizeId with a quantity and an extra amount. GetDetails loads every row of a docket
 * through the DataSource's equality filter on CuttingDocketId.
 */
using Core.Attributes.Validators;
using Core.Business.Enums;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.CuttingDockets
{
    public partial class CuttingDocket
    {
        [TableInfo(TableName = "[ERP.CuttingDocket.StyleSizes]", Name = "CuttingDocket Style Size")]
        public class StyleSize : Entity<StyleSize>, IModel<int>, IModelForeign<int, StyleSize>, IEmpty
        {
            public class DataSource : DataSourceAuto<StyleSize>
            {
                [Equal]
                public int CuttingDocketId { get; set; }
            }

            #region Props

            [FieldIdentity]
            public int CuttingDocketSizeId { get; set; }

            [Field]
            public int CuttingDocketId { get; set; }

            [Field]
            public int StyleId { get; set; }

            [Field]
            public int SizeId { get; set; }

            [Field]
            public decimal? Quantity { get; set; }

            [Field]
            public decimal? Extra { get; set; }

            /// <summary>
            /// ExtraPercent is stored alongside Extra but does not enter Total.
            /// </summary>
            [Field]
            public decimal? ExtraPercent { get; set; }

            [Field]
            public FieldEdit FieldEdit { get; set; }

            /// <summary>
            /// Treats null parts as zero before adding: Quantity 100 with Extra 5 gives 105, and
            /// Quantity 100 with no Extra gives 100. A sum of zero is passed to ZeroToNull. Total
            /// has no [Field], so it is computed rather than stored.
            /// </summary>
            public decimal? Total { get => (Extra.GetValueOrDefault() + Quantity.GetValueOrDefault()).ZeroToNull(); }

            [JsonIgnore]
            public int Key { get => CuttingDocketSizeId; set => CuttingDocketSizeId = value; }

            [JsonIgnore]
            public int KeyForeign { get => CuttingDocketId; set => CuttingDocketId = value; }

            public int Stt { get; set; }
            public bool Editted { get; set; }

            [JsonIgnore]
            public bool IsEmpty => false;

            #endregion
            public List<StyleSize> GetDetails(int key) => new DataSource { CuttingDocketId = key }.PrepairAndGet();
        }
    }
}
