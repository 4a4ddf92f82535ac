/*
 * Maps the artworks of a strike-off detail and the surcharge lines attached to them. Queries are
 * nested data sources: DataSource filters by the parent detail and left joins the treatment type
 * and its embellishment group. SearchExists narrows that to rows with the same partner, position,
 * section, type, dimensions and number of colors. QueryForBOM and QueryForCutting add the type
 * name and code to their base queries. Both entities expose KeyForeign as the strike-off detail
 * id, so GetDetails loads every row of one detail.
 */
using Core.Attributes.Validators;
using Core.Business.Enums.ERP;
using Core.Business.Services;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Core.DataBase.ADOProvider;
using Core.Business.Entities.ERP.PO;
using Core.Attributes;
using MainDb = Core.DataBase.ADOProvider;
namespace Core.Business.Entities.ERP.Treatments
{
	/// <summary>
	/// Concrete artwork row. It adds display values filled by joins, list bookkeeping (Stt,
	/// Editted) and the key mappings used by the model interfaces.
	/// </summary>
	[TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Treatments.StrikeOffs.Details.Artworks]")]
	public class TreatmentStrikeOffDetailArtWork : TreatmentStrikeOffDetailArtWork<TreatmentStrikeOffDetailArtWork>, IModelForeign<int, TreatmentStrikeOffDetailArtWork>, IModelForeign<int>, IEmpty, IModel<int>, ITreatmentStrikeOffDetailId
	{
		[PropertyInfo(Name = "Type")]
		public string TreatmentTypeName { get; set; }
		public string TreatmentTypeCode { get; set; }
        [PropertyInfo(Name = "Position")]
        public string ArtworkPositionName { get; set; }
        [PropertyInfo(Name = "StyleTreatmentStrikeOff")]
        public int StyleTreatmentStrikeOffId { get; set; }
        [PropertyInfo(Name = "Customer")]
        public string PartnerName { get; set; }
        [PropertyInfo(Name = "Style#")]
        public string StyleNoInternal { get; set; }
        [PropertyInfo(Name = "Season")]
        public string SeasonCode { get; set; }
        [PropertyInfo(Name = "Photo")]
        public string ArtworkPhoto { get; set; }

        [PropertyInfo(Name = "Expiry Date")]
        [JsonIgnore]
        public DateTime? PriceExpiryDate { get; set; }

        /// <summary>
        /// Without an expiry date the comparison is false, so the artwork is not expired. It is
        /// also not expired on the expiry day itself.
        /// </summary>
        [PropertyInfo(Name = "Expired")]
        public bool Expired { get => DateTime.Now.Date > PriceExpiryDate; }

        /// <summary>
        /// ID của Request sau cùng được approved
        /// </summary>
        [PropertyInfo(Name = "Last Approved Request")]
        public int LastApprovedRequestId { get; set; }

        [JsonIgnore]
        public int Key { get => StyleTreatmentStrikeOffDetailArtWorkId; set => StyleTreatmentStrikeOffDetailArtWorkId = value; }

        /// <summary>
        /// A row counts as empty when none of treatment type, length, width, height or number of
        /// colors is set. A code, remark or Pantone alone does not make it non-empty.
        /// </summary>
        [JsonIgnore]
        public bool IsEmpty => !TreatmentTypeId.HasValue && !Length.HasValue && !Width.HasValue && !Height.HasValue && !NumberOfColor.HasValue;

        /// <summary>
        /// The foreign key points at the parent strike-off detail, not at a strike-off.
        /// </summary>
        [JsonIgnore]
        public int KeyForeign { get => StyleTreatmentStrikeOffDetailId; set => StyleTreatmentStrikeOffDetailId = value; }

        public int Stt { get; set; }

        public bool Editted { get; set; }

        public bool RequireInputSurcharge { get; set; }

        /// <summary>
        /// Loads all artworks of one strike-off detail through DataSource, which also fills the
        /// joined type name, type code and surcharge flag.
        /// </summary>
        public List<TreatmentStrikeOffDetailArtWork> GetDetails(int key)
        {
            return new TreatmentStrikeOffDetailArtWork.DataSource() { StyleTreatmentStrikeOffDetailId = key }.PrepairAndGet();
        }

		public class DataSource : Services.DataSourceAuto<TreatmentStrikeOffDetailArtWork>
		{
			[Services.Where.Equal]
			public int StyleTreatmentStrikeOffDetailId { get; set; }
            protected override void OnBuilding()
            {
                // Left joins keep artworks whose TreatmentTypeId is null or has no match; the
                // joined values then stay at their defaults.
                JoinLeft<TreatmentType>("tt")
                    .Get(f => f.Name, e => e.TreatmentTypeName)
                    .Get(f => f.Code, e => e.TreatmentTypeCode);
                // Joins the embellishment group through the treatment type's
                // PrintOutsourceGroupId. RequireInputSurcharge therefore comes from the group of
                // the artwork's treatment type.
                JoinLeft<Treatments.PrintOutsourceGroup.EmbellishmentGroup, TreatmentType>(tt => tt.PrintOutsourceGroupId)
                    .KeyE(f => f.PrintOutsourceGroupId)
                    .Get(f => f.RequireInputSurcharge);
            }

            public class SearchExists : DataSource
            {
                [Services.Where.Equal]
                public int PartnerId { get; set; }
                [Services.Where.Equal]
                public int ArtworkPositionId { get; set; }
                [Services.Where.Equal]
                public TreatmentSection TreatmentSection { get; set; }
                [Services.Where.Equal]
                public int TreatmentTypeId { get; set; }
                /// <summary>
                /// These members have no Where attribute, so OnBuilding writes them into the filter
                /// by hand. They always filter: left at 0, length matches only rows stored as 0,
                /// and never rows where the column is NULL.
                /// </summary>
                public decimal AW_Length { get; set; }
                public decimal AW_Width { get; set; }
                public decimal AW_Height { get; set; }
                public decimal NumberOfColor { get; set; } 
                public int StyleTreatmentStrikeOffDetailArtWorkId { get; set; }

                protected override void OnBuilding()
                {
                    // Keeps the joins from DataSource before the extra conditions are added.
                    base.OnBuilding();
                    // The decimals are written into the SQL text in the invariant culture.
                    Sql.Wheres.Add(FormattableString.Invariant($"e.Length = {AW_Length}"));
                    Sql.Wheres.Add(FormattableString.Invariant($"e.Width = {AW_Width}"));
                    Sql.Wheres.Add(FormattableString.Invariant($"e.Height = {AW_Height}"));
                    Sql.Wheres.Add(FormattableString.Invariant($"e.NumberOfColor = {NumberOfColor}"));
                    // Only matches rows that do not reuse another artwork, that is, rows whose
                    // reuse id is 0.
                    Sql.Wheres.Add("e.StyleTreatmentStrikeOffDetailArtWorkIdReuse = 0");
                    // When an existing artwork is checked, its own id is excluded so it does not
                    // match itself. An id of 0 adds no exclusion.
                    if(this.StyleTreatmentStrikeOffDetailArtWorkId > 0)
                    {
                        Sql.Wheres.Add($"e.StyleTreatmentStrikeOffDetailArtWorkId <> {StyleTreatmentStrikeOffDetailArtWorkId}");
                    }
                }
            }
		}
		/// <summary>
		/// Extends the BOM base query of strike-off details with the treatment type name and code.
		/// </summary>
		public class QueryForBOM : TreatmentStrikeOff.Detail.BaseQueryForBOM<TreatmentStrikeOffDetailArtWork>
		{
			protected override void OnBuilding()
			{
				base.OnBuilding();
				JoinLeft<TreatmentType>()
					.Get(f => f.Name, e => e.TreatmentTypeName)
					.Get(f => f.Code, e => e.TreatmentTypeCode);
			}
		}
		/// <summary>
		/// Extends the base strike-off detail query, for cutting, with the treatment type name and
		/// code.
		/// </summary>
		public class QueryForCutting : TreatmentStrikeOff.Detail.BaseQuery<TreatmentStrikeOffDetailArtWork>
		{
			protected override void OnBuilding()
			{
				base.OnBuilding();
				JoinLeft<TreatmentType>()
					.Get(f => f.Name, e => e.TreatmentTypeName)
					.Get(f => f.Code, e => e.TreatmentTypeCode);
			}
		}
	}

	/// <summary>
	/// Column set of the artwork table, generic over the concrete entity type T.
	/// </summary>
	public class TreatmentStrikeOffDetailArtWork<T> : MainDb.EntityAuthor<T>, PO.IOriginalId where T : ModelBase, new()
	{
		[FieldIdentity]
		public int StyleTreatmentStrikeOffDetailArtWorkId { get; set; }

		[Field]
		public int StyleTreatmentStrikeOffDetailId { get; set; }

		[Field]
		public int ArtworkPositionId { get; set; }

		[Field]
		public TreatmentSection TreatmentSection { get; set; }

		[FieldSearch(Name = "Artwork#")]

		[ValidatorLength(Max = 50)]
		public string Code { get; set; }

		[FieldSearch(Name = "UA Code")]

		[ValidatorLength(Max = 50)]
		public string PrtUACode { get; set; }

		[Field(Name = "Treatment Type")]
		public int? TreatmentTypeId { get; set; }

		[PropertyInfo(Name = "Section")]
		public string TreatmentSectionName { get => EnumHelper<TreatmentSection, TreatmentSectionAttribute>.Inst.GetAttribute(TreatmentSection)?.Name; }

		[Field(Name = "Length")]
		public decimal? Length { get; set; }

		[Field(Name = "Width")]
		public decimal? Width { get; set; }

		[Field(Name = "Height")]
		public decimal? Height { get; set; }

		[Field(Name = "Area")]
		public decimal? Area { get; set; }

		[Field(Name = "NumberOfColor")]
		public int? NumberOfColor { get; set; }

		[Field(Name = "Pantone")]
		[ValidatorLength(Max = 100)]
		public string Pantone { get; set; }

		[Field(Name = "Remark")]
		[ValidatorLength(Max = 500)]
		public string Remark { get; set; }

		[Field]
		public int PartnerId { get; set; }

		/// <summary>
		/// Id of another artwork that this row reuses. SearchExists treats 0 as "reuses nothing".
		/// </summary>
		[Field]
		public int StyleTreatmentStrikeOffDetailArtWorkIdReuse { get; set; }
		[Field]
		public int CompanyId { get; set; }
		/// <summary>
		/// Giá nguyên artwork của Surcharge
		/// </summary>
		[Field]
		public decimal? SurchargeTotalPrice { get; set; }

		/// <summary>
		/// Giá nguyên artwork của chính 
		/// </summary>
		[Field]
		public decimal? UnitPrice { get; set; }

		[FieldDenyUpdate]
		public int OriginalId { get; set; }

		/// <summary>
		/// Surcharge rows carry a matching field named
		/// StyleTreatmentStrikeOffDetailArtWorkRandomId.
		/// </summary>
		[Field]
		public int RandomId { get; set; }
	}

	/// <summary>
	/// Surcharge line of an artwork. Its KeyForeign is the strike-off detail id, not the artwork
	/// id, so GetDetails returns the surcharges of all artworks of that detail.
	/// </summary>
	[TableInfo(Name = "Surcharge Of Artwork", TableName = "[ERP.PurchaseOrders.Styles.Treatments.StrikeOffs.Details.Artworks.Surcharges]")]
	public class TreatmentStrikeOffDetailArtWorkSurcharge : MainDb.Entity<TreatmentStrikeOffDetailArtWorkSurcharge>, IModel<int>, IModelForeign<int, TreatmentStrikeOffDetailArtWorkSurcharge>, IModelForeign<int>, IEmpty, PO.IOriginalId
	{
		[FieldIdentity]
		public int StyleTreatmentStrikeOffDetailArtWorkSurchargeItemId { get; set; }

		[JsonIgnore]
		public int Key { get => StyleTreatmentStrikeOffDetailArtWorkSurchargeItemId; set => StyleTreatmentStrikeOffDetailArtWorkSurchargeItemId = value; }

		[Field]
		public int StyleTreatmentStrikeOffDetailId { get; set; }
		[Field]
		public int StyleTreatmentStrikeOffDetailArtWorkId { get; set; }

		[Field]
		public int SurchargeItemId { get; set; }

		[Field]
		public decimal? PriceSurcharge { get; set; }
		[Field(Name = "Note")]
		[ValidatorLength(Max = 400)]
		public string Note { get; set; }

		[Field]
		public int StyleTreatmentStrikeOffDetailArtWorkRandomId { get; set; }



		[JsonIgnore]
		public int KeyForeign { get => StyleTreatmentStrikeOffDetailId; set => StyleTreatmentStrikeOffDetailId = value; }

		public int Stt { get; set; }

		public bool Editted { get; set; }

		/// <summary>
		/// A line with no surcharge item chosen (id 0) counts as empty.
		/// </summary>
		[JsonIgnore]
		public bool IsEmpty => SurchargeItemId == 0;

		[FieldDenyUpdate]
		[JsonIgnore]
		public int OriginalId { get; set; }

		public List<TreatmentStrikeOffDetailArtWorkSurcharge> GetDetails(int key)
		{
			return new TreatmentStrikeOffDetailArtWorkSurcharge.Query() { StyleTreatmentStrikeOffDetailId = key }.PrepairAndGet();
		}

		public class Query : DataSourceAuto<TreatmentStrikeOffDetailArtWorkSurcharge>
		{
			[Services.Where.Equal]
			public int StyleTreatmentStrikeOffDetailId { get; set; }
		}
	}
}
