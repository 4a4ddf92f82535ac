/*
 * Plain container with no mapping or queries. For one fabric and style technical id, it holds the
 * fabric's names and the panel and marker lists taken from both style BOMs and cutting dockets.
 * Each list starts empty, so callers can add items without null checks.
 */
using Core.Business.Entities.ERP.CuttingDockets;
using Core.Business.Entities.ERP.PO;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.Costings
{
    public class FabricPanelMarker
    {
        public int FabricId { get; set; }
        public int StyleTechnicalId { get; set; }
        public string FabricTypeName { get; set; }
        public string FabricNameOfSupplier { get; set; }
        public List<PanelForStyle> CutPanelBOMs { get; set; } = new List<PanelForStyle>();
        public List<MarkerForStyle> MarkerBOMs { get; set; } = new List<MarkerForStyle>();
        public List<CuttingDocketPanel> CuttingDocketPanels { get; set; } = new List<CuttingDocketPanel>();
        public List<CuttingDocketMarker> CuttingDocketMarkers { get; set; } = new List<CuttingDocketMarker>();
    }
}
