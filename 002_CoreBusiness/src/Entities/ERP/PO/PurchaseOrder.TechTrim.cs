/*
 * Defines a read model for technical ratings of trims, each tied to a trim technical request, a
 * style, a purchase order and a trim supplier. Most of its text and detail values are not stored
 * columns but are filled by joins declared in the nested DataSource. There, OnBuilding chains
 * joins by alias, so later joins reach tables through earlier ones ("tr", "rd", "st"). Callers
 * filter through DataSource's StyleId and TrimTechnicalId properties.
 */
namespace Core.Business.Entities.ERP.PO
{
    using Core.Attributes;
    using Core.Business.Entities.CRM;
    using Core.Business.Entities.ERP.Configs;
    using static Core.Business.Entities.ERP.Configs.Trim;
    using Core.Business.Services;
    using static Core.Business.Services.Where;
    using Core.DataBase.ADOProvider;
    using Core.DataBase.ADOProvider.Attributes;
    using Core.Extensions;
    using System;
    using System.Linq.Expressions;

    /// <summary>
    /// Rows come from the rating table. The Field-marked ints are its columns, and the PropertyInfo
    /// strings are display values copied in by DataSource joins.
    /// </summary>
    [TableInfo(TableName = "[ERP.PurchaseOrders.Trims.Technicals.Rating]", Name = "Trim Rating")]
    public class TrimTechnicalRatingForStyle : MainDb.Entity<TrimTechnicalRatingForStyle>, IModel<int>, Core.DataBase.ADOProvider.Attributes.IEntityForLogShowNameByRef
    {
        #region Properties (32) 
        [FieldIdentity]
        public int TrimTechnicalRatingId { get; set; }

        [Field(TypeRef = typeof(TrimTechnical))]
        public int TrimTechnicalId { get; set; }

        /// <summary>
        /// Both parts must pass IsNotNull, otherwise the result is empty. For example, TrimCode
        /// "A1" and PartnerCode "S2" give "A1-S2". FabricCodeBySupplier below builds the same
        /// value.
        /// </summary>
        public string TrimCodeBySupplier => TrimCode.IsNotNull() && PartnerCode.IsNotNull() ? TrimCode + "-" + PartnerCode : string.Empty;

        /// <summary>
        /// Filled from the joined trim technical request "tn", as on RatingForStyle.
        /// </summary>
        [PropertyInfo(Name = "Request#")]
        public string RequestCode { get; set; }

        /// <summary>
        /// The "st" join in DataSource matches on this id to pull the external color, pantone,
        /// dimension and name of the style trim.
        /// </summary>
        [Field(Name = "Trim External")]
        public int StyleTrimId { get; set; }

        [Field(Name = "Style# (Internal)")]
        public int StyleId { get; set; }

        [PropertyInfo(Name = "SKU# (External)")]
        public string SkuNo { get; set; }

        [PropertyInfo(Name = "Style Name (External)")]
        public string StyleName { get; set; }

        [PropertyInfo(Name = "Style# (Internal)")]
        public string StyleNoInternal { get; set; }

        [Field(Name = "Order# (Internal)")]
        public int PurchaseOrderId { get; set; }
        [PropertyInfo(Name = "Order# (Internal)")]
        public string PurchaseOrderCode { get; set; }

        [PropertyInfo(Name = "TechpackFile")]
        public bool HasTechpackFile { get; set; }

        [PropertyInfo(Name = "Customer")]
        public string POPartnerName { get; set; }

        [Field(Name = "Trim Group")]
        public int TrimGroupId { get; set; }
        [PropertyInfo(Name = "Trim Group")]
        public string TrimGroupName { get; set; }

        [PropertyInfo(Name = "Color (Ext)")]
        public string ColorExt { get; set; }
        [PropertyInfo(Name = "Pantone (Ext)")]
        public string PantoneExt { get; set; }
        [PropertyInfo(Name = "Dimension (Ext)")]
        public string DimensionExt { get; set; }
        [PropertyInfo(Name = "Trim Name (Ext)")]
        public string Name { get; set; }
        [PropertyInfo(Name = "Nominated")]
        public string NominationName { get; set; }

        [Field(Name = "Trim Code (Internal)")]
        public int TrimId { get; set; }
        [PropertyInfo(Name = "Trim Code")]
        public string TrimCode { get; set; }

        [Field(Name = "TrimSupplierId")]
        public int TrimSupplierId { get; set; }
        [PropertyInfo(Name = "Trim Name")]
        public string TrimNameOfSupplier { get; set; }

        [Field(Name = "Supplier")]
        public int PartnerId { get; set; }
        [PropertyInfo(Name = "Supplier")]
        public string PartnerName { get; set; }
        [PropertyInfo(Name = "Supplier")]
        public string PartnerCode { get; set; }

        /// <summary>
        /// Computed exactly like TrimCodeBySupplier; this one carries the "Trim Code (Supplier)"
        /// label.
        /// </summary>
        [PropertyInfo(Name = "Trim Code (Supplier)")]
        public string FabricCodeBySupplier => TrimCode.IsNotNull() && PartnerCode.IsNotNull() ? TrimCode + "-" + PartnerCode : string.Empty;
        [PropertyInfo(Name = "Trim Dimension")]
        public string Dimension { get; set; }
        [PropertyInfo(Name = "Kind Of Trim")]
        public string KindOfTrimName { get; set; }
        [PropertyInfo(Name = "Type Of Trim")]
        public string TypeOfTrimName { get; set; }
        [PropertyInfo(Name = "Trim Composition")]
        public string TrimCompositionName { get; set; }

        [Field]
        public bool Temporary { get; set; }//Tạm thời


        //Chi tiết Rating
        public decimal? RatingValue { get; set; }
        /// <summary>
        /// These rating values have no Field attribute; DataSource fills them, and RatingValue
        /// above, from the "rd" detail join.
        /// </summary>
        public decimal? Comsumption { get; set; }
        public string RemarkByMer { get; set; }
        public string RemarkByTechnical { get; set; }

        [Field]
        public bool SentAgain { get; set; }

        /// <summary>
        /// Marked FieldDenyUpdate, unlike the other Field columns here.
        /// </summary>
        [FieldDenyUpdate]
        public int Version { get; set; }

        [Field]
        public int CompanyId { get; set; }

        /// <summary>
        /// SizeCode and OrderIndexSize come from the Size joined through the detail row's SizeId,
        /// so a rating with no detail or no size leaves them at their defaults.
        /// </summary>
        public string SizeCode { get; set; }
        public int OrderIndexSize { get; set; }

        /// <summary>
        /// Filled from the "rd" join. Several detail rows for one rating can each appear as their
        /// own result row, told apart by this id and the size fields.
        /// </summary>
        public int TrimTechnicalRatingDetailId { get; set; }
        [PropertyInfo(Name = "Dimension Of Technical")]
        public string DimensionByTechnical { get; set; }


        [PropertyInfo(TypeRef = typeof(Unit))]
        public int UnitId { get; set; }
        [PropertyInfo]
        public string UnitCode { get; set; }
        [PropertyInfo]
        public string TrimUnitCode { get; set; }
        public int SizeId { get; set; }

        [Field]
        public bool FlowBySize { get; set; }

        [Field]
        public int TrimTechnicalRatingRandomId { get; set; }
        #endregion Properties 

        #region Methods (2) 
        /// <summary>
        /// Key reads and writes the rating id, so setting Key changes TrimTechnicalRatingId.
        /// </summary>
        public int Key { get => TrimTechnicalRatingId; set => TrimTechnicalRatingId = value; }
        public int NameKey => TrimTechnicalRatingId;
        /// <summary>
        /// NameKey and TypeNameKey point the log display at the TrimTechnicalRating type with the
        /// same id, not at this class.
        /// </summary>
        public Type TypeNameKey => typeof(TrimTechnicalRating);

        #endregion Methods 

        public class DataSource : DataSourceAuto<TrimTechnicalRatingForStyle>
        {
            /// <summary>
            /// The Alias makes the filter compare StyleId on the "tn" trim technical join, not on
            /// this entity's own StyleId column.
            /// </summary>
            [Where.Equal(Alias = "tn")]
            public int StyleId { get; set; }

            [Where.Equal]
            public int TrimTechnicalId { get; set; }

            protected override void OnBuilding()
            {
                // This is the only join here made with Join instead of JoinLeft. It also supplies
                // RequestCode.
                Join<TrimTechnical>("tn").Gets(tn => tn.RequestCode);

                // "ts" fetches no values itself. It is the base that the "tsr" join reaches
                // through.
                JoinLeft<TrimSupplier>("ts");
                // The supplier's trim name comes from the request referenced by the trim
                // supplier's LastApprovedRequestId.
                JoinLeft<TrimSupplierRequest, TrimSupplier>("tsr", ts => ts.LastApprovedRequestId)
                    .Get(tsr => tsr.Name, e => e.TrimNameOfSupplier);
                #region Trim
                // The composition, kind, type and trim-unit joins below all reach their tables
                // through this "tr" alias.
                JoinLeft<Trim>("tr")
                    .Get(tr => tr.Code, e => e.TrimCode)
                    .Gets(tr => tr.Dimension);

                JoinLeft<Trim.Group>()
                    .Get(f => f.Name, e => e.TrimGroupName);

                JoinLeft<Partner>()
                    .Get(f => f.Code, e => e.PartnerCode)
                    .Get(f => f.Name, e => e.PartnerName);

                // KeyE ties the detail rows to the rating by TrimTechnicalRatingId, and Gets
                // copies the per-detail values into the matching properties.
                JoinLeft<TrimTechnicalRating.Detail>("rd", e => e.TrimTechnicalRatingId)
                    .KeyE(rd => rd.TrimTechnicalRatingId)
                    .Gets(rd => rd
                        .UnitId
                        , rd => rd.DimensionByTechnical
                        , rd => rd.TrimTechnicalRatingDetailId
                        , rd => rd.Comsumption
                        , rd => rd.RatingValue
                        , rd => rd.SizeId
                        , rd => rd.RemarkByTechnical
                        , rd => rd.RemarkByMer
                        );

                JoinLeft<TrimComposition, Trim>("tc", tr => tr.TrimCompositionId)
                    .Get(tc => tc.Name, e => e.TrimCompositionName);

                JoinLeft<KindOfTrim, Trim>("tk", tr => tr.KindOfTrimId)
                    .Get(tk => tk.Name, e => e.KindOfTrimName);

                JoinLeft<TypeOfTrim, Trim>("tt", tr => tr.TypeOfTrimId)
                    .Get(tt => tt.Name, e => e.TypeOfTrimName);

                // The size's Stt goes into OrderIndexSize, giving a size order that does not
                // depend on the size code text.
                JoinLeft<Size, TrimTechnicalRating.Detail>("cs", rd => rd.SizeId)
                    .Get(cs => cs.Code, e => e.SizeCode)
                    .Get(cs => cs.Stt, e => e.OrderIndexSize);
                #endregion

                JoinLeft<PurchaseOrder.Style.Trim>("st")
                    .Gets(st => st.ColorExt, st => st.PantoneExt, st => st.DimensionExt, st => st.Name);

                // The nomination is reached through the style trim's NominationId, so it stays
                // empty when no "st" row matches.
                JoinLeft<Trim.Nomination, PurchaseOrder.Style.Trim>("t", st => st.NominationId)
                    .Get(t => t.Name, e => e.NominationName);

                #region Join Unit
                // Two Unit joins are kept apart by alias: "u" gives the rating detail's unit
                // (UnitCode), "tru" gives the trim's own unit (TrimUnitCode).
                JoinLeft<Unit, TrimTechnicalRating.Detail>("u", rd => rd.UnitId)
                    .Get(u => u.Code, e => e.UnitCode);

                JoinLeft<Unit, Trim>("tru", tr => tr.UnitId)
                   .Get(tru => tru.Code, e => e.TrimUnitCode);
                #endregion
            }
        }
    }
}
