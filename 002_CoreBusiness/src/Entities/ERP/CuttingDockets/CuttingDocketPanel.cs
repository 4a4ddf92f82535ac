/*
 * Maps the cut panels attached to a cutting docket. Each panel is tied to an artwork position, a
 * style fabric and a style technical rating, with an optional quantity and a remark. Its names and
 * fabric details are not stored. GetByListStyleTechnicalId fills them through joins to fabric,
 * fabric type, artwork position and fabric supplier. The plain DataSource loads panels per docket
 * without joins, so those display fields stay unset there.
 */
using Core.Attributes;
using static Core.Business.Entities.ERP.Configs.Fabric;
using static Core.Business.Entities.ERP.PO.PurchaseOrder.Style;
using Core.Business.Entities.ERP.Treatments.Artworks;
//using Core.Business.Entities.ERP.Treatments.NotTakenCutPanels;
using Core.Business.Services;
using static Core.Business.Services.Join;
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
    [TableInfo(TableName = "[ERP.CuttingDocket.Panels]", Name = "Cutting Docket Panel")]
    public class CuttingDocketPanel : Entity<CuttingDocketPanel>, IEmpty, IModelForeign<int, CuttingDocketPanel>
    {
        [FieldIdentity]
        [DataValueField0]
        public int CuttingDocketPanelId { get; set; }
        [Field]
        public int CuttingDocketId { get; set; }
        [Field]
        public int ArtworkPositionId { get; set; }
        /// <summary>
        /// Nullable, so a panel can be saved without a quantity.
        /// </summary>
        [Field]
        public decimal? PanelQty { get; set; }
        [Field]
        public string PanelRemark { get; set; }
        [Field]
        public int StyleTechnicalId { get; set; }
        [Field]
        public int StyleFabricId { get; set; }
        [Field]
        public int StyleTechnicalRatingId { get; set; }
        /// <summary>
        /// Display fields below are filled only by the joins in GetByListStyleTechnicalId.
        /// </summary>
        [PropertyInfo(Name = "Cut Panel Name(VN)")]
        public string Name { get; set; }
        [PropertyInfo(Name = "Cut Panel Code")]
        public string CutPanelCode { get; set; }
        [PropertyInfo(Name = "Cut Panel Name (Eng)")]
        public string NameEng { get; set; }
        [PropertyInfo(Name = "Fabric Name Of Supplier")]
        public string FabricNameOfSupplier { get; set; }
        [PropertyInfo(Name = "Fabric Type Name")]
        public string FabricTypeName { get; set; }

        [JsonIgnore]
        public int Key { get => CuttingDocketPanelId; set => CuttingDocketPanelId = value; }
        /// <summary>
        /// Always false, so every panel row is treated as content.
        /// </summary>
        public bool IsEmpty { get { return false; } }
        [JsonIgnore]
        public int KeyForeign { get => CuttingDocketId; set => CuttingDocketId = value; }
        [JsonIgnore]
        public int Stt { get; set; }
        public bool Editted { get; set; }

        /// <summary>
        /// Returns the docket's panels without the joined name and fabric fields.
        /// </summary>
        public List<CuttingDocketPanel> GetDetails(int key)
        {
            return new CuttingDocketPanel.DataSource
            {
                CuttingDocketId = key,
            }.PrepairAndGet();
        }

        public class DataSource : DataSourceAuto<CuttingDocketPanel>.ForCompany
        {
            [Equal]
            public int CuttingDocketId { get; set; }
        }

        /// <summary>
        /// Loads one docket's panels for a set of style technical ids, together with their joined
        /// display names.
        /// </summary>
        public class GetByListStyleTechnicalId : DataSourceAuto<CuttingDocketPanel>
        {
            [Equal]
            public int CuttingDocketId { get; set; }
            [In(Field = "StyleTechnicalId")]
            public List<int> StyleTechnicalId { get; set; }
            /// <summary>
            /// Drops panels whose ArtworkPositionId equals this value.
            /// </summary>
            [NotEqual(Field = "ArtworkPositionId")]
            public int NotTakenCutPanelId { get; set; }

            protected override void OnBuilding()
            {
                // Fabric is joined under alias "f"; the fabric type and supplier joins below start
                // from Fabric through its FabricTypeId and FabricSupplierId.
                JoinLeft<Fabric>("f").Get(f => f.PartnerId);
                JoinLeft<FabricType, Fabric>(f => f.FabricTypeId).Get(f => f.Name, e => e.FabricTypeName);
                // An inner join, unlike the others, so panels without a matching artwork position
                // drop out. It copies Name and NameEng, and maps Code into CutPanelCode.
                Join<ArtworkPosition>("ap").Gets(f => f.Name, f => f.NameEng).Get(f => f.Code, f => f.CutPanelCode);
                // A left join, so a fabric without a supplier leaves FabricNameOfSupplier null.
                JoinLeft<FabricSupplier, Fabric>(f => f.FabricSupplierId).Get(f => f.Name, e => e.FabricNameOfSupplier);
            }
        }
    }
}
