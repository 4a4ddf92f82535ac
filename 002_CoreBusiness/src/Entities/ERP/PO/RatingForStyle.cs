/*
 * Maps rows of the style-technical ratings table to an entity and supplies a data source that
 * lists them with their related fabric, supplier and partner details. Properties tagged Field sit
 * beside properties tagged PropertyInfo, which are either filled by the DataSource joins or
 * computed from other properties. The nested DataSource filters by StyleId on the joined technical
 * and, while building, attaches lookup joins whose selected columns land in the display
 * properties.
 */
using Core.Attributes;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Configs;
using static Core.Business.Entities.ERP.Configs.Fabric;
using Core.Business.Enums.ERP;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using System;
using static Core.Business.Entities.ERP.PO.PurchaseOrder.Style;
using static Core.Business.Entities.ERP.PO.PurchaseOrder;
using static Core.Business.Entities.User;

namespace Core.Business.Entities.ERP.PO
{
    [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Technicals.Ratings]", Name = "Rating")]
    public class RatingForStyle : MainDb.Entity<RatingForStyle>, IModel<int>, IOriginalId
    {
        /// <summary>
        /// Identity column; the Key property reads and writes this same value, so setting either
        /// changes both.
        /// </summary>
        [FieldIdentity(), DataValueField0]
        public int StyleTechnicalRatingId { get; set; }
        [Field(TypeRef = typeof(Technical))]
        public int StyleTechnicalId { get; set; }
        [Field(TypeRef = typeof(PurchaseOrder.Style.Fabric))]
        public int StyleFabricId { get; set; }
        [Field(TypeRef = typeof(FabricType))]
        public int FabricTypeId { get; set; }
        [Field(TypeRef = typeof(FabricSupplier))]
        public int FabricSupplierId { get; set; }
        [Field(TypeRef = typeof(Configs.Fabric))]
        public int FabricId { get; set; }
        [Field(TypeRef = typeof(Partner))]
        public int PartnerId { get; set; }
        [Field(TypeRef = typeof(Unit))]
        public int UnitId { get; set; }
        [Field()]
        public int CompanyId { get; set; }
        [Field()]
        public int StyleTechnicalRatingRandomId { get; set; }
        [Field(TypeRef = typeof(User))]
        public int SentToMerByUserId { get; set; }
        [Field()]
        public bool SentAgain { get; set; }
        [Field()]
        public int Version { get; set; }
        [Field()]
        public bool Temporary { get; set; }
        [Field()]
        public decimal CutWidthActual { get; set; }
        [Field()]
        public decimal DefectPercent { get; set; }
        [Field]
        public decimal RatingValue { get; set; }
        [Field]
        public decimal Efficiency { get; set; }
        [Field]
        public string RemarkOfMer { get; set; }
        [Field]
        public decimal QuantityOfOrder { get; set; }
        [Field]
        public decimal QuantityByRating { get; set; }
        [Field]
        public decimal DefectQuantity { get; set; }
        [Field]
        public decimal TestQuantity { get; set; }
        [Field]
        public decimal CutGrossQuantity { get; set; }
        [Field]
        public string RemarkByTechnical { get; set; }
        [Field(Name = "Section")]
        public TreatmentSection TreatmentSection { get; set; }
        [PropertyInfo(Name = "Request#")]
        public string RequestCode { get; set; }
        [PropertyInfo(Name = "Supplier")]
        public string PartnerName { get; set; }
        [PropertyInfo()]
        public string PartnerCode { get; set; }
        [PropertyInfo()]
        public string FabricCode { get; set; }
        [PropertyInfo(Name = "Fabric Name")]
        public string FabricNameOfSupplier { get; set; }
        [PropertyInfo(Name = "Fabric Code (Supplier)")]
        public string FabricCodeBySupplier { get { return FabricCode.IsNotNull() && PartnerCode.IsNotNull() ? FabricCode + "-" + PartnerCode : string.Empty; } }
        [PropertyInfo(Name = "Cutting Width")]
        public decimal? CutWidth { get; set; }
        [PropertyInfo(Name = "Color")]
        public string ColorExt { get; set; }
        [PropertyInfo(Name = "Pantone")]
        public string Pantone { get; set; }
        [PropertyInfo(Name = "Fabric Type")]
        public string FabricTypeName { get; set; }
        [PropertyInfo(Name = "Fabric Name (External)")]
        public string FabricNameExternal { get; set; }
        [PropertyInfo(Name = "Cutting Width (External)")]
        public string CutWidthExt { get; set; }
        [PropertyInfo(Name = "Section")]
        public string TreatmentSectionName { get { return TreatmentSection != 0 ? Singleton<EnumHelper<TreatmentSection, TreatmentSectionAttribute>>.Inst.GetAttribute(TreatmentSection)?.Name : string.Empty; } }
        [FieldDenyUpdate()]
        public int OriginalId { get; set; }
        [PropertyInfo(Name = "Nominated")]
        public string FabricNominationName { get; set; }

        [Field(Name = "Print")]
        public bool IsPrint { get; set; }
        [Field(Name = "Emb")]
        public bool IsEmb { get; set; }
        [Field(Name = "Print Outsource")]
        public bool IsPrintOutsource { get; set; }
        [Field(Name = "Dyewash")]
        public bool IsDyewash { get; set; }

        /// <summary>
        /// Excluded from JSON so the identifier is serialized only once, as StyleTechnicalRatingId.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        public int Key { get { return StyleTechnicalRatingId; } set { StyleTechnicalRatingId = value; } }





        public class DataSource : DataSourceAuto<RatingForStyle>
        {

            /// <summary>
            /// Compared with equality against the technical joined under alias "tn", so this alias
            /// must match the one used in OnBuilding.
            /// </summary>
            [Equal(Alias = "tn")]
            public int StyleId { get; set; }

            protected override void OnBuilding()
            {
                // Inner join, so ratings without a matching technical are dropped from results.
                // The StyleId filter depends on this join's alias.
                Join<Technical>("tn").Gets(f => f.RequestCode);
                // The remaining joins are left joins, so a rating still appears when a lookup row
                // is missing. Its display properties are then left unfilled.
                JoinLeft<FabricType>().Get(f => f.Name, e => e.FabricTypeName, false);
                // The style fabric joined as "sf" supplies the external name, color, pantone and
                // external cutting width. The nomination join below depends on this alias.
                JoinLeft<PurchaseOrder.Style.Fabric>("sf").Get(sf => sf.Name, e => e.FabricNameExternal, false).Gets(f => f.ColorExt, f => f.Pantone, f => f.CutWidthExt);
                JoinLeft<FabricSupplier>("fs");
                // Reaches the supplier request through the supplier's LastApprovedRequestId. The
                // supplier-side fabric name and CutWidth therefore reflect only the last approved
                // request. CutWidth is nullable because this chain may find no row.
                JoinLeft<FabricSupplierRequest, FabricSupplier>("fsr", fs => fs.LastApprovedRequestId).Get(fsr => fsr.Name, e => e.FabricNameOfSupplier, false).Gets(f => f.CutWidth);
                JoinLeft<Configs.Fabric>().Get(f => f.Code, e => e.FabricCode, false);
                JoinLeft<Partner>().Get(f => f.Code, e => e.PartnerCode, false).Get(f => f.Name, e => e.PartnerName, false);
                // Joined through the style fabric's FabricNominationId rather than directly from
                // the rating. A rating without a style fabric or nomination gets no nominated
                // name.
                JoinLeft<FabricNomination, PurchaseOrder.Style.Fabric>("fn", sf => sf.FabricNominationId).Get(fb => fb.Name, e => e.FabricNominationName, false);
            }





        }
    }
}
