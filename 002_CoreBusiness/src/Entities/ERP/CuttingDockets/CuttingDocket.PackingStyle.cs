/*
 * Maps a cutting docket's packing styles and their per-size quantities to two tables. PackingStyle
 * rows carry a nationality, a total and a BreakDownQty flag, and their DataSource adds the
 * nation's name in one language through a left join. Size rows hold a quantity per SizeId under a
 * packing style. Both DataSources filter by docket id, so GetDetails on either returns all rows
 * for that docket rather than for one parent row.
 */
using Core.Attributes.Validators;
using Core.Business.Enums;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.CuttingDockets
{
    public partial class CuttingDocket
    {
        [TableInfo(TableName = "[ERP.CuttingDocket.PackingStyles]", Name = "CuttingDocket Packing Style")]
        public class PackingStyle : Entity<PackingStyle>, IModel<int>, IModelForeign<int, PackingStyle>, IEmpty
        {
            public class DataSource : DataSourceAuto<PackingStyle>
            {
                [Equal]
                public int CuttingDocketId { get; set; }

                /// <summary>
                /// Not marked [Equal], so it does not filter the packing style rows. It only
                /// narrows the language join so that one NationName is read per row. GetDetails
                /// leaves it at its default of 0.
                /// </summary>
                public int LanguageId { get; set; }
                protected override void OnBuilding()
                {
                    // Joins on NationalityId, with the extra condition that the language row's
                    // LanguageId equals this DataSource's LanguageId. NationName is copied into
                    // the property of the same name.
                    JoinLeft<ST.Configs.Nationality.Language>(sf => sf.NationalityId)
                        .KeyE(f => f.NationalityId)
                        .OnEqual(nl => nl.LanguageId, LanguageId)
                        .Get(f => f.NationName, false);
                }
            }

            [FieldIdentity]
            public int CuttingDocketPackingStyleId { get; set; }

            [Field]
            public int CompanyId { get; set; }

            [Field]
            public int CuttingDocketId { get; set; }

            [Field]
            public int StyleId { get; set; }

            public string NationName { get; set; }

            /// <summary>
            /// Stored as a string, and matched by the join against the language table's
            /// NationalityId.
            /// </summary>
            [Field]
            public string NationalityId { get; set; }

            [Field]
            public decimal? Total { get; set; }

            /// <summary>
            /// RandomId and RandomIdParent are plain stored integers. Size rows refer back to their
            /// packing style through CuttingDocketPackingStyleRandomId as well as through
            /// CuttingDocketPackingStyleId.
            /// </summary>
            [Field]
            public int RandomId { get; set; }

            [Field]
            public int RandomIdParent { get; set; }

            [Field]
            public bool BreakDownQty { get; set; }

            /// <summary>
            /// Stt is a stored column here, unlike in most other docket child types.
            /// </summary>
            [Field]
            public int Stt { get; set; }

            [JsonIgnore]
            public int Key { get => CuttingDocketPackingStyleId; set => CuttingDocketPackingStyleId = value; }

            [JsonIgnore]
            public int KeyForeign { get => CuttingDocketId; set => CuttingDocketId = value; }

            public bool Editted { get; set; }

            [JsonIgnore]
            public bool IsEmpty => false;

            public List<PackingStyle> GetDetails(int key) => new DataSource { CuttingDocketId = key }.PrepairAndGet();


            [TableInfo(TableName = "[ERP.CuttingDocket.PackingStyles.Sizes]", Name = "CuttingDocket Packing Style Size")]
            public class Size : Entity<Size>, IModel<int>, IModelForeign<int, Size>, IEmpty
            {
                /// <summary>
                /// Filters only by docket, so the sizes of every packing style of the docket come
                /// back together. Grouping them under each parent is left to the caller.
                /// </summary>
                public class DataSource : DataSourceAuto<Size>
                {
                    [Equal]
                    public int CuttingDocketId { get; set; }
                }

                [FieldIdentity]
                public int CuttingDocketPackingStyleSizeId { get; set; }

                [Field]
                public int CuttingDocketPackingStyleId { get; set; }

                [Field]
                public int CuttingDocketId { get; set; }

                [Field]
                public int SizeId { get; set; }

                [Field]
                public decimal? Quantity { get; set; }

                [Field]
                public int CuttingDocketPackingStyleRandomId { get; set; }

                [Field]
                public int RandomId { get; set; }

                [JsonIgnore]
                public int Key { get => CuttingDocketPackingStyleSizeId; set => CuttingDocketPackingStyleSizeId = value; }

                [JsonIgnore]
                public int KeyForeign { get => CuttingDocketId; set => CuttingDocketId = value; }

                public int Stt { get; set; }

                public bool Editted { get; set; }

                [JsonIgnore]
                public bool IsEmpty => false;

                public List<Size> GetDetails(int key) => new DataSource { CuttingDocketId = key }.PrepairAndGet();

            }
        }
    }
}
