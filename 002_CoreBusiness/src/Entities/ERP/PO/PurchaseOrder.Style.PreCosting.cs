/*
 * Defines two read-side views of a style for costing. PreCosting extends Style with cost totals,
 * margin, commission, FOB and costing status for display, and implements ITotalCosting.
 * QuotationCosting extends Style with costing-sheet values and derives the quantity to quote. Its
 * DataSourceQuotation joins color, order, customer, category and costing sheet and filters by
 * order, style, sheet IDs, season, customer and sheet status.
 */
using Core.Attributes;
using Core.Business;
//using Core.Business.DataResource;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.Costings;
using Core.Business.Entities.ERP.PO;
//using Core.Business.Entities.ERP.Processings;
//using Core.Business.Entities.ERP.Processings.OutSources;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.DataBase.ADOProvider.Types;
//using Core.DataBase.Extensions.SqlProviders;
using Core.Extensions;
using Core.Utility;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq.Expressions;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder
    {
        public partial class Style
        {
            /// <summary>
            /// All added values are PropertyInfo or plain properties, so this class adds no stored
            /// columns; its totals come from whatever fills them.
            /// </summary>
            public class PreCosting : Style, ITotalCosting
            {
                #region Properties
                [PropertyInfo(Name = "Total CMP ($)")]
                public decimal? TotalOfCMP { get; set; }
                [PropertyInfo]
                public int ExchangeRateId { get; set; }
                [PropertyInfo(Name = "Total Fabric ($)")]
                public decimal? TotalOfFabric { get; set; }
                [PropertyInfo(Name = "Total Trim ($)")]
                public decimal? TotalOfTrim { get; set; }
                [PropertyInfo(Name = "Total Treatment Inhouse ($)")]
                public decimal? TotalOfTreatmentInhouse { get; set; }
                [PropertyInfo(Name = "Total Treatment Outsource ($)")]
                public decimal? TotalOfTreatmentOutsource { get; set; }
                [PropertyInfo(Name = "Testing (%)")]
                public decimal? TestingPercent { get; set; }
                [PropertyInfo(Name = "Total Testing ($)")]
                public decimal? TotalTesting { get; set; }
                [PropertyInfo(Name = "G & A ($)")]
                public decimal? TotalGA { get; set; }
                [PropertyInfo]
                public decimal? TotalOfEMB { get; set; }
                [PropertyInfo]
                public decimal? TotalOfAOP { get; set; }
                [PropertyInfo]
                public decimal? TotalOfDyeWash { get; set; }

                #region Reltionship (Quotation)
                [PropertyInfo(Name = "Order#(Internal)")]
                public string PurchaseOrderCode { get; set; }
                [PropertyInfo(Name = "Customer")]
                public string CustomerName { get; set; }
                [PropertyInfo(Name = "Costing Name")]
                public string CostingName { get; set; }
                [PropertyInfo]
                public string Remark { get; set; }
                [PropertyInfo(Name = "Total Cost ($)")]
                public decimal? TotalPreMargin { get; set; }
                [PropertyInfo(Name = "Margin (%)")]
                public decimal? MarginPercent { get; set; }
                [PropertyInfo(Name = "After Margin ($)")]
                public decimal? TotalAfterMargin { get; set; }
                [PropertyInfo(Name = "Commission (%)")]
                public decimal? Commission { get; set; }
                [PropertyInfo(Name = "FOB ($)")]
                public decimal? FOB { get; set; }
                [PropertyInfo]
                public CostingStatuses StatusCosting { get; set; }
                /// <summary>
                /// Reads the FieldInfo name of StatusCosting; a status value without that attribute
                /// gives null.
                /// </summary>
                [PropertyInfo(Name = "Status")]
                public string StatusCostingName { get => Singleton<EnumHelper<CostingStatuses, FieldInfoAttribute>>.Inst.GetAttribute(StatusCosting)?.Name; }

                #endregion
                public int CostingSheetId { get; set; }
                #endregion
            }
            public class QuotationCosting : Style
            {
                #region Properties
                public string PurchaseOrderCode { get; set; }
                public string CustomerName { get; set; }
                public string CostingName { get; set; }
                public decimal? TotalAfterMargin { get; set; }
                public decimal? FOB { get; set; }
                public bool ByStandardQty { get; set; }
                public decimal? StandardQty { get; set; }
                #endregion
                public int CostingSheetId { get; set; }
                /// <summary>
                /// Chooses the quantity basis from the costing sheet: with ByStandardQty false it
                /// returns the style's Total, otherwise StandardQty. E.g. Total 1200, StandardQty
                /// 1000, flag true gives 1000.
                /// </summary>
                public decimal? Quantity
                {
                    get
                    {
                        if (!ByStandardQty)
                            return Total;
                        else return StandardQty;
                    }
                }
                #region DataSource
                /// <summary>
                /// Scoped per company by ForCompany; each property left at its default is taken as
                /// no filter by the data source.
                /// </summary>
                public class DataSourceQuotation : DataSourceAuto<QuotationCosting>.ForCompany
                {
                    #region Properties
                    [Where.Equal]
                    public int PurchaseOrderId { get; set; }
                    [Where.Equal]
                    public int StyleId { get; set; }
                    /// <summary>
                    /// Filters on the costing sheet alias cs, so only styles that have one of the
                    /// listed sheets are returned.
                    /// </summary>
                    [Where.In(Alias = "cs", Field = nameof(CostingSheet.CostingSheetId))]
                    public List<int> CostingSheetIds { get; set; }
                    /// <summary>
                    /// SeasonId and PartnerId filter on the purchase order joined as po, not on the
                    /// style itself.
                    /// </summary>
                    [Where.Equal(Alias = "po")]
                    public int SeasonId { get; set; }
                    [Where.Equal(Alias = "po")]
                    public int PartnerId { get; set; }
                    /// <summary>
                    /// Filters by the costing sheet's status on alias cs.
                    /// </summary>
                    [Where.Equal(Alias = "cs")]
                    public CostingStatuses Status { get; set; }
                    #endregion

                    #region Building - Transaction Logs
                    /// <summary>
                    /// Aliases set here must match those used by the Where attributes above: po for
                    /// order, cs for costing sheet.
                    /// </summary>
                    protected override void OnBuilding()
                    {
                        Join<Color>("cl").Get(f => f.Code, e => e.ColorCode, false);
                        Join<PurchaseOrder>("po").Get(f => f.Code, e => e.PurchaseOrderCode, false);
                        // Keys the customer on the order's PartnerId, so it depends on the po join
                        // added on the line before.
                        JoinLeft<Partner, PurchaseOrder>("pp", po => po.PartnerId).Get(pp => pp.Name, e => e.CustomerName, false);
                        JoinLeft<StyleCategory>(s => s.StyleCategoryId).Get(f => f.Name, e => e.StyleCategoryName, false);
                        // The sheet is matched on StyleId, so a style with several sheets gives
                        // one row per sheet; the Gets call copies the listed sheet columns into
                        // same-named properties.
                        Join<CostingSheet>("cs", e => e.StyleId).KeyE(cs => cs.StyleId).Get(cs => cs.Name, e => e.CostingName, false).Gets(cs => cs.CostingSheetId, cs => cs.FOB, cs => cs.StandardQty, cs => cs.ByStandardQty, cs => cs.TotalAfterMargin, cs => cs.FOB, cs => cs.Remark);
                    }
                    #endregion
                }
                #endregion
            }
        }
    }
}
