/*
 * Defines two read models of a style's trim lines, one for the bill of materials and one for the
 * costing sheet. Each has a nested DataSource whose OnBuilding chains joins that copy codes,
 * names, fees and figures from trim config, group, partner, supplier, technical rating, size and
 * unit tables onto each row. KeyForeign maps to StyleId, so IModelForeign callers pass a style id
 * to GetDetails, which sets it on a new DataSource and runs PrepairAndGet. A join that names
 * another alias in its key or condition, such as srd, ss or ts, has to stay after the join that
 * defines that alias. BOM rows pair trims with sizes through their rating details, while costing
 * rows are split by style size.
 */
using Core.Attributes;
using Core.Business.Entities.ERP.Configs;
//using Core.Business.Entities.ERP.FactoryProfile;
//using Core.Business.Entities.ERP.PO.Logs;
//using Core.Business.Entities.ERP.WF;
//using Core.Business.Entities.HRM;
//using Core.Business.Entities.HRM.Attendances;
//using Core.Business.Entities.HRM.Configs;
//using Core.Business.Entities.HRM.Salary;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.Libraries;
//using Core.Settings.Storages;
using Core.Utility;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder : BasePurchaseOrder<PurchaseOrder>
    {
        public partial class Style
        {
            public partial class Trim
            {
                #region BOM
                public partial class ForBOM : Trim, IModelForeign<int, ForBOM>
                {
                    /// <summary>
                    /// Query for the BOM rows of one style. The two filter properties become
                    /// equality conditions, and OnBuilding adds the joins in the order they are
                    /// written.
                    /// </summary>
                    public class DataSource : DataSourceAuto<ForBOM>
                    {
                        [Where.Equal]
                        public int StyleId { get; set; }
                        /// <summary>
                        /// Defaults to true, so unless a caller changes it only trim lines flagged
                        /// as sent to BOM are returned.
                        /// </summary>
                        [Where.Equal]
                        public bool? SentToBOM { get; set; } = true;
                        protected override void OnBuilding()
                        {
                            #region Trim
                            // Trim config aliased tr. Besides the code and first photo, it copies
                            // the composition, kind and type ids, the same properties the later
                            // tc, tk and tt joins key on.
                            JoinLeft<Entities.ERP.Configs.Trim>("tr")
                                .Get(tr => tr.Code, e => e.TrimCode, false)
                                .Gets(tr => tr.TrimCompositionId, tr => tr.KindOfTrimId, tr => tr.TypeOfTrimId, tr => tr.PhotoFirst);
                            #endregion
                            #region TrimGroup
                            // Copies the group name and its display order. The order is exposed as
                            // TrimGroupDisplayOrder, but GetDetails does not sort by it.
                            JoinLeft<Entities.ERP.Configs.Trim.Group>()
                                .Get(f => f.Name, e => e.TrimGroupName, false)
                                .Get(f => f.DisplayOrder, e => e.TrimGroupDisplayOrder, false);
                            #endregion
                            #region Nomination
                            JoinLeft<Entities.ERP.Configs.Trim.Nomination>(e => e.NominationId)
                                .Get(f => f.Name, e => e.NominationName, false);
                            #endregion
                            #region Partner
                            JoinLeft<Entities.CRM.Partner>()
                                .Get(f => f.Code, e => e.PartnerCode, false)
                                .Get(f => f.Name, e => e.PartnerName, false);
                            #endregion

                            #region TrimRef Reveser
                            // Joins the style that StyleReferenceId points to, under alias st, and
                            // brings its internal style number as StyleNoInternal_Ref. It is a
                            // left join, so rows without a reference leave that value unset.
                            JoinLeft<PurchaseOrder.Style>("st", e => e.StyleReferenceId)
                                .Get(st => st.StyleNoInternal, e => e.StyleNoInternal_Ref, false);
                            #endregion
                            #region Technical
                            // Technical rating details keyed by TrimTechnicalRatingId. A rating
                            // with several detail rows yields one result row per detail, and the
                            // size join and the u unit join below both refer to this srd alias.
                            JoinLeft<TrimTechnicalRating.Detail>("srd", e => e.TrimTechnicalRatingId)
                                .KeyE(srd => srd.TrimTechnicalRatingId)
                                .Gets(srd => srd.RatingValue, srd => srd.DimensionByTechnical)
                                .Get(srd => srd.UnitId, e => e.UnitIdByTechnical, false);
                            #endregion
                            #region Size Technical
                            // Adds SizeId = srd.SizeId to the StyleId key, so it must follow the
                            // srd join. With no detail row, srd.SizeId is null, nothing matches
                            // and Quantity, ExtraQty and SizeId stay unset. Example: details for S
                            // and M on a style with sizes S, M and L give two rows, carrying the S
                            // and M quantities.
                            JoinLeft<PurchaseOrder.Style.Size>("ss", e => e.StyleId)
                                .KeyE(ss => ss.StyleId)
                                .On("SizeId = srd.SizeId")
                                .Get(ss => ss.Extra, e => e.ExtraQty, false)
                                .Gets(ss => ss.Quantity, ss => ss.SizeId);
                            #endregion
                            #region Size Index
                            // Size config reached through ss.SizeId supplies the size code and its
                            // Stt index, which GetDetails uses as its second sort key.
                            JoinLeft<Entities.ERP.Configs.Size, PurchaseOrder.Style.Size>("cs", ss => ss.SizeId)
                                .Get(cs => cs.Code, e => e.SizeCode, false)
                                .Get(cs => cs.Stt, e => e.OrderIndexSize, false);
                            #endregion

                            #region TrimComposition
                            // Composition, kind and type names come from the ids copied in the tr
                            // join. Each is a left join, so a missing id only leaves its name
                            // empty.
                            JoinLeft<Entities.ERP.Configs.Trim.TrimComposition, PurchaseOrder.Style.Trim>("tc", tr => tr.TrimCompositionId)
                                .Get(tc => tc.Name, e => e.TrimCompositionName, false);
                            #endregion
                            #region KindOfTrim
                            JoinLeft<Entities.ERP.Configs.Trim.KindOfTrim, PurchaseOrder.Style.Trim>("tk", tr => tr.KindOfTrimId)
                                .Get(tk => tk.Name, e => e.KindOfTrimName, false);
                            #endregion
                            #region TyepOfTrim
                            JoinLeft<Entities.ERP.Configs.Trim.TypeOfTrim, PurchaseOrder.Style.Trim>("tt", tr => tr.TypeOfTrimId)
                                .Get(tt => tt.Name, e => e.TypeOfTrimName, false);
                            #endregion
                            #region TrimSupplier Approved
                            // The ts join copies nothing itself. It is there to reach the
                            // supplier's last approved request, so the tsr join must stay after
                            // it.
                            JoinLeft<Entities.ERP.Configs.Trim.TrimSupplier>("ts");
                            JoinLeft<Entities.ERP.Configs.Trim.TrimSupplierRequest, Entities.ERP.Configs.Trim.TrimSupplier>("tsr", ts => ts.LastApprovedRequestId)
                                .Get(tsr => tsr.Name, e => e.TrimNameOfSupplier, false);
                            #endregion

                            #region Unit
                            // Base unit of the trim config, so a row can show both UnitCode and
                            // UnitCodeByTechnical.
                            JoinLeft<Entities.ERP.Configs.Unit, Entities.ERP.Configs.Trim>("u1", tr => tr.UnitId)
                            .Get(u1 => u1.Code, e => e.UnitCode, false);
                            #endregion

                            #region UnitTechnical
                            // Keyed on srd.UnitId, so it depends on the Technical join and yields
                            // no code when the trim has no rating detail.
                            JoinLeft<Entities.ERP.Configs.Unit, TrimTechnicalRating.Detail>("u", srd => srd.UnitId)
                            .Get(u => u.Code, e => e.UnitCodeByTechnical, false);
                            #endregion

                        }
                    }
                    /// <summary>
                    /// The foreign key of this model is the style id. JsonIgnore keeps it out of
                    /// JSON output, since StyleId already carries the same value.
                    /// </summary>
                    [JsonIgnore]
                    public override int KeyForeign { get => StyleId; set => StyleId = value; }
                    [PropertyInfo]
                    public bool? Temporary { get; set; }
                    [PropertyInfo(Name = "Dimension Of Technical")]
                    public string DimensionByTechnical { get; set; }
                    /// <summary>
                    /// Filled from the technical detail's UnitId, and TypeRef ties the value to the
                    /// Unit entity.
                    /// </summary>
                    [PropertyInfo(TypeRef = typeof(Unit))]
                    public int UnitIdByTechnical { get; set; }
                    [PropertyInfo]
                    public string UnitCodeByTechnical { get; set; }
                    [PropertyInfo]
                    public string UnitCode { get; set; }
                    [PropertyInfo]
                    public int TrimGroupDisplayOrder { get; set; }

                    /// <summary>
                    /// A null TotalFinal counts as zero. A rating of 2.5 with TotalFinal 400 gives
                    /// 1000; with TotalFinal null it gives 0.
                    /// </summary>
                    [PropertyInfo]
                    public decimal? TotalRating => RatingValue * TotalFinal.GetValueOrDefault();
                    /// <summary>
                    /// Copied from the trim config by the tr join's Gets list.
                    /// </summary>
                    public string PhotoFirst { get; set; }
                    /// <summary>
                    /// Loads the BOM rows of one style and sorts them by StyleTrimId, then
                    /// OrderIndexSize. This keeps the per-size rows of one trim line together, in
                    /// size order.
                    /// </summary>
                    public List<ForBOM> GetDetails(int key)
                    {
                        return new ForBOM.DataSource()
                        {
                            StyleId = key
                        }.PrepairAndGet().OrderBy(t => t.StyleTrimId).ThenBy(t => t.OrderIndexSize).ToList();
                    }
                }
                #endregion

                /// <summary>
                /// Costing sheet view of the same trim lines. Unlike ForBOM, it pulls supplier
                /// request fees and the partner's wastage, and it splits each line by style size
                /// rather than by rating detail.
                /// </summary>
                public class ForCostingSheet : Trim, IModelForeign<int, ForCostingSheet>, IOtherFee
                {
                    public class DataSource : DataSourceAuto<ForCostingSheet>
                    {
                        [Where.Equal]
                        public int StyleId { get; set; }
                        /// <summary>
                        /// Defaults to true, as in the BOM query.
                        /// </summary>
                        [Where.Equal]
                        public bool? SentToBOM { get; set; } = true;
                        protected override void OnBuilding()
                        {
                            #region Trim
                            JoinLeft<Entities.ERP.Configs.Trim>("tr")
                                .Get(tr => tr.Code, e => e.TrimCode, false)
                                .Gets(tr => tr.TrimCompositionId, tr => tr.KindOfTrimId, tr => tr.TypeOfTrimId);
                            #endregion
                            #region TrimGroup
                            JoinLeft<Entities.ERP.Configs.Trim.Group>()
                                .Get(f => f.Name, e => e.TrimGroupName, false);
                            #endregion
                            #region Nomination
                            JoinLeft<Entities.ERP.Configs.Trim.Nomination>(e => e.NominationId)
                                .Get(f => f.Name, e => e.NominationName, false);
                            #endregion
                            #region Partner
                            // Also carries the partner's WastagePercent as WastageOfSupplier.
                            JoinLeft<Entities.CRM.Partner>()
                                .Get(f => f.Code, e => e.PartnerCode, false)
                                .Get(f => f.Name, e => e.PartnerName, false)
                                .Get(f => f.WastagePercent, e => e.WastageOfSupplier, false);
                            #endregion
                            #region TrimSupplierRequest
                            // Supplier request tsr fills the fee amounts and currency ids declared
                            // below. Unlike the BOM query, it is joined without going through
                            // TrimSupplier.
                            JoinLeft<Entities.ERP.Configs.Trim.TrimSupplierRequest>("tsr")
                                .Get(tsr => tsr.Name, e => e.TrimNameOfSupplier, false)
                                .Gets(tsr => tsr.TrimSupplierRequestCode,
                                    tsr => tsr.Surcharge, tsr => tsr.SurchargeCurrencyId,
                                    tsr => tsr.OtherFeePrice, tsr => tsr.OtherFeeCurrencyId, tsr => tsr.OtherFeeTypeId,
                                    tsr => tsr.LocalFeePrice, tsr => tsr.LocalFeeCurrencyId,
                                    tsr => tsr.MoldFeePrice, tsr => tsr.MoldFeeCurrencyId,
                                    tsr => tsr.VATFeePrice, tsr => tsr.VATFeeCurrencyId,
                                    tsr => tsr.BankFeePrice, tsr => tsr.BankFeeCurrencyId);
                            #endregion
                            #region Size Trim
                            // This is an inner join, so a style without any size rows returns no
                            // costing lines at all. Otherwise every trim line is repeated once per
                            // size of the style, with the quantity of that size.
                            Join<PurchaseOrder.Style.Size>("ss", e => e.StyleId)
                                .KeyE(ss => ss.StyleId)
                                .Get(ss => ss.Quantity);
                            #endregion
                            #region Size
                            // Also an inner join, so a style size whose SizeId has no config Size
                            // row drops its costing lines. It supplies SizeCode and SizeId.
                            Join<Entities.ERP.Configs.Size, PurchaseOrder.Style.Size>("cs", ss => ss.SizeId)
                                .Get(cs => cs.Code, e => e.SizeCode, false)
                                .Gets(cs => cs.SizeId);
                            #endregion
                            #region Technical
                            // A rating detail matches the row's own size, or every size when its
                            // SizeId is 0. When nothing matches, the row is still kept but
                            // RatingOfTrim gets no detail value. It relies on the ss alias from
                            // the inner join above.
                            JoinLeft<TrimTechnicalRating.Detail>("srd", e => e.TrimTechnicalRatingId)
                                .KeyE(srd => srd.TrimTechnicalRatingId)
                                .On("(srd.SizeId = ss.SizeId OR srd.SizeId = 0)")
                                .Get(srd => srd.RatingValue, e => e.RatingOfTrim, false);
                            #endregion


                            #region TrimComposition
                            JoinLeft<Entities.ERP.Configs.Trim.TrimComposition, PurchaseOrder.Style.Trim>("tc", tr => tr.TrimCompositionId)
                                .Get(tc => tc.Name, e => e.TrimCompositionName, false);
                            #endregion
                            #region KindOfTrim
                            JoinLeft<Entities.ERP.Configs.Trim.KindOfTrim, PurchaseOrder.Style.Trim>("tk", tr => tr.KindOfTrimId)
                                .Get(tk => tk.Name, e => e.KindOfTrimName, false);
                            #endregion
                            #region TyepOfTrim
                            JoinLeft<Entities.ERP.Configs.Trim.TypeOfTrim, PurchaseOrder.Style.Trim>("tt", tr => tr.TypeOfTrimId)
                                .Get(tt => tt.Name, e => e.TypeOfTrimName, false);
                            #endregion
                            #region Unit
                            JoinLeft<Entities.ERP.Configs.Unit, Entities.ERP.Configs.Trim>("u1", tr => tr.UnitId)
                            .Get(u1 => u1.Code, e => e.UnitCode, false);
                            #endregion
                        }
                    }

                    /// <summary>
                    /// Each fee below is an amount paired with its own currency id, both copied
                    /// from tsr. Nothing here converts between currencies, so adding fees up needs
                    /// the currency ids.
                    /// </summary>
                    [PropertyInfo(Name = "Surcharge")]
                    public decimal? Surcharge { get; set; }
                    [PropertyInfo(Name = "Surcharge Currency")]
                    public int SurchargeCurrencyId { get; set; }


                    [PropertyInfo(Name = "Other Fee Type")]
                    public int OtherFeeTypeId { get; set; }
                    [PropertyInfo(Name = "Other Fee")]
                    public decimal? OtherFeePrice { get; set; }
                    [PropertyInfo(Name = "Other Fee Currency")]
                    public int OtherFeeCurrencyId { get; set; }


                    [PropertyInfo(Name = "Local Fee")]
                    public decimal? LocalFeePrice { get; set; }
                    [PropertyInfo(Name = "Local Fee Currency")]
                    public int LocalFeeCurrencyId { get; set; }
                    [PropertyInfo(Name = "Mold Fee")]
                    public decimal? MoldFeePrice { get; set; }
                    [PropertyInfo(Name = "Mold Fee Currency")]
                    public int MoldFeeCurrencyId { get; set; }
                    [PropertyInfo(Name = "VAT Fee")]
                    public decimal? VATFeePrice { get; set; }
                    [PropertyInfo(Name = "VAT Fee Currency")]
                    public int VATFeeCurrencyId { get; set; }
                    [PropertyInfo(Name = "Bank Fee")]
                    public decimal? BankFeePrice { get; set; }
                    [PropertyInfo(Name = "Bank Fee Currency")]
                    public int BankFeeCurrencyId { get; set; }
                    /// <summary>
                    /// Quantity of the single style size this row stands for, taken from the ss
                    /// join.
                    /// </summary>
                    [PropertyInfo]
                    public decimal Quantity { get; set; }
                    /// <summary>
                    /// Same value as Quantity, so TotalRating uses only the size quantity, with no
                    /// extra quantity added.
                    /// </summary>
                    [PropertyInfo]
                    public decimal TotalQty { get => Quantity; }

                    /// <summary>
                    /// Computed per size row: a rating of 0.5 and a quantity of 1200 give 600. Both
                    /// operands are non-nullable, so the result always has a value.
                    /// </summary>
                    [PropertyInfo]
                    public decimal? TotalRating => RatingOfTrim * TotalQty;
                    /// <summary>
                    /// Filled by the cs join's Gets list.
                    /// </summary>
                    [PropertyInfo]
                    public int SizeId { get; set; }

                    [PropertyInfo]
                    public string SizeCode { get; set; }
                    [PropertyInfo]
                    public bool? Temporary { get; set; }
                    [PropertyInfo]
                    public decimal RatingOfTrim { get; set; }
                    [PropertyInfo]
                    public string UnitCode { get; set; }

                    /// <summary>
                    /// Taken from the partner's WastagePercent by the Partner join.
                    /// </summary>
                    [PropertyInfo]
                    public decimal? WastageOfSupplier { get; set; }
                    [PropertyInfo]
                    public string TrimSupplierRequestCode { get; set; }

                    /// <summary>
                    /// Explicit interface implementation, so it can only be called through
                    /// IModelForeign. Rows come back in PrepairAndGet's order, with no sort as in
                    /// ForBOM.
                    /// </summary>
                    List<ForCostingSheet> IModelForeign<int, ForCostingSheet>.GetDetails(int key)
                    {
                        return new ForCostingSheet.DataSource()
                        {
                            StyleId = key
                        }.PrepairAndGet();
                    }

                    /// <summary>
                    /// Maps the foreign key to the style id, hidden from JSON just as in ForBOM.
                    /// </summary>
                    [JsonIgnore]
                    public override int KeyForeign { get => StyleId; set => StyleId = value; }
                }
            }
        }
    }
}
