/*
 * Declares, nested inside PurchaseOrder.Style.Technical, the mapped records for POM detail rows
 * and their per-size rows, a flow-action enum for POMs with its attribute, a CMP totals interface,
 * and the Rating record for a style's fabric. Each mapped class exposes Key and KeyForeign as
 * aliases over its identity and parent columns. Each also has a GetDetails(key) that puts the key
 * into its own DataSource and returns the list from PrepairAndGet. Rating's DataSource adds left
 * joins in OnBuilding that fill the PropertyInfo values (partner, fabric type, fabric code,
 * supplier request, style fabric, nomination), which Rating itself never sets.
 */
using Core.Attributes;
using Core.Business.Entities.ERP.Configs;
using static Core.Business.Entities.ERP.POM.TemplateBlock;
using Core.Business.Entities.ERP.POM;
using Core.Business.Enums.ERP;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
//using Core.Extensions.Queryable;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder: BasePurchaseOrder<PurchaseOrder>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
    {

        public partial class Style : BaseStyle<Style>, IModel<int>, IModelForeign<int, Style>, IStyleId, IPurchaseOrderId, IEntityForLogShowName, IEmpty
        {
            public partial class Technical : EntityAuthor<Technical>, IModel<int>, IEntityForLogShowName, IVersion, IOriginalId, IStyleId, IPurchaseOrderId
            {
                public partial class POM : EntityAuthor<POM>, ICompanyValidate, IVersion, IModel<int>, IModelForeign<int, POM>, IStyleId, IPurchaseOrderId, IOriginalId, IEntityForLogShowName
                {

                    /// <summary>
                    /// A POM detail row, stored in its own table and tied to its parent POM through
                    /// StyleTechnicalPomId.
                    /// </summary>
                    [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Technicals.POMs.Details]", Name = "POM Detail")]
                    public class Detail : Core.Business.Entities.ERP.POM.TemplateBlock.BaseDetail<Detail>, IModel<int>, IModelForeign<int, Detail>, IOriginalId
                    {
                        [FieldIdentity]
                        public int StyleTechnicalPomDetailId { get; set; }

                        [Field(TypeRef = typeof(POM))]
                        public int StyleTechnicalPomId { get; set; }

                        [Field(Name = "Remark")]
                        [MaxLength(400)]
                        [Core.Attributes.Validators.ValidatorLength(Max = 400)]
                        public string Remark { set; get; }


                        /// <summary>
                        /// Key and KeyForeign are aliases, so writing either one writes the
                        /// underlying column; they are left out of JSON, where the value already
                        /// appears under the column property.
                        /// </summary>
                        [JsonIgnore]
                        public int Key { set { StyleTechnicalPomDetailId = value; } get { return StyleTechnicalPomDetailId; } }

                        [JsonIgnore]
                        public int KeyForeign { set { StyleTechnicalPomId = value; } get { return StyleTechnicalPomId; } }

                        [FieldDenyUpdate]
                        public int OriginalId { get; set; }

                        /// <summary>
                        /// Loads the details of one POM: key is a StyleTechnicalPomId, and
                        /// FieldOrder "Stt" asks the data source to order the rows by Stt.
                        /// </summary>
                        public List<Detail> GetDetails(int key)
                        {
                            return new DataSource
                            {
                                StyleTechnicalPomId = key,
                                FieldOrder = "Stt"
                            }.PrepairAndGet();
                        }


                        /// <summary>
                        /// The Where.Equal property is the only filter added here;
                        /// Detail.GetDetails fills it with the POM key.
                        /// </summary>
                        public class DataSource : BaseDataSourceDetail
                        {
                            [Where.Equal]
                            public int StyleTechnicalPomId { get; set; }

                        }

                        /// <summary>
                        /// A per-size row of a POM detail; it stores both the POM id and the detail
                        /// id.
                        /// </summary>
                        [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Technicals.POMs.Details.Sizes]", Name = "POM Detail Size")]
                        public class Size : Core.Business.Entities.ERP.POM.TemplateBlock.Detail.BaseSize<Size>, IModel<int>, IModelForeign<int, Size>, IOriginalId
                        {
                            [FieldIdentity]
                            public int StyleTechnicalPomDetailSizeId { get; set; }

                            [Field]
                            public int StyleTechnicalPomId { get; set; }

                            [Field]
                            public int StyleTechnicalPomDetailId { get; set; }


                            [JsonIgnore]
                            public int Key { set { StyleTechnicalPomDetailSizeId = value; } get { return StyleTechnicalPomDetailSizeId; } }

                            /// <summary>
                            /// KeyForeign points at the POM, not at the detail, so the foreign link
                            /// groups sizes by StyleTechnicalPomId.
                            /// </summary>
                            [JsonIgnore]
                            public int KeyForeign { set { StyleTechnicalPomId = value; } get { return StyleTechnicalPomId; } }
                            [FieldDenyUpdate]
                            public int OriginalId { get; set; }

                            /// <summary>
                            /// SttSize has no Field attribute; only DataSourceForCuttingDocket
                            /// fills it, from the joined size configuration's Stt.
                            /// </summary>
                            public int SttSize { get; set; }

                            /// <summary>
                            /// Unlike Detail.GetDetails, this returns the sizes of a whole POM with
                            /// no FieldOrder set; rows of different details come back in one list
                            /// and are told apart by StyleTechnicalPomDetailId.
                            /// </summary>
                            public List<Size> GetDetails(int key)
                            {
                                return new DataSource
                                {
                                    StyleTechnicalPomId = key
                                }.PrepairAndGet();
                            }

                            public class DataSource : DataSourceBase
                            {
                                [Where.Equal]
                                public int StyleTechnicalPomId { get; set; }

                            }


                            /// <summary>
                            /// Uses the same POM filter as DataSource and adds a left join to the
                            /// size configuration on SizeId, copying its Stt into SttSize; because
                            /// the join is a left join, sizes without a matching configuration row
                            /// are still returned.
                            /// </summary>
                            public class DataSourceForCuttingDocket : DataSource
                            {
                                protected override void OnBuilding()
                                {
                                    this.JoinLeft<Entities.ERP.Configs.Size>()
                                        .KeyE(f => f.SizeId)
                                        .Get(f => f.Stt, e => e.SttSize, false);
                                }
                            }
                        }
                    }
                }

                /// <summary>
                /// Metadata on each FlowActionPOM member: the Status the action moves a POM to,
                /// plus an optional confirmation message key.
                /// </summary>
                public class FlowActionPOMAttribute : FieldInfoAttribute
                {
                    public Status ChangeToState { get; set; }
                    public string ConfirmMessage { set; get; }
                }

                /// <summary>
                /// The values are byte-sized and not consecutive (0, 2, 8, 16, 32); each member's
                /// attribute maps it to the Status of the same name.
                /// </summary>
                public enum FlowActionPOM : byte
                {
                    [FlowActionPOM(Name = "N/A", ChangeToState = Status.None)]
                    None = 0,
                    [FlowActionPOM(Name = "Waiting", ChangeToState = Status.Waiting)]
                    Waiting = 2,
                    /// <summary>
                    /// Accepted, Finished and Rejected carry a ConfirmMessage with a {0}
                    /// composite-format placeholder; None and Waiting have none.
                    /// </summary>
                    [FlowActionPOM(Name = "Accepted", ChangeToState = Status.Accepted, ConfirmMessage = "SW_1_{0}")]
                    Accepted = 8,
                    [FlowActionPOM(Name = "Finished", ChangeToState = Status.Finished, ConfirmMessage = "SW_3_{0}")]
                    Finished = 16,
                    [FlowActionPOM(Name = "Rejected", ChangeToState = Status.Rejected, ConfirmMessage = "SW_2_{0}")]
                    Rejected = 32,
                }

                /// <summary>
                /// Four decimal totals that a type must expose to count as carrying CMP figures;
                /// nothing in this file implements the interface.
                /// </summary>
                public interface ICMP
                {
                    decimal TotalCMP { get; set; }
                    decimal TotalOperator { get; set; }
                    decimal TotalRatingOfProductivity { get; set; }
                    decimal TotalCMPConsumption { get; set; }
                }

                /// <summary>
                /// A fabric rating line under a style's technical record. Field-marked members map
                /// to table columns, while PropertyInfo-marked members are not columns and are
                /// filled by the DataSource joins or computed here.
                /// </summary>
                [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Technicals.Ratings]", Name = "Fabric Rating")]
                public class Rating : Entity<Rating>, IModel<int>, IEntityForLogShowNameByRef, IEmpty, IVersion, ICompanyNeedDefault, ICompanyValidate, IModelForeign<int, Rating>
                {
                    [FieldIdentity]
                    [DataValueField0]
                    public int StyleTechnicalRatingId { get; set; }

                    /// <summary>
                    /// The parent Technical; this is also the column behind KeyForeign and the
                    /// filter used by GetDetails.
                    /// </summary>
                    [Field(TypeRef = typeof(Technical))]
                    public int StyleTechnicalId { get; set; }

                    [Field(Name = "Fabric External")]
                    public int StyleFabricId { get; set; }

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

                    [PropertyInfo(Name = "Techpack File")]
                    public bool HasTechpackFile { get; set; }

                    [PropertyInfo(Name = "Customer")]
                    public string POPartnerName { get; set; }

                    [PropertyInfo(Name = "Cutting Width (External)")]
                    public string CutWidthExt { get; set; }

                    [PropertyInfo(Name = "Nominated")]
                    public string FabricNominationName { get; set; }

                    [PropertyInfo(Name = "Color")]
                    public string ColorExt { get; set; }

                    [PropertyInfo(Name = "Pantone")]
                    public string Pantone { get; set; }

                    [Field(TypeRef = typeof(Entities.ERP.Configs.Fabric.FabricType))]
                    public int FabricTypeId { get; set; }

                    [PropertyInfo(Name = "Fabric Type")]
                    public string FabricTypeName { get; set; }

                    [PropertyInfo(Name = "Fabric Name (External)")]
                    public string FabricNameExternal { get; set; }

                    /// <summary>
                    /// FabricId references Style.Fabric despite its label; FabricCode below is
                    /// filled from the Configs.Fabric join in DataSource, not from this reference.
                    /// </summary>
                    [Field(Name = "Fabric Code (Internal)", TypeRef = typeof(Style.Fabric))]
                    public int FabricId { get; set; }

                    [PropertyInfo(Name = "Fabric Code")]
                    public string FabricCode { get; set; }

                    /// <summary>
                    /// The supplier entry whose last approved request supplies FabricNameOfSupplier
                    /// and CutWidth in DataSource.
                    /// </summary>
                    [Field(Name = "Fabric Name", TypeRef = typeof(Entities.ERP.Configs.Fabric.FabricSupplier))]
                    public int FabricSupplierId { get; set; }

                    [PropertyInfo(Name = "Fabric Name")]
                    public string FabricNameOfSupplier { get; set; }

                    [PropertyInfo(Name = "Cutting Width")]
                    public decimal? CutWidth { get; set; }

                    [Field(Name = "Supplier", TypeRef = typeof(CRM.Partner))]
                    public int PartnerId { get; set; }

                    [PropertyInfo(Name = "Supplier")]
                    public string PartnerName { get; set; }

                    /// <summary>
                    /// PartnerCode shares the "Supplier" label with PartnerName; both come from the
                    /// CRM.Partner join.
                    /// </summary>
                    [PropertyInfo(Name = "Supplier")]
                    public string PartnerCode { get; set; }

                    /// <summary>
                    /// Joins the two codes with a hyphen: FabricCode "F10" and PartnerCode "P2"
                    /// give "F10-P2". If either one fails StringExtension.IsNotNull, the result is
                    /// an empty string rather than a partial value.
                    /// </summary>
                    [PropertyInfo(Name = "Fabric Code (Supplier)")]
                    public string FabricCodeBySupplier
                    {
                        get
                        {
                            if (StringExtension.IsNotNull(FabricCode) && StringExtension.IsNotNull(PartnerCode))
                                return FabricCode + "-" + PartnerCode;
                            return string.Empty;
                        }
                    }

                    [Field(Name = "Temporary")]
                    public bool Temporary { get; set; }

                    [Field]
                    public decimal? QuantityOfOrder { get; set; }

                    [Field(TypeRef = typeof(Entities.ERP.Configs.Unit))]
                    public int UnitId { get; set; }

                    [Field]
                    public decimal? QuantityByRating { get; set; }

                    [Field(Name = "Remark of Mer")]
                    public string RemarkOfMer { get; set; }

                    [Field(Name = "Remark by Technical")]
                    public string RemarkByTechnical { get; set; }

                    [Field(Name = "RatingValue")]
                    public decimal? RatingValue { get; set; }

                    [Field(Name = "Efficiency")]
                    public decimal? Efficiency { get; set; }
                    [Field]
                    public decimal? DefectPercent { get; set; }

                    [Field]
                    public decimal? CutWidthActual { get; set; }
                    [Field]
                    public decimal? DefectQuantity { get; set; }
                    [Field]
                    public decimal? TestQuantity { get; set; }
                    [Field]
                    public decimal? CutGrossQuantity { get; set; }

                    [Field]
                    public bool SentAgain { get; set; }

                    [FieldDenyUpdate]
                    public int Version { get; set; }

                    [Field]
                    public int CompanyId { get; set; }

                    /// <summary>
                    /// Mapped through the conditional field attribute declared below, whose
                    /// condition holds only when this value is positive.
                    /// </summary>
                    [FieldStyleTechnicalRatingRandom]
                    public int StyleTechnicalRatingRandomId { get; set; }

                    /// <summary>
                    /// Row is labelled "Stt" for display but is separate from the Stt property
                    /// further down.
                    /// </summary>
                    [PropertyInfo(Name = "Stt")]
                    public int Row { get; set; }

                    [Field(Name = "Section")]
                    public TreatmentSection TreatmentSection { get; set; }
                    [PropertyInfo(Name = "Section")]
                    public string TreatmentSectionName
                    {
                        get
                        {
                            // Unknown gives an empty string. Any other value is looked up in its
                            // TreatmentSectionAttribute through a shared EnumHelper instance, and
                            // a value with no attribute gives null rather than an empty string.
                            return TreatmentSection != TreatmentSection.Unknown ? Singleton<EnumHelper<TreatmentSection, TreatmentSectionAttribute>>.Inst.GetAttribute(TreatmentSection)?.Name : string.Empty;
                        }
                    }

                    [Field(Name = "Print")]
                    public bool IsPrint { get; set; }
                    [Field(Name = "Emb")]
                    public bool IsEmb { get; set; }
                    [Field(Name = "Print Outsource")]
                    public bool IsPrintOutsource { get; set; }
                    [Field(Name = "Dyewash")]
                    public bool IsDyewash { get; set; }

                    /// <summary>
                    /// NameKey and TypeNameKey point the log display name at this rating itself,
                    /// unlike Treatment, which points at its Style.
                    /// </summary>
                    [JsonIgnore]
                    public int Key { set { StyleTechnicalRatingId = value; } get { return StyleTechnicalRatingId; } }

                    [JsonIgnore]
                    public int NameKey { get { return StyleTechnicalRatingId; }  }

                    [JsonIgnore]
                    public Type TypeNameKey { get { return typeof(Rating); } }


                    /// <summary>
                    /// Not a column; DataSource reads it from the "fs" FabricSupplier join.
                    /// </summary>
                    [PropertyInfo(Name = "Shrinkage %")]
                    public decimal? Shrinkage { get; set; }

                    public class FieldStyleTechnicalRatingRandomAttribute : FieldUpdateByConditionAttribute
                    {
                        /// <summary>
                        /// Casts the model to Rating, so it expects a Rating instance; an id of 0
                        /// gives false and an id of 15 gives true.
                        /// </summary>
                        public override bool Condition(ModelBase t)
                        {
                            return (t as Rating).StyleTechnicalRatingRandomId > 0;
                        }
                    }


                    /// <summary>
                    /// KeyForeign is StyleTechnicalId, the same column that GetDetails filters on.
                    /// </summary>
                    public int KeyForeign { set { StyleTechnicalId = value; } get { return StyleTechnicalId; } }

                    /// <summary>
                    /// Stt and Editted carry no Field attribute and are not mapped by this class.
                    /// </summary>
                    public int Stt { get; set; }
                    public bool Editted { get; set; }
                    /// <summary>
                    /// Always false, so a rating row never counts as empty, whatever its values.
                    /// </summary>
                    public bool IsEmpty
                    {
                        get
                        {
                            return false;
                        }
                    }
                    /// <summary>
                    /// key is a StyleTechnicalId; the returned rows include the joined values set
                    /// up in DataSource.OnBuilding.
                    /// </summary>
                    public List<Rating> GetDetails(int key)
                    {
                        return new DataSource
                        {
                            StyleTechnicalId = key
                        }.PrepairAndGet();
                    }


                    /// <summary>
                    /// The ForCompany variant of the automatic data source. Both Where.Equal
                    /// properties are filters, but GetDetails sets only StyleTechnicalId.
                    /// </summary>
                    public class DataSource : DataSourceAuto<Rating>.ForCompany
                    {
                        [Where.Equal]
                        public int StyleTechnicalId { get; set; }

                        [Where.Equal]
                        public int StyleFabricId { get; set; }

                        protected override void OnBuilding()
                        {
                            // Partner name and code come from CRM.Partner, the type referenced by
                            // PartnerId.
                            this.JoinLeft<CRM.Partner>()
                                .Get(f => f.Name, e => e.PartnerName, false)
                                .Get(f => f.Code, e => e.PartnerCode, false);

                            this.JoinLeft<Entities.ERP.Configs.Fabric.FabricType>()
                                .Get(f => f.Name, e => e.FabricTypeName, false);

                            this.JoinLeft<Entities.ERP.Configs.Fabric>()
                                .Get(f => f.Code, e => e.FabricCode, false);

                            // Aliased "fs" so the supplier-request join below can hang off it;
                            // only Shrinkage is read from this join.
                            this.JoinLeft<Configs.Fabric.FabricSupplier>("fs")
                                .Get(fs => fs.Shrinkage, false);

                            // Reaches the supplier request through fs.LastApprovedRequestId, so
                            // FabricNameOfSupplier and CutWidth come from the supplier's last
                            // approved request; CutWidth is copied by matching name.
                            this.JoinLeft<Entities.ERP.Configs.Fabric.FabricSupplierRequest, Configs.Fabric.FabricSupplier>("fsr", fs => fs.LastApprovedRequestId)
                                .Get(fsr => fsr.Name, e => e.FabricNameOfSupplier, false)
                                .Gets(e => e.CutWidth);

                            // Aliased "sf"; Pantone, ColorExt and CutWidthExt are copied by
                            // matching name, and Name goes into FabricNameExternal.
                            this.JoinLeft<Style.Fabric>("sf")
                               .Gets(f => f.Pantone, f => f.ColorExt, f => f.CutWidthExt)
                                .Get(f => f.Name, e => e.FabricNameExternal, false);

                            // Chained on sf.FabricNominationId, so a nomination name appears only
                            // when the style fabric row exists and refers to a nomination.
                            this.JoinLeft<Entities.ERP.Configs.Fabric.FabricNomination, Style.Fabric>("fn", sf => sf.FabricNominationId)
                                .Get(fn => fn.Name, e => e.FabricNominationName, false);

                        }
                    }
                }
            }
        }
    }
}
