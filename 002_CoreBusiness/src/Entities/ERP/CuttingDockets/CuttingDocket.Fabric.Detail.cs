/*
 * Maps one detail row of a cutting docket fabric to the [ERP.CuttingDocket.Fabrics.Details] table.
 * A row holds per-lot quantities: NET, defect percent and quantity, cut gross and two test
 * quantities. The nested DataSource filters rows by docket, and GetDetails builds one with the
 * given key and returns every matching row. Each row points to its docket and to its parent fabric
 * row, both by CuttingDocketFabricId and by CuttingDocketFabricRandomId.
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
        public partial class Fabric
        {
            [TableInfo(TableName = "[ERP.CuttingDocket.Fabrics.Details]", Name = "Cutting Docket Fabric Detail")]
            public class Detail : Entity<Detail>, IModel<int>, IModelForeign<int, Detail>, IEmpty
            {
                public class DataSource : DataSourceAuto<Detail>.ForCompany
                {
                    /// <summary>
                    /// Marked [Equal], this value becomes the filter on the docket id column.
                    /// GetDetails fills it from its key argument, so a single call returns the
                    /// details of every fabric line of that docket.
                    /// </summary>
                    [Equal]
                    public int CuttingDocketId { get; set; }
                }

                #region Props

                [FieldIdentity]
                public int CuttingDocketFabricDetailId { get; set; }

                [Field]
                public int CuttingDocketId { get; set; }

                [Field]
                public int CuttingDocketFabricId { get; set; }

                [Field]
                public int CompanyId { get; set; }

                [Field]
                public int PurchaseOrderId { get; set; }

                [Field]
                public int StyleId { get; set; }

                [Field]
                public string Lot { get; set; }

                [Field]
                public string Remark { get; set; }

                [Field]
                public int CuttingDocketFabricRandomId { get; set; }

                [Field]
                public decimal? NET { get; set; }

                [Field]
                public decimal? DefectPercent { get; set; }

                [Field]
                public decimal? DefectQuantity { get; set; }

                [Field]
                public decimal? CutGrossQuantity { get; set; }

                [Field]
                public decimal? TestQuantityPRT { get; set; }

                [Field]
                public decimal? TestQuantityOS { get; set; }

                [JsonIgnore]
                public int Key { get => CuttingDocketFabricDetailId; set => CuttingDocketFabricDetailId = value; }

                /// <summary>
                /// KeyForeign maps to StyleId, whereas GetDetails and the DataSource look rows up
                /// by CuttingDocketId. Setting KeyForeign therefore changes the style, not the
                /// docket.
                /// </summary>
                [JsonIgnore]
                public int KeyForeign { get => StyleId; set => StyleId = value; }

                public int Stt { get; set; }
                public bool Editted { get; set; }

                /// <summary>
                /// Always false, so a Detail is never reported as empty through IEmpty.
                /// </summary>
                public bool IsEmpty => false;

                public List<Detail> GetDetails(int key) => new DataSource { CuttingDocketId = key }.PrepairAndGet();

                #endregion
            }
        }
    }
}
