/*
 * Models the rating rows for the trims of a style, each owned by a trim technical record through
 * TrimTechnicalId, together with their Detail child rows. Those child rows hold rating value,
 * consumption, unit, size, technical dimension and remarks. The nested DataSource builds a read
 * row by joining supplier, trim group, trim config, supplier naming, the detail row, trim
 * composition, kind and type, size, units, style trim and nomination. The joins copy display
 * fields onto the rating. GetDetails runs that DataSource with one parent id to load all ratings
 * under it. A custom field attribute makes TrimTechnicalRatingRandomId depend on its own value.
 */
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Web.WebBase.HtmlBuilders;
using System;
using System.Collections.Generic;
using Core.Utility.Json;
using Newtonsoft.Json;

/// <summary>
/// Dich bang TrimTechnicalRating( quan ly rating cua 1 ma hang , TrimTechnical la bang quan ly position)
/// </summary>

namespace Core.Business.Entities.ERP.PO
{
    [TableInfo(TableName = "[ERP.PurchaseOrders.Trims.Technicals.Rating]", Name = "Trim Rating")]
    public class TrimTechnicalRating : MainDb.Entity<TrimTechnicalRating>, IModel<int>, IEntityForLogShowNameByRef, IStyleId, IPurchaseOrderId, IEmpty, IVersion, IOriginalId, ICompanyNeedDefault, ICompanyValidate, IModelForeign<int, TrimTechnicalRating>, IModelForeign<int>
    {
        [DataValueField0, FieldIdentity]
        public int TrimTechnicalRatingId { get; set; }

        /// <summary>
        /// This is the parent key; KeyForeign reads and writes it, and GetDetails filters on it.
        /// </summary>
        [FieldAttribute(TypeRef = typeof(TrimTechnical))]
        public int TrimTechnicalId { get; set; }

        [Field]
        public int OriginalId { get; set; }

        [Core.DataBase.ADOProvider.Attributes.Field(Name = "Trim External", TypeRef = typeof(PurchaseOrder.Style.Trim))]
        public int StyleTrimId { get; set; }

        [Core.DataBase.ADOProvider.Attributes.Field(Name = "Style# (Internal)", TypeRef = typeof(PurchaseOrder.Style))]
        public int StyleId { get; set; }

        [Core.Attributes.PropertyInfo(Name = "SKU# (External)")]
        public string SkuNo { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Style Name (External)")]
        public string StyleName { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Style# (Internal)")]
        public string StyleNoInternal { get; set; }

        [Core.DataBase.ADOProvider.Attributes.Field(Name = "Order# (Internal)", TypeRef = typeof(PurchaseOrder))]
        public int PurchaseOrderId { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Order# (Internal)")]
        public string PurchaseOrderCode { get; set; }

        /// <summary>
        /// The properties marked PropertyInfo are not listed as Field; the DataSource joins fill
        /// them, for example PartnerName and TrimGroupName.
        /// </summary>
        [Core.Attributes.PropertyInfo(Name = "TechpackFile")]
        public bool HasTechpackFile { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Customer")]
        public string POPartnerName { get; set; }

        [Core.DataBase.ADOProvider.Attributes.Field(Name = "Trim Group", TypeRef = typeof(Core.Business.Entities.ERP.Configs.Trim.Group))] //typeRef để biết join bảng thì liên kết string trong TrimGroupName với info name trong bảng TrimGroup
        public int TrimGroupId { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Trim Group")]
        public string TrimGroupName { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Color (Ext)")]
        public string ColorExt { get; set; }

        //Bang tam StyleTrim
        [Core.Attributes.PropertyInfo(Name = "Pantone (Ext)")]
        public string PantoneExt { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Dimension (Ext)")]
        public string DimensionExt { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Trim Name (Ext)")]//lay theo hai field con lai trong StyleTrim Bang tam
        public string Name { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Nominated")] //nomination la mua hang tu 1 nha cung cap nay nhung tu 1 nha cung cap khac
        public string NominationName { get; set; }

        [Core.DataBase.ADOProvider.Attributes.Field(Name = "Trim Code (Internal)", TypeRef = typeof(Core.Business.Entities.ERP.Configs.Trim))]
        public int TrimId { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Trim Code")]
        public string TrimCode { get; set; }

        [Core.DataBase.ADOProvider.Attributes.Field(Name = "Trim Name", TypeRef = typeof(Core.Business.Entities.ERP.Configs.Trim.TrimSupplier))]
        public int TrimSupplierId { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Trim Name")]
        public string TrimNameOfSupplier { get; set; }

        [Core.DataBase.ADOProvider.Attributes.Field(Name = "Supplier", TypeRef = typeof(Partner))]
        public int PartnerId { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Supplier")]
        public string PartnerName { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Supplier")]
        public string PartnerCode { get; set; }

        /// <summary>
        /// Joins the two codes with a hyphen only when IsNotNull holds for both; for example
        /// TrimCode "T01" and PartnerCode "P9" give "T01-P9", and if either fails the check the
        /// result is an empty string.
        /// </summary>
        [Core.Attributes.PropertyInfo(Name = "Trim Code (Supplier)")]
        public string TrimCodeBySupplier => TrimCode.IsNotNull() && PartnerCode.IsNotNull()
                                    ? TrimCode + "-" + PartnerCode
                                    : string.Empty;

        [Core.Attributes.PropertyInfo(Name = "Trim Dimension")]
        public string Dimension { get; set; }

        /// <summary>
        /// Length has no attribute; the Gets call on the "tr" join fills it from the trim config by
        /// property name, along with Dimension.
        /// </summary>
        public decimal? Length { get; set; }

        public decimal? Comsumption { get; set; }

        public bool IsComsumption { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Dimension Of Technical")]
        public string DimensionByTechnical { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Dimension Value")]
        public decimal? DimensionValueByTechnical { get; set; }

        /// <summary>
        /// Filled from the detail row's UnitId by the "rd" join, so this is the unit the technical
        /// side chose, not the trim's own unit, which arrives as TrimUnitCode.
        /// </summary>
        [Core.Attributes.PropertyInfo(TypeRef = typeof(Core.Business.Entities.ERP.Configs.Unit))]
        public int UnitId { get; set; }

        [Core.Attributes.PropertyInfo]
        public string UnitCode { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Kind Of Trim")]
        public int KindOfTrimId { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Kind Of Trim")]
        public string KindOfTrimName { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Type Of Trim")]
        public int TypeOfTrimId { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Type Of Trim")]
        public string TypeOfTrimName { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Trim Composition")]
        public string TrimCompositionName { get; set; }

        [Core.DataBase.ADOProvider.Attributes.Field(Name = "Temporary")]
        public bool Temporary { get; set; }

        /// <summary>
        /// RatingValue and the two remarks below come from the joined Detail row, not from a column
        /// of this table.
        /// </summary>
        [Core.Attributes.PropertyInfo]
        public decimal? RatingValue { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Remark of Mer")]
        public string RemarkByMer { get; set; }//Cot remark mer moi

        [Core.Attributes.PropertyInfo]
        public string RemarkByTechnical { get; set; }//Cot remark technical moi

        /// <summary>
        /// SentAgain and Temporary are plain Field flags; nothing in these classes reads them.
        /// </summary>
        [Core.DataBase.ADOProvider.Attributes.Field]
        public bool SentAgain { get; set; }

        [FieldDenyUpdate]
        public int Version { get; set; }

        [Field]
        public int CompanyId { get; set; }

        /// <summary>
        /// SizeCode and OrderIndexSize come from the size joined through the detail's SizeId, so
        /// they describe the detail row, not the rating itself.
        /// </summary>
        public string SizeCode { get; set; }

        public string TrimUnitCode { get; set; }
        public int OrderIndexSize { get; set; }

        public int TrimTechnicalRatingDetailId{ get; set; }

        public int SizeId{ get; set; }

        [Field]
        public bool FlowBySize { get; set; }

        /// <summary>
        /// Marked with the attribute declared below, so the Condition for this field depends on
        /// this property being positive.
        /// </summary>
        [FieldTrimTechnicalRatingRandom]
        public int TrimTechnicalRatingRandomId { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Stt")]
        public int Row { get; set; }
        /// <summary>
        /// Row and Stt carry the same display label "Stt".
        /// </summary>
        [Core.Attributes.PropertyInfo(Name = "Stt")]
        public int Stt { get; set; }



        #region International
        [JsonIgnore]
        public int Key { get => TrimTechnicalRatingId; set => TrimTechnicalRatingId = value; }
        #endregion

        #region Foreign

        [JsonIgnore]
        public int NameKey => TrimTechnicalRatingId;

        [JsonIgnore]
        public Type TypeNameKey => typeof(TrimTechnicalRating);

        /// <summary>
        /// KeyForeign reads and writes TrimTechnicalId, so setting it moves the rating under
        /// another parent.
        /// </summary>
        public int KeyForeign { get => TrimTechnicalId; set => TrimTechnicalId = value; }

        public bool Editted { get; set; }

        /// <summary>
        /// Always false; a rating never reports itself as empty.
        /// </summary>
        public bool IsEmpty => false;

        /// <summary>
        /// Builds a DataSource filtered on TrimTechnicalId = key and returns the ratings from
        /// PrepairAndGet; it uses the full join set, so each result already carries its display
        /// fields.
        /// </summary>
        public List<TrimTechnicalRating> GetDetails(int key)
        {
            return new DataSource { TrimTechnicalId = key }.PrepairAndGet();
        }
        #endregion

        #region Support Classes
        /// <summary>
        /// Condition casts the row to TrimTechnicalRating and returns true only when
        /// TrimTechnicalRatingRandomId is above zero, so a zero or negative id gives false.
        /// </summary>
        public class FieldTrimTechnicalRatingRandomAttribute : Core.DataBase.ADOProvider.Attributes.FieldUpdateByConditionAttribute
        {
            public override bool Condition(ModelBase t)
            {
                return (t as TrimTechnicalRating).TrimTechnicalRatingRandomId > 0;
            }
        }

        /// <summary>
        /// The read query starts from the rating table. Each join that links through another table
        /// comes after that table's join: tsr after ts, tc, tk, tt and tru after tr, cs and u after
        /// rd, and t after st.
        /// </summary>
        public class DataSource : DataSourceAuto<TrimTechnicalRating>.ForCompany
        {
            [Core.Business.Services.Where.Equal]
            public int TrimTechnicalId { get; set; }

            protected override void OnBuilding()
            {
                this.JoinLeft<Partner>().Get(f => f.Name, e => e.PartnerName, true).Get(f => f.Code, e=>e.PartnerCode, true);
                this.JoinLeft<Configs.Trim.Group>().Get(f => f.Name, e => e.TrimGroupName);


                //Bo sung them dimension va length khi chua chot trim
                this.JoinLeft<Configs.Trim>("tr")
                    .Gets(tr => tr.Dimension, tr => tr.Length)
                    .Get(tr => tr.Code, e => e.TrimCode);

                // TrimSupplier is joined without selecting any columns; it serves as the left side
                // for the request join on its LastApprovedRequestId.
                this.JoinLeft<Configs.Trim.TrimSupplier>("ts");
                
                this.JoinLeft<Configs.Trim.TrimSupplierRequest, Configs.Trim.TrimSupplier>("tsr", ts => ts.LastApprovedRequestId)
                    .Get(tsr => tsr.Name, e => e.TrimNameOfSupplier);

                // Joins the Detail row on TrimTechnicalRatingId and copies its values onto the
                // rating. This includes SizeId, which the size join "cs" links through.
                this .JoinLeft<Detail>("rd" ,e => e.TrimTechnicalRatingId)
                    .KeyE(rd => rd.TrimTechnicalRatingId)
                    .Gets(rd => rd.UnitId, rd => rd.DimensionByTechnical, rd => rd.DimensionValueByTechnical, rd => rd.TrimTechnicalRatingDetailId, rd => rd.RatingValue, rd => rd.Comsumption, rd => rd.SizeId, rd => rd.RemarkByTechnical, rd => rd.RemarkByMer);
                // Composition, kind and type are all reached through the trim config ids; the kind
                // join also supplies IsComsumption.
                this.JoinLeft<Configs.Trim.TrimComposition, Configs.Trim>("tc", tr => tr.TrimCompositionId)
                    .Get(tc => tc.Name, e=> e.TrimCompositionName);

                this.JoinLeft<Configs.Trim.KindOfTrim, Configs.Trim>("tk", tr => tr.KindOfTrimId)
                .Get(tk => tk.Name, e => e.KindOfTrimName)
                .Get(tk => tk.IsComsumption, e => e.IsComsumption);

                this.JoinLeft<Configs.Trim.TypeOfTrim, Configs.Trim>("tt", tr => tr.TypeOfTrimId)
                .Get(tt => tt.Name, e => e.TypeOfTrimName);

                this.JoinLeft<Size,Detail>("cs", rd => rd.SizeId)
                    .Get(cs => cs.Code, e => e.SizeCode)
                    .Get(cs => cs.Stt,e => e.OrderIndexSize);
                // The Unit table is joined twice under different aliases: "tru" through the trim
                // config's unit gives TrimUnitCode, and "u" through the detail's unit gives
                // UnitCode.
                this.JoinLeft<Unit, Configs.Trim>("tru", tr => tr.UnitId)
                    .Get(tru => tru.Code, e => e.TrimUnitCode);
                //cot style trim nominate color dimension name
                this.JoinLeft<PurchaseOrder.Style.Trim>("st")
                    .Gets(st => st.ColorExt, st => st.PantoneExt, st => st.DimensionExt, st => st.Name);

                //Join TrimNomination
                this.JoinLeft<Core.Business.Entities.ERP.Configs.Trim.Nomination, PurchaseOrder.Style.Trim>("t", st => st.NominationId)
                    .Get(t => t.Name, e => e.NominationName);
                //join unit bawnfg rating detail
                this.JoinLeft<Unit, Detail>("u", rd=> rd.UnitId)
                    .Get(u => u.Code, e => e.UnitCode);

            }
        }
        /// <summary>
        /// A child row holding one rating's values; it keeps both the parent TrimTechnicalId and
        /// its TrimTechnicalRatingId, and the rating DataSource copies its columns onto the rating.
        /// </summary>
        [TableTrimRatingDetail]
        public class Detail : MainDb.Entity<Detail>, IOriginalId, IEntityForLogShowNameByRef
        {
            [FieldIdentity]
            public int TrimTechnicalRatingDetailId { get; set; }

            [Field(TypeRef = typeof(TrimTechnical))]
            public int TrimTechnicalId { get; set; }

            [Field(TypeRef = typeof(TrimTechnicalRating))]
            public int TrimTechnicalRatingId { get; set; }

            [Field(Name ="RatingValue")]
            public decimal? RatingValue { get; set; }

            [Field(TypeRef = typeof(Core.Business.Entities.ERP.Configs.Size))]
            public int SizeId { get; set; }
            [Field]
            public int OriginalId { get; set; }

            [Field(Name = "Remark Technical")]
            public string RemarkByTechnical { get; set; }

            [Field(Name = "Remark By Merch")]
            public string RemarkByMer { get; set; }
            [Field(Name = "Comsumption")]
            public decimal? Comsumption { get; set; }
            [Field(TypeRef= typeof(Unit))]
            public int UnitId { get; set; }
            [Field(Name = "Dimension By Technical")]
            public string DimensionByTechnical { get; set; }
            [Field(Name = "Dimension Value")]
            public decimal? DimensionValueByTechnical { get; set; }

            /// <summary>
            /// TrimTechnicalRatingRandomId and UnitCode carry no Field attribute; UnitCode is
            /// filled by the Unit join in this class's DataSource.
            /// </summary>
            public int TrimTechnicalRatingRandomId { get; set; }
            public string UnitCode { get; set; }

            /// <summary>
            /// NameKey and TypeNameKey identify the row by its own id and type, as the rating does
            /// for itself.
            /// </summary>
            public int NameKey => TrimTechnicalRatingDetailId;

            public Type TypeNameKey => typeof(Detail);

            #region Foreign
            #endregion

            #region Datasource


            /// <summary>
            /// The new modifier hides an inherited member named DataSource, so Detail.DataSource
            /// names this class. It filters on both parent ids by equality and adds the detail's
            /// unit code.
            /// </summary>
            public new class DataSource: DataSourceAuto<Detail>
            {
                [Core.Business.Services.Where.Equal]
                public int TrimTechnicalId { get; set; }
                [Core.Business.Services.Where.Equal]
                public int TrimTechnicalRatingId { get; set; }
                protected override void OnBuilding()
                {
                    this.JoinLeft<Unit>("u")
                        .Get(u => u.Code, e => e.UnitCode);
                }
            }
            #endregion
        }

        /// <summary>
        /// A TableInfoAttribute subclass whose constructor sets the table name and display name, so
        /// Detail can be marked with a bare [TableTrimRatingDetail] attribute.
        /// </summary>
        public class TableTrimRatingDetailAttribute : TableInfoAttribute
        {
            public TableTrimRatingDetailAttribute()
            {
                TableName = "[ERP.PurchaseOrders.Trims.Technicals.Rating.Details]";
                Name = "Rating Detail";
            }
        }
        #endregion
    }
}
