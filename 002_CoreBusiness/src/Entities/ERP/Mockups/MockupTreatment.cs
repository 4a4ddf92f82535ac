/*
 * Maps mockup treatment rows and their summary rows to the latest strike-off detail of each
 * treatment, and builds the SQL queries that read them. Each data source joins the strike-off as
 * "sto" and its latest detail as "sd", then copies detail columns into the row's plain properties,
 * so those values exist only on rows loaded through those queries. Summary rows reuse that join
 * chain through the generic DataSource<T> and add fabric, artwork and treatment-type joins.
 * Separate query classes split dyewash from non-dyewash rows by TreatmentSection. Costing builds
 * its joins as raw SQL text instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Attributes;
using Core.Business.Entities.ERP.Treatments.Artworks;
using Core.Business.Entities.ERP.Treatments;
using Core.Business.Enums.ERP;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Mockups
{
    /// <summary>
    /// Row of the mockup treatments table; most properties below carry no Field attribute and are
    /// filled from the joined strike-off detail in DataSource&lt;T&gt;.OnBuilding, so they stay at
    /// defaults on rows not loaded that way.
    /// </summary>
    [TableInfo(TableName = "[ERP.MockupTreatments]", Name = "Mockup Treatment")]
    public class MockupTreatment : BaseMockupTreatment<MockupTreatment>, IModel<int>
    {
        public TreatmentSection TreatmentSection { get; set; }

        [PropertyInfo(Name = "Treatment Section")]
        public string TreatmentSectionName
        {
            get
            {
                // Returns the Name of the TreatmentSectionAttribute on the current enum value, or
                // null when that value has no such attribute.
                return EnumHelper<TreatmentSection, TreatmentSectionAttribute>.Inst.GetAttribute(this.TreatmentSection)?.Name;
            }
        }
        public int StyleTreatmentStrikeOffDetailId { get; set; }
        public int StyleFabricId { get; set; }
        public int ArtworkPositionId { get; set; }

        [PropertyInfo(Name = "Position Merch")]
        public string ArtworkPositionMerch { get; set; }

        [PropertyInfo(Name = "Treatment Request")]
        public string TreatmentRequestCode { get; set; }

        [PropertyInfo(Name = "Position")]
        public string CutPanelName { get; set; }

        [PropertyInfo(Name = "Picture")]
        public string Photo { get; set; }

        [PropertyInfo(Name = "Number AW#")]
        public int NumberOf_AW { get; set; }

        [PropertyInfo(Name = "Treatment Detail")]
        public string ArtworkCodes { get; set; }

        [PropertyInfo(Name = "Fabric Type")]
        public string FabricTypeName { get; set; }
        public Treatments.TreatmentStrikeOff.Status State { get; set; }

        [PropertyInfo(Name = "Status")]
        public string StateName
        {
            get
            {
                // Reads the display name from the StatusAttribute on the strike-off state; an enum
                // value without that attribute yields null.
                return EnumHelper<Treatments.TreatmentStrikeOff.Status, PO.PurchaseOrder.Style.StatusAttribute>.Inst.GetAttribute(this.State)?.Name;
            }
        }

        [PropertyInfo(Name ="Rejected Reason")]
        public string TechnicalComment { get; set; }

        [PropertyInfo(Name = "Stt")]
        public int Row { get; set; }

        /// <summary>
        /// Routes the generic key to MockupTreatmentId; Summary overrides this so its key becomes
        /// the summary's own identity.
        /// </summary>
        [JsonIgnore]
        public virtual int Key { get => this.MockupTreatmentId; set => this.MockupTreatmentId = value; }

        [PropertyInfo(Name = "Blanket Test")]
        public bool BlanketTest { get; set; }

        [PropertyInfo(Name = "Treatment Request Type")]
        public TreatmentStrikeOff.TreatmentRequestTypes TreatmentRequestType { get; set; }

        public class DataSource : DataSource<MockupTreatment>
        {

        }

        /// <summary>
        /// Shared query builder, generic so Summary and Detail can reuse the same joins and filters
        /// while loading their own row types.
        /// </summary>
        public class DataSource<T> : DataSourceAuto<T>.ForCompany
            where T : MockupTreatment, new()
        {
            [Where.Equal]
            public int StyleId { get; set; }
            [Where.Equal]
            public int MockupId { get; set; }
            /// <summary>
            /// Alias "sd" applies these equality filters to the joined detail row rather than to
            /// the main table, so they match the latest detail's section and state.
            /// </summary>
            [Where.Equal(Alias = "sd")]
            public TreatmentSection TreatmentSection { get; set; }
            [Where.Equal(Alias = "sd")]
            public TreatmentStrikeOff.Status State { get; set; }

            protected override void OnBuilding()
            {
                base.Join<TreatmentStrikeOff>("sto");
                // Left join on the strike-off's last detail id, so only the latest detail is read;
                // a strike-off with no detail still yields a row, with these mapped fields left at
                // defaults.
                base.JoinLeft<TreatmentStrikeOff.Detail, TreatmentStrikeOff>("sd", sto => sto.LastStyleTreatmentStrikeOffDetailId)
                      .Get(f => f.StyleTreatmentStrikeOffDetailId)
                      .Get(f => f.Photo)
                      .Get(f => f.TreatmentSection)
                      .Get(f => f.State)
                      .Get(f => f.RequestCode, e => e.TreatmentRequestCode, true)
                      .Gets(f => f.NumberOf_AW, f => f.ArtworkCodes, f=>f.StyleFabricId, f=>f.TechnicalComment, f=> f.BlanketTest, f=>f.ArtworkPositionMerch, f=>f.ArtworkPositionId, f=> f.TreatmentRequestType);

                // Both lookups hang off the "sd" detail, so they must come after the detail join
                // above; missing position or fabric type gives null names.
                base.JoinLeft<ArtworkPosition, TreatmentStrikeOff.Detail>(sd => sd.ArtworkPositionId).Get(f => f.Name, e => e.CutPanelName);
                base.JoinLeft<Configs.Fabric.FabricType, TreatmentStrikeOff.Detail>(sd => sd.FabricTypeId).Get(f => f.Name, e => e.FabricTypeName);
            }
        }

        /// <summary>
        /// Same shape as a mockup treatment but stored in the summaries table, with its own
        /// identity and BOM flags.
        /// </summary>
        [TableInfo(TableName = "[ERP.MockupTreatmentSummaries]")]
        public class Summary : MockupTreatment
        {
            [FieldIdentity]
            public int MockupTreatmentSummaryId { get; set; }

            /// <summary>
            /// Overridden with Field so MockupTreatmentId becomes a stored column of the summary
            /// table rather than its key.
            /// </summary>
            [Field]
            public override int MockupTreatmentId
            {
                get;
                set;
            }

            [Field]
            public bool SentToBOM { get; set; }

            [Field]
            public int Stt { get; set; }

            /// <summary>
            /// No Field attribute: filled only by the fabric join in Summary.DataSource and read
            /// from the joined fabric row.
            /// </summary>
            public bool ApprovedRating { get; set; }

            [FieldDenyUpdate]
            public bool Deactived { get; set; }

            [Field]
            public bool? MarkAsMCR { get; set; }

            /// <summary>
            /// Key now points at the summary identity, so keyed lookups and saves through this type
            /// address summary rows, not MockupTreatmentId.
            /// </summary>
            [JsonIgnore]
            public override int Key { get => this.MockupTreatmentSummaryId; set => this.MockupTreatmentSummaryId = value; }

            public class DataSource : MockupTreatment.DataSource<Summary>
            {
                [Where.Equal]
                public int MockupTreatmentId { get; set; }
                [Where.Equal]
                public int StyleTreatmentStrikeOffId { get; set; }

                /// <summary>
                /// List filter matched against the StyleId column with an IN clause, for loading
                /// summaries of several styles at once.
                /// </summary>
                [Where.In(Field = "StyleId")]
                public List<int> StyleIds { get; set; }

                [Where.Equal(Alias = "sd")]
                public int FabricTypeId { get; set; }

                [Where.Equal(Alias = "sd")]
                public bool? HasSubstitute { get; set; }

                [Where.Equal]
                public bool? SentToBOM { get; set; }

                protected override void OnBuilding()
                {
                    // The base call must run first: it adds the "sd" detail join that the fabric
                    // join below keys on.
                    base.OnBuilding();

                    // Left join from the detail's StyleFabricId to the style fabric, pulling only
                    // its ApprovedRating into the summary.
                    base.JoinLeft<PO.PurchaseOrder.Style.Fabric, TreatmentStrikeOff.Detail>("sf", sd => sd.StyleFabricId).Get(sf => sf.ApprovedRating, e => e.ApprovedRating);
                }
            }

            /// <summary>
            /// Plain summary-table query with no strike-off joins, so the detail-derived properties
            /// stay at defaults.
            /// </summary>
            public class Query : DataSourceAuto<Summary>
            {
                [Where.Equal]
                public int StyleTreatmentStrikeOffId { get; set; }

                [Where.Equal]
                public bool? SentToBOM { get; set; }
            }

            /// <summary>
            /// Minimal summary mapping exposing only the identity and Stt on top of the base
            /// treatment fields.
            /// </summary>
            [TableInfo(TableName = "[ERP.MockupTreatmentSummaries]")]
            public class Entity : BaseMockupTreatment<Entity>
            {
                [FieldIdentity]
                public int MockupTreatmentSummaryId { get; set; }
                [Field]
                public int Stt { get; set; }
            }

            /// <summary>
            /// Summary row widened with treatment type, loaded one row per artwork or one row per
            /// dyewash detail depending on the data source.
            /// </summary>
            public class Detail : Summary
            {
                public string TreatmentTypeName { get; set; }

                public int TreatmentTypeId { get; set; }

                public class DataSource : MockupTreatment.DataSource<Detail>
                {

                    [Where.Equal]
                    public int MockupTreatmentId { get; set; }

                    [Where.In(Field = "StyleId")]
                    public List<int> StyleIds { get; set; }

                    /// <summary>
                    /// No Where attribute: these flags are applied by hand in OnBuilding, and only
                    /// a value of true adds a filter.
                    /// </summary>
                    public bool? SentToBOM { get; set; }

                    public bool? MarkAsMCR { get; set; }

                    protected override void OnBuilding()
                    {
                        base.OnBuilding();

                        // Left join of every artwork of the latest detail; a detail with three
                        // artworks yields three rows for the same summary, each with its own
                        // treatment type.
                        base.JoinLeft<Treatments.TreatmentStrikeOffDetailArtWork, Treatments.TreatmentStrikeOff>("sdart", sto => sto.LastStyleTreatmentStrikeOffDetailId)
                            .KeyE(sdart=> sdart.StyleTreatmentStrikeOffDetailId);
                        base.JoinLeft<Treatments.TreatmentType, Treatments.TreatmentStrikeOffDetailArtWork>(sdart => sdart.TreatmentTypeId).Get(sdart => sdart.Name, e => e.TreatmentTypeName);

                        // Excludes dyewash details, which carry their type on the detail itself
                        // and are read by DataSourceDyewash instead.
                        this.Sql.Wheres.Add($"sd.TreatmentSection <> {(byte)TreatmentSection.DYEWASH}");

                        // False and null both add nothing, so a caller cannot filter for rows not
                        // yet sent to BOM this way.
                        if (this.SentToBOM == true)
                        {
                            this.Sql.Wheres.Add($"e.SentToBOM = 1");
                        }
                        if (this.MarkAsMCR == true)
                        {
                            this.Sql.Wheres.Add($"e.MarkAsMCR = 1");
                        }
                    }
                }

                public class DataSourceDyewash : MockupTreatment.DataSource<Detail>
                {
                    [Where.Equal]
                    public int MockupTreatmentId { get; set; }

                    [Where.In(Field = "StyleId")]
                    public List<int> StyleIds { get; set; }

                    public bool? SentToBOM { get; set; }

                    public bool? MarkAsMCR { get; set; }

                    protected override void OnBuilding()
                    {
                        base.OnBuilding();
                        // Dyewash details take their treatment type from the detail's
                        // DyewashKindId, so no artwork join is needed and each summary yields at
                        // most one row.
                        base.JoinLeft<Treatments.TreatmentType, Treatments.TreatmentStrikeOff.Detail>(sd => sd.DyewashKindId).Get(f => f.Name, e => e.TreatmentTypeName);

                        // Keeps only dyewash details, the complement of the filter in
                        // Detail.DataSource.
                        this.Sql.Wheres.Add($"sd.TreatmentSection = {(byte)TreatmentSection.DYEWASH}");

                        if (this.SentToBOM == true)
                        {
                            this.Sql.Wheres.Add($"e.SentToBOM = 1");
                        }
                        if (this.MarkAsMCR == true)
                        {
                            this.Sql.Wheres.Add($"e.MarkAsMCR = 1");
                        }
                    }
                }
            }

            /// <summary>
            /// Narrow summary mapping giving the latest detail id, style fabric and section for one
            /// summary id.
            /// </summary>
            [TableInfo(TableName = "[ERP.MockupTreatmentSummaries]")]
            public class ForPOFabric : MainDb.Entity<ForPOFabric>
            {
                [FieldIdentity]
                public int MockupTreatmentSummaryId { get; set; }

                [Field]
                public int StyleTreatmentStrikeOffId { get; set; }

                [Field]
                public bool SentToBOM { get; set; }

                public int LastStyleTreatmentStrikeOffDetailId { get; set; }

                public int StyleFabricId { get; set; }
                public TreatmentSection TreatmentSection { get; set; }

                public class DataSource : DataSourceAuto<ForPOFabric>
                {
                    [Where.Equal]
                    public int MockupTreatmentSummaryId { get; set; }

                    protected override void OnBuilding()
                    {
                        this.Join<TreatmentStrikeOff>("sto");
                        // The detail's own id is copied into LastStyleTreatmentStrikeOffDetailId,
                        // so callers get the latest detail id without reading the strike-off.
                        this.JoinLeft<TreatmentStrikeOff.Detail, TreatmentStrikeOff>("sd", sto => sto.LastStyleTreatmentStrikeOffDetailId)
                              .Get(f => f.StyleTreatmentStrikeOffDetailId, e=> e.LastStyleTreatmentStrikeOffDetailId)
                              .Gets(f => f.StyleFabricId, f => f.TreatmentSection);
                    }
                }
            }

            /// <summary>
            /// Narrow summary mapping for processing by style: stored keys and modified date plus
            /// the latest detail's state, section and position.
            /// </summary>
            [TableInfo(TableName = "[ERP.MockupTreatmentSummaries]")]
            public class ForProcess : MainDb.Entity<ForProcess>
            {
                [FieldIdentity]
                public int MockupTreatmentSummaryId { get; set; }

                [Field]
                public int StyleTreatmentStrikeOffId { get; set; }

                [Field]
                public int StyleId { get; set; }

                [Field]
                public DateTime? LastModifiedDate { get; set; }
                public TreatmentSection TreatmentSection { get; set; }

                public int StyleTreatmentStrikeOffDetailId { get; set; }

                public TreatmentStrikeOff.Status State { get; set; }

                public int LastStyleTreatmentStrikeOffDetailId { get; set; }

                public int ArtworkPositionId { get; set; }

                public class Query : DataSourceAuto<ForProcess>
                {
                    [Where.Equal]
                    public int StyleId { get; set; }

                    protected override void OnBuilding()
                    {
                        this.Join<TreatmentStrikeOff>("sto");
                        // Same latest-detail left join as above; summaries whose strike-off has no
                        // detail keep default state, section and position.
                        this.JoinLeft<TreatmentStrikeOff.Detail, TreatmentStrikeOff>("sd", sto => sto.LastStyleTreatmentStrikeOffDetailId)
                              .Get(f => f.StyleTreatmentStrikeOffDetailId, e => e.LastStyleTreatmentStrikeOffDetailId)
                              .Gets(f => f.State, f => f.TreatmentSection, f => f.ArtworkPositionId);
                    }
                }
            }
        }

        /// <summary>
        /// Costing view of summary rows built from hand-written joins; its price, size and wastage
        /// properties come only from those joins.
        /// </summary>
        [TableInfo(TableName = "[ERP.MockupTreatmentSummaries]")]
        public class Costing : BaseMockupTreatment<Costing>, IModel<int>
        {
            public int MockupTreatmentSummaryId { get; set; }

            public String Code { get; set; }

            public string PrtUACode { get; set; }

            public decimal? Length { get; set; }

            public decimal? Width { get; set; }
            public decimal? Height { get; set; }

            public int? NumberOfColor { get; set; }

            public int ArtworkPositionId { get; set; }

            public string CutPanelName { get; set; }

            public int TreatmentTypeId { get; set; }
            public string TreatmentTypeName { get; set; }

            public int WastageId { get; set; }

            public int RandomId { get; set; }

            public string WastageName { get; set; }

            public decimal? WastagePercent { get; set; }

            public TreatmentSection TreatmentSection { get; set; }

            public int TotalGroupSize { get; set; }

            public decimal? Surcharge { get; set; }
            public decimal? Price { get; set; }

            public bool? RequireInputSurcharge { get; set; }

            public int StyleTreatmentStrikeOffDetailArtWorkId { get; set; }

            /// <summary>
            /// Key maps to MockupTreatmentId even though the table is the summaries table;
            /// MockupTreatmentSummaryId here carries no identity attribute.
            /// </summary>
            [JsonIgnore]
            public virtual int Key { get => this.MockupTreatmentId; set => this.MockupTreatmentId = value; }

            /// <summary>
            /// The Join attribute supplies the inner join to strike-offs as "sto" and selects its
            /// TreatmentSection; the raw joins below depend on that alias.
            /// </summary>
            [Join(Table = "[ERP.PurchaseOrders.Styles.Treatments.StrikeOffs]", JoinType = JoinType.Inner, KeyJoin = nameof(Costing.StyleTreatmentStrikeOffId), Alias = "sto", FieldSelect = nameof(Costing.TreatmentSection))]
            public class DataSourceDyeWash : DataSourceAuto<Costing>
            {
                [Where.Equal]
                public int StyleId { get; set; }

                public bool? SentToBOM { get; set; }

                protected override void OnBuilding()
                {
                    // Inner join, so summaries whose strike-off has no latest detail are dropped
                    // rather than returned with empty fields.
                    this.Sql.Joins.Add("INNER JOIN [ERP.PurchaseOrders.Styles.Treatments.StrikeOffs.Details] sd ON sto.LastStyleTreatmentStrikeOffDetailId = sd.StyleTreatmentStrikeOffDetailId");
                    // Dyewash columns are aliased to the artwork-style names, so dyewash and
                    // artwork rows fill the same Costing properties.
                    this.Sql.ExtendFieldSelects.Add("sd.ArtworkPositionId, sd.DyewashUACode PrtUACode, sd.DyewashKindId TreatmentTypeId, sd.TotalGroupSize");

                    this.Sql.Joins.Add("LEFT JOIN [ERP.Configs.TreatmentTypes] tt ON sd.DyewashKindId = tt.TreatmentTypeId");
                    this.Sql.ExtendFieldSelects.Add("tt.Name TreatmentTypeName");

                    this.Sql.Joins.Add("LEFT JOIN [ERP.Artwork.Position] ap ON sd.ArtworkPositionId = ap.ArtworkPositionId");
                    this.Sql.ExtendFieldSelects.Add("ap.Name CutPanelName");

                    // Filters on the strike-off's section, not the detail's, unlike
                    // Detail.DataSourceDyewash.
                    this.Sql.Wheres.Add($"sto.TreatmentSection = {(byte)TreatmentSection.DYEWASH}");

                    // Only true adds the filter; false or null return rows whatever their BOM
                    // flag.
                    if (SentToBOM == true)
                    {
                        this.Sql.Wheres.Add($"e.SentToBOM = 1");
                    }
                }
            }

            [Join(Table = "[ERP.PurchaseOrders.Styles.Treatments.StrikeOffs]", JoinType = JoinType.Inner, KeyJoin = nameof(Costing.StyleTreatmentStrikeOffId), Alias = "sto", FieldSelect = nameof(Costing.TreatmentSection))]
            public class DataSource : DataSourceAuto<Costing>
            {
                [Where.Equal]
                public int StyleId { get; set; }

                public bool? SentToBOM { get; set; }

                protected override void OnBuilding()
                {
                    this.Sql.Joins.Add("INNER JOIN [ERP.PurchaseOrders.Styles.Treatments.StrikeOffs.Details] sd ON sto.LastStyleTreatmentStrikeOffDetailId = sd.StyleTreatmentStrikeOffDetailId");
                    this.Sql.ExtendFieldSelects.Add("sd.ArtworkPositionId, sd.TotalGroupSize");

                    // Inner join to artworks: one row per artwork of the latest detail, and a
                    // detail with no artworks drops the summary from the result.
                    this.Sql.Joins.Add("INNER JOIN [ERP.PurchaseOrders.Styles.Treatments.StrikeOffs.Details.Artworks] art ON sto.LastStyleTreatmentStrikeOffDetailId = art.StyleTreatmentStrikeOffDetailId");
                    // Surcharge and Price come from the artwork's SurchargeTotalPrice and
                    // UnitPrice columns under renamed aliases.
                    this.Sql.ExtendFieldSelects.Add("art.Code,art.PrtUACode,art.Length,art.Width,art.NumberOfColor,art.TreatmentTypeId,art.StyleTreatmentStrikeOffDetailArtWorkId,art.SurchargeTotalPrice Surcharge,art.UnitPrice Price");

                    this.Sql.Joins.Add("LEFT JOIN [ERP.Configs.TreatmentTypes] tt ON art.TreatmentTypeId = tt.TreatmentTypeId");
                    this.Sql.ExtendFieldSelects.Add("tt.Name TreatmentTypeName");

                    // Hangs off the treatment type, so a missing type also leaves
                    // RequireInputSurcharge null.
                    this.Sql.Joins.Add("LEFT JOIN [ERP.Configs.PrintOutsourceGroups] pog on pog.PrintOutsourceGroupId = tt.PrintOutsourceGroupId");
                    this.Sql.ExtendFieldSelects.Add("pog.RequireInputSurcharge");

                    this.Sql.Joins.Add("LEFT JOIN [ERP.Artwork.Position] ap ON sd.ArtworkPositionId = ap.ArtworkPositionId");
                    this.Sql.ExtendFieldSelects.Add("ap.Name CutPanelName");
                    
                    // Wastage is matched by treatment type name and only when both literal
                    // conditions in the ON clause hold; otherwise the wastage fields come back
                    // null.
                    this.Sql.Joins.Add("LEFT JOIN [ERP.Costing.Wastages] w ON w.Type = 4 AND sto.TreatmentSection = 1 AND w.Name = tt.Name");
                    this.Sql.ExtendFieldSelects.Add("w.WastageId,w.WastagePercentage WastagePercent,w.Name WastageName");

                    // Non-dyewash rows only; dyewash costing is read by DataSourceDyeWash.
                    this.Sql.Wheres.Add($"sto.TreatmentSection <> {(byte)TreatmentSection.DYEWASH}");

                    if (SentToBOM == true)
                    {
                        this.Sql.Wheres.Add($"e.SentToBOM = 1");
                    }
                }
            }
        }
    }
}
