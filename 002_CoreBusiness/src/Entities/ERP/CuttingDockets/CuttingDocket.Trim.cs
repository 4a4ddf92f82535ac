/*
 * Maps the trims of a cutting docket to [ERP.CuttingDocket.Trims] in two shapes that share one
 * table and key. Trim is the full row with quantities, colors, rating and many looked-up names,
 * and TrimCard is a smaller view for card display. Each DataSource filters by StyleId and
 * CuttingDocketId, inner-joins the trim master (alias tr), then left-joins lookups keyed off
 * either the docket row or tr. GetDetails on either type fills only the docket id and returns the
 * list. Both types implement IVersion and inherit from EntityAuthor.
 */
using Core.Attributes;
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
        [TableInfo(TableName = "[ERP.CuttingDocket.Trims]", NeedValidateDelete = false, Name = "Trim")]
        public class Trim : EntityAuthor<Trim>, IModel<int>, IVersion, IModelForeign<int, Trim>, IEmpty
        {
            public class DataSource : DataSourceAuto<Trim>
            {
                [Equal]
                public int StyleId { get; set; }

                [Equal]
                public int CuttingDocketId { get; set; }

                protected override void OnBuilding()
                {
                    // An inner join, unlike the others here, so a docket trim with no matching
                    // trim master row is left out of the result. Gets copies TrimCompositionId,
                    // KindOfTrimId, TypeOfTrimId and PhotoFirst from tr, and the same three id
                    // columns on tr key the tc, tk and tt joins below.
                    Join<Configs.Trim>("tr")
                        .Get(tr => tr.Code, e => e.TrimCode, false)
                        .Gets(
                            tr => tr.TrimCompositionId,
                            tr => tr.KindOfTrimId,
                            tr => tr.TypeOfTrimId,
                            tr => tr.PhotoFirst);
                    JoinLeft<Configs.Trim.Group>()
                        .Get(f => f.Name, e => e.TrimGroupName, false)
                        .Get(f => f.DisplayOrder, e => e.TrimGroupDisplayOrder, false);
                    // Keyed by the docket row's own NominationId.
                    JoinLeft<Configs.Trim.Nomination>(e => e.NominationId)
                        .Get(f => f.Name, e => e.NominationName, false);
                    // Reads both the code and the name of the partner. TrimCard's DataSource reads
                    // only the code.
                    JoinLeft<CRM.Partner>()
                        .Get(f => f.Code, e => e.PartnerCode, false)
                        .Get(f => f.Name, e => e.PartnerName, false);
                    // Matches the style size row on StyleId and, through the raw ON text, on
                    // SizeId equal to the docket trim's SizeId. SizeCode is therefore found only
                    // when that SizeId exists among the style's sizes. The raw text names columns
                    // directly, so it must follow any column rename.
                    JoinLeft<PO.PurchaseOrder.Style.Size>("ss", e => e.StyleId)
                        .KeyE(ss => ss.StyleId)
                        .On("SizeId = e.SizeId");
                    // Reached through ss, so this join depends on the previous one and yields a
                    // null SizeCode whenever ss found no row.
                    JoinLeft<Configs.Size, PO.PurchaseOrder.Style.Size>("cs", ss => ss.SizeId)
                        .Get(cs => cs.Code, e => e.SizeCode, false);

                    JoinLeft<Configs.Trim.TrimComposition, Configs.Trim>("tc", tr => tr.TrimCompositionId)
                        .Get(tc => tc.Name, e => e.TrimCompositionName, false);
                    // Also copies BreakPrint under its own name.
                    JoinLeft<Configs.Trim.KindOfTrim, Configs.Trim>("tk", tr => tr.KindOfTrimId)
                        .Get(tk => tk.Name, e => e.KindOfTrimName, false)
                        .Get(f => f.BreakPrint, false);
                    JoinLeft<Configs.Trim.TypeOfTrim, Configs.Trim>("tt", tr => tr.TypeOfTrimId)
                        .Get(tt => tt.Name, e => e.TypeOfTrimName, false);
                    // Joined with no key selector and no values read. It serves only as the source
                    // of LastApprovedRequestId for the tsr join.
                    JoinLeft<Configs.Trim.TrimSupplier>("ts");
                    // TrimNameOfSupplier comes from the supplier's last approved request, not from
                    // the supplier row itself.
                    JoinLeft<Configs.Trim.TrimSupplierRequest, Configs.Trim.TrimSupplier>("tsr", ts => ts.LastApprovedRequestId)
                        .Get(tsr => tsr.Name, e => e.TrimNameOfSupplier, false);
                    // The unit comes from the trim master's UnitId, not from a column on the
                    // docket row.
                    JoinLeft<Configs.Unit, Configs.Trim>("u1", tr => tr.UnitId)
                        .Get(u1 => u1.Code, e => e.UnitCode, false);
                }
            }

            /// <summary>
            /// Uses the same table as Trim, but its DataSource has no size, nomination, supplier
            /// request or unit lookups, so those values are absent from a TrimCard.
            /// </summary>
            [TableInfo(TableName = "[ERP.CuttingDocket.Trims]", NeedValidateDelete = false, Name = "TrimCard")]
            public class TrimCard : EntityAuthor<TrimCard>, IModel<int>, IVersion, IModelForeign<int, TrimCard>, IEmpty
            {
                public class DataSource : DataSourceAuto<TrimCard>
                {
                    [Equal]
                    public int StyleId { get; set; }

                    [Equal]
                    public int CuttingDocketId { get; set; }

                    protected override void OnBuilding()
                    {
                        Join<Configs.Trim>("tr")
                            .Get(tr => tr.Code, e => e.TrimCode, false)
                            .Gets(
                                tr => tr.TrimCompositionId,
                                tr => tr.KindOfTrimId,
                                tr => tr.TypeOfTrimId,
                                tr => tr.PhotoFirst);
                        JoinLeft<Configs.Trim.Group>()
                            .Get(f => f.Name, e => e.TrimGroupName, false)
                            .Get(f => f.DisplayOrder, e => e.TrimGroupDisplayOrder, false);
                        JoinLeft<CRM.Partner>()
                            .Get(f => f.Code, e => e.PartnerCode, false);

                        JoinLeft<Configs.Trim.TrimComposition, Configs.Trim>("tc", tr => tr.TrimCompositionId)
                            .Get(tc => tc.Name, e => e.TrimCompositionName, false);
                        JoinLeft<Configs.Trim.KindOfTrim, Configs.Trim>("tk", tr => tr.KindOfTrimId)
                            .Get(tk => tk.Name, e => e.KindOfTrimName, false);
                        JoinLeft<Configs.Trim.TypeOfTrim, Configs.Trim>("tt", tr => tr.TypeOfTrimId)
                            .Get(tt => tt.Name, e => e.TypeOfTrimName, false);
                    }
                }

                #region Props
                [FieldIdentity]
                [DataValueField0]
                public int CuttingDocketTrimId { get; set; }

                [Field]
                public int CuttingDocketId { get; set; }

                [Field]
                [ValidatorLength(Max = 500)]
                public string Remark { get; set; }

                [Field]
                public int StyleId { get; set; }

                [Field]
                [ValidatorLength(Max = 500)]
                public string MountingSpecification { get; set; }

                [Field]
                public string Dimension { get; set; }

                [Field]
                public int Version { get; set; }

                [Field]
                public int RandomId { get; set; }

                [JsonIgnore]
                public int Key { get => CuttingDocketTrimId; set => CuttingDocketTrimId = value; }

                /// <summary>
                /// Concatenates four parts with no separator; for example, T1-P2, Button, Metal and
                /// 15mm give T1-P2ButtonMetal15mm. A null part adds nothing, because C# string
                /// concatenation treats null as empty.
                /// </summary>
                [PropertyInfo()]
                public string TrimCardName { get => TrimCodeBySupplier + TypeOfTrimName + TrimCompositionName + Dimension; }

                [PropertyInfo(Name = "Kind Of Trim")]
                public string KindOfTrimName { get; set; }

                [PropertyInfo(Name = "Trim Code")]
                public string TrimCode { get; set; }

                [PropertyInfo(Name = "Supplier")]
                public string PartnerCode { get; set; }

                [PropertyInfo(Name = "Type Of Trim")]
                public string TypeOfTrimName { get; set; }

                [PropertyInfo(Name = "Trim Composition")]
                public string TrimCompositionName { get; set; }

                /// <summary>
                /// T1 and P2 give T1-P2. If either code fails IsNotNull, the result is empty.
                /// </summary>
                [PropertyInfo(Name = "Trim Code (Supplier)")]
                public string TrimCodeBySupplier { get => TrimCode.IsNotNull() && PartnerCode.IsNotNull() ? TrimCode + "-" + PartnerCode : string.Empty; }

                [PropertyInfo()]
                public int TrimGroupDisplayOrder { get; set; }

                [PropertyInfo()]
                public string TrimGroupName { get; set; }
                [PropertyInfo(Name = "Photo")]
                public string PhotoFirst { get; set; }

                [JsonIgnore]
                public int KeyForeign { get => CuttingDocketId; set => CuttingDocketId = value; }

                /// <summary>
                /// Stt is [JsonIgnore] in both trim types, unlike in the fabric types.
                /// </summary>
                [JsonIgnore]
                public int Stt { get; set; }

                public bool Editted { get; set; }

                public bool IsEmpty => false;

                #endregion
                public List<TrimCard> GetDetails(int key) => new DataSource { CuttingDocketId = key }.PrepairAndGet();
            }

            #region Props

            [FieldIdentity]
            [DataValueField0]
            public int CuttingDocketTrimId { get; set; }

            [Field]
            public int CuttingDocketId { get; set; }

            [Field]
            public int TrimSupplierId { get; set; }

            [Field]
            public int RandomId { get; set; }

            [Field]
            public decimal? TolerancePercent { get; set; }

            [Field]
            [ValidatorLength(Max = 500)]
            public string Remark { get; set; }

            [Field]
            public int StyleId { get; set; }

            [Field]
            public bool HasSubstitute { get; set; }

            [Field]
            public int TrimId { get; set; }

            [Field]
            public int PartnerId { get; set; }

            [Field]
            public string Dimension { get; set; }

            [Field]
            public string FabricColor { get; set; }

            [Field]
            public string ColorExt { get; set; }

            [Field]
            public string PantoneExt { get; set; }

            [Field]
            public int TrimTechnicalRatingId { get; set; }

            /// <summary>
            /// OrderQuantity, Net and Gross are independent stored values; nothing here computes
            /// one from another.
            /// </summary>
            [Field]
            public decimal? OrderQuantity { get; set; }

            [Field]
            public int TrimGroupId { get; set; }

            [Field]
            public int SizeId { get; set; }

            [Field]
            public decimal? RatingValue { get; set; }

            [Field]
            public int Version { get; set; }

            [Field]
            public int NominationId { get; set; }

            [JsonIgnore]
            public int Key { get => CuttingDocketTrimId; set => CuttingDocketTrimId = value; }

            [PropertyInfo(Name = "Trim Code")]
            public string TrimCode { get; set; }

            [PropertyInfo(Name = "Trim Name")]
            public string TrimNameOfSupplier { get; set; }

            /// <summary>
            /// PartnerName and PartnerCode both carry the display name Supplier and are filled from
            /// the same CRM.Partner join.
            /// </summary>
            [PropertyInfo(Name = "Supplier")]
            public string PartnerName { get; set; }

            [PropertyInfo(Name = "Supplier")]
            public string PartnerCode { get; set; }

            /// <summary>
            /// Same rule as TrimCard.TrimCodeBySupplier.
            /// </summary>
            [PropertyInfo(Name = "Trim Code (Supplier)")]
            public string TrimCodeBySupplier { get => TrimCode.IsNotNull() && PartnerCode.IsNotNull() ? TrimCode + "-" + PartnerCode : string.Empty; }

            /// <summary>
            /// KindOfTrimId and TypeOfTrimId have no [Field]; they come from the tr join rather
            /// than from the docket row.
            /// </summary>
            [PropertyInfo(Name = "Kind Of Trim")]
            public int KindOfTrimId { get; set; }
            [PropertyInfo(Name = "Kind Of Trim")]
            public string KindOfTrimName { get; set; }

            [PropertyInfo(Name = "Type Of Trim")]
            public int TypeOfTrimId { get; set; }

            /// <summary>
            /// Read from the kind-of-trim join and not stored on the docket row.
            /// </summary>
            public bool BreakPrint { get; set; }

            [PropertyInfo(Name = "Type Of Trim")]
            public string TypeOfTrimName { get; set; }

            [PropertyInfo(Name = "Trim Composition")]
            public string TrimCompositionName { get; set; }

            [PropertyInfo()]
            public string UnitCode { get; set; }

            [PropertyInfo()]
            public string SizeCode { get; set; }

            [PropertyInfo()]
            public int OrderIndexSize { get; set; }

            [PropertyInfo()]
            public string TrimGroupName { get; set; }
            [PropertyInfo()]
            public int TrimGroupDisplayOrder { get; set; }

            [PropertyInfo()]
            public string NominationName { get; set; }

            [Field]
            public decimal? Net { get; set; }

            [Field]
            [ValidatorLength(Max = 500)]
            public string MountingSpecification { get; set; }

            [Field]
            public decimal? Gross { get; set; }

            [PropertyInfo(Name = "Photo")]
            public string PhotoFirst { get; set; }

            [JsonIgnore]
            public int KeyForeign { get => CuttingDocketId; set => CuttingDocketId = value; }

            [JsonIgnore]
            public int Stt { get; set; }

            public bool Editted { get; set; }

            public bool IsEmpty => false;
            #endregion
            public List<Trim> GetDetails(int key) => new DataSource { CuttingDocketId = key }.PrepairAndGet();
        }
    }
}
