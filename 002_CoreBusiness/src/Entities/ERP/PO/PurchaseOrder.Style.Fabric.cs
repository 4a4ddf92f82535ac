/*
 * Maps one fabric line of a purchase-order style to the styles-fabrics table and carries the
 * display values read alongside it. Properties marked Field or FieldSearch are stored columns,
 * while PropertyInfo properties and the getter-only names are filled or derived for display, the
 * names coming from enum attribute lookups. Three nested condition attributes let the entity's own
 * state decide whether PurStatus, RequestType and Deactived are included: NeedUpatePurStatus,
 * PurReceived and a zero identity respectively. The interface keys point at existing columns: Key
 * at StyleFabricId, NameKey at StyleId and KeyForeign at PurchaseOrderId. GetDetails loads every
 * fabric of one order through the nested DataSource.
 */
using Core.Attributes;
using Core.Business.Entities.ERP.Configs;
using static Core.Business.Entities.ERP.Configs.Fabric;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.DataBase.ADOProvider.Types;
using Core.Extensions;
using Core.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder
    {
        /// <summary>
        /// Style summary
        /// </summary>
        public partial class Style
        {
            #region Level 1+2 (Fabric)
            /// <summary>
            /// StyleFabric info
            /// </summary>
            [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Fabrics]", Name = "Fabric")]
            public partial class Fabric : MainDb.Entity<Style.Fabric>, IModel<int>, IStyleId, IPurchaseOrderId, Business.Entities.ERP.PO.IOriginalId, IEntityForLogShowNameByRef, IEmpty, IModelForeign<int, Style.Fabric>, IModelForeign<int>
            {
                #region Properties
                /// <summary>
                /// Identity of the row; Key reads and writes it, and DeactivedField tests it for 0
                /// to spot a row not yet saved.
                /// </summary>
                [FieldIdentity, Web.WebBase.HtmlBuilders.DataValueField0]
                public int StyleFabricId { get; set; }
                [FieldSearch(Name = "Fabric External"), Attributes.Validators.ValidatorLength(Max = 200)]
                public string Name { get; set; }
                [Field(Name = "Fabric Type", TypeRef = typeof(FabricType))]
                public int FabricTypeId { get; set; }
                [PropertyInfo(Name = "Fabric Type")]
                public string FabricTypeName { get; set; }
                [Field]
                public int FabricNominationId { get; set; }
                [PropertyInfo]
                public string FabricNominationName { get; set; }
                [Field(Name = "Style# (Internal)")]
                public int StyleId { get; set; }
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
                [Field]
                public int StyleRandomId { get; set; }
                [FieldDenyUpdate(Name = "HasTreatmentStrikeOff")]
                public bool HasTreatmentStrikeOff { get; set; }
                [FieldDenyUpdate(Name = "StyleFabricLabDipId")]
                public int StyleFabricLabDipId { get; set; }
                #region PurStatus
                /// <summary>
                /// Not serialized, so an instance built from JSON starts with false and
                /// FieldPurStatus stays false until code sets this flag.
                /// </summary>
                [JsonIgnore]
                public bool NeedUpatePurStatus { get; set; }
                [FieldPurStatus]
                public Style.Status PurStatus { get; set; }
                /// <summary>
                /// The name comes from the StatusForSwatch attribute on the enum value; a value
                /// without that attribute gives null through the ?. chain.
                /// </summary>
                public string PurStatusName { get => Singleton<EnumHelper<Style.Status, Style.StatusForSwatchAttribute>>.Inst.GetAttribute(this.PurStatus)?.Name; }
                #endregion

                #region PurchasingState
                [Field]
                public PurchasingStates PurchasingState { get; set; }
                [PropertyInfo(Name = "Status")]
                public string PurchasingStateName
                {
                    // None short-cuts to an empty string, while any other value that has no
                    // FieldInfo attribute yields null rather than empty.
                    get => PurchasingState != PurchasingStates.None ? Singleton<EnumHelper<PurchasingStates, FieldInfoAttribute>>.Inst.GetAttribute(PurchasingState)?.Name : string.Empty;
                }
                #endregion

                [Field(Name = "Color (Ext)")]
                public string ColorExt { get; set; }
                [FieldSearch(Name = "Pantone (Ext)")]
                public string Pantone { get; set; }
                [Field(Name = "Substitute")]
                public bool HasSubstitute { get; set; } = false;
                [Field(Name = "SWATCH")]
                public bool ApprovedSwatch { get; set; } = false;
                [Field(Name = "LAB-DIP")]
                public bool ApprovedLabDip { get; set; } = false;
                [FieldDenyUpdate]
                public bool HasCustomerCancelled { get; set; } = false;
                [FieldDenyUpdate]
                public bool HasPurRejected { get; set; } = false;
                [Field(Name = "Fabric Name")]
                public int FabricSupplierId { get; set; }
                [Field]
                public int FabricSupplierRequestId { get; set; }
                [Field(Name = "Cut Width")]
                public decimal? CutWidth { get; set; }
                [Field(Name = "Fabric Code (Internal)")]
                public int FabricId { get; set; }
                [PropertyInfo(Name = "Fabric Code (Internal)")]
                public string FabricCode { get; set; }
                [PropertyInfo(Name = "Fabric Name")]
                public string FabricNameOfSupplier { get; set; }
                /// <summary>
                /// Joins the internal fabric code and the supplier's partner code with a dash, e.g.
                /// "F01" and "SUP" give "F01-SUP"; if IsNotNull fails for either part the result is
                /// an empty string.
                /// </summary>
                [PropertyInfo(Name = "Fabric Code (Supplier)")]
                public string FabricCodeBySupplier { get => this.FabricCode.IsNotNull() && this.PartnerCode.IsNotNull() ? this.FabricCode + "-" + this.PartnerCode : string.Empty; }
                [Field]
                public decimal? Rating { get; set; }
                [Field(Name = "Eff (%)")]
                public decimal? Eff { get; set; }
                [Field(Name= "Cutting Width"), Attributes.Validators.ValidatorLength(Max = 150)]
                public string CutWidthExt { get; set; }
                [Field]
                public int CompanyId { get; set; }
                /// <summary>
                /// These three technical properties carry no mapping attribute, so they are plain
                /// values set by code.
                /// </summary>
                public string TechnicalFabricCode { get; set; }
                public string TechnicalFabricName { get; set; }
                public int StyleTechnicalId { get; set; }

                [Field(Name = "Supplier")]
                public int PartnerId { get; set; }
                [PropertyInfo(Name = "Supplier")]
                public string PartnerName { get; set; }
                [PropertyInfo]
                public string PartnerCode { get; set; }
                [PropertyInfo(Name = "Stt")]
                public int Row { get; set; }

                [FieldDenyUpdate(Name = "Swatch Approved Date"), JsonConverter(typeof(Utility.Json.DateTimeNullConverter))]
                public DateTime? SwatchApprovedDate { get; set; }
                [FieldDenyUpdate(Name = "LabDip Approved Date"), JsonConverter(typeof(Utility.Json.DateTimeNullConverter))]
                public DateTime? LabDipApprovedDate { get; set; }
                [FieldDenyUpdate]
                public bool MustDeveloped { get; set; }
                [FieldDenyUpdate]
                public bool MustLabDiped { get; set; }
                [Field]
                public int ShadebandId { get; set; }
                [Field(Name = "Section")]
                public FabricColorOption FabricColorOption { get; set; }
                [PropertyInfo(Name = "Section")]
                public string FabricColorOptionName
                {
                    // Same lookup as PurchasingStateName: None gives an empty string, other values
                    // give the FieldInfo name or null.
                    get => FabricColorOption != FabricColorOption.None ? Singleton<EnumHelper<FabricColorOption, FieldInfoAttribute>>.Inst.GetAttribute(FabricColorOption)?.Name : string.Empty;
                }
                [FieldDenyUpdateRequestTypeAttribute]
                public RequestTypes RequestType { get; set; }
                [FieldDenyUpdate]
                public bool PurReceived { get; set; }
                [FieldDenyUpdate]
                public bool PurReceivedLabDip { get; set; }
                [FieldDenyUpdate(Name = "L/D Code")]
                public string PantoneOfSupplier { get; set; }
                [FieldDenyUpdate(Name = "L/D Option")]
                public string ShadeBandName { get; set; }
                [Field]
                public int TotalOfSwatch { get; set; }
                [Field]
                public int TotalOfDevelop { get; set; }
                [Field]
                public int TotalOfLabDip { get; set; }
                [Field]
                public bool SentToBOM { get; set; }
                [FieldDenyUpdate]
                public bool ApprovedRating { get; set; }
                [FieldDenyUpdate]
                public bool AllowResentRating { get; set; }
                [FieldDenyUpdate]
                public int StyleTechnicalRatingId { get; set; }
                /// <summary>
                /// A rating counts when one exists and it may not be sent again, as on a trim; no storage of its own.
                /// </summary>
                public bool HasRating { get { return this.StyleTechnicalRatingId > 0 && !this.AllowResentRating; } }
                [Field]
                public int Version { get; set; }
                [Field]
                public int RandomId { get; set; }
                /// <summary>
                /// Lets generic model code address this row by its identity; setting Key writes
                /// StyleFabricId.
                /// </summary>
                [JsonIgnore]
                public int Key { get => StyleFabricId; set => StyleFabricId = value; }
                [JsonIgnore]
                public int NameKey { get => StyleId; }
                [JsonIgnore]
                public Type TypeNameKey { get => typeof(Business.Entities.ERP.PO.PurchaseOrder.Style); }
                /// <summary>
                /// True only when Name passes IsNull and no fabric type is chosen; a row with a
                /// name but FabricTypeId 0 is not empty.
                /// </summary>
                [JsonIgnore]
                public bool IsEmpty { get => Name.IsNull() && FabricTypeId == 0; }
                /// <summary>
                /// Virtual foreign key for IModelForeign, reading and writing PurchaseOrderId so a
                /// subclass can point it at another column.
                /// </summary>
                [JsonIgnore]
                public virtual int KeyForeign { get => PurchaseOrderId; set => PurchaseOrderId = value; }
                public int Stt { get; set; }
                public bool Editted { get; set; }
                [FieldDenyUpdate]
                public int OriginalId { get; set; }
                [Field]
                public int Ref_StyleId { get; set; }
                [Field]
                public int Ref_StyleFabricId { get; set; }
                [Field]
                public int Ref_FabricTypeId { get; set; }
                [Field]
                public int Ref_StyleFabricLabDipId { get; set; }
                [Field(Name = "L/D Code")]
                public string Ref_LDCode { get; set; }
                [Field(Name = "L/D Option")]
                public string Ref_LDShadeband { get; set; }
                #endregion

                #region Field Attribute
                /// <summary>
                /// Condition is true only while NeedUpatePurStatus is set, which ties the PurStatus
                /// column to that flag.
                /// </summary>
                public class FieldPurStatus : FieldUpdateByConditionAttribute
                {
                    #region Methods
                    public override bool Condition(ModelBase t)
                    {
                        return t.As<Style.Fabric>().NeedUpatePurStatus;
                    }
                    #endregion
                }
                /// <summary>
                /// Condition stays true until PurReceived is set; once received, the condition on
                /// RequestType turns false.
                /// </summary>
                public class FieldDenyUpdateRequestTypeAttribute : FieldUpdateByConditionAttribute
                {
                    #region Methods
                    public override bool Condition(ModelBase t)
                    {
                        return !t.As<Style.Fabric>().PurReceived;
                    }
                    #endregion
                }
                /// <summary>
                /// Condition is true only for a row whose StyleFabricId is still 0, i.e. one
                /// without an identity yet.
                /// </summary>
                public class DeactivedField : FieldUpdateByConditionAttribute
                {
                    #region Methods
                    public override bool Condition(ModelBase t)
                    {
                        return t.As<Style.Fabric>().StyleFabricId == 0;
                    }
                    #endregion
                }
                [DeactivedField]
                public bool Deactived { get; set; }
                #endregion

                #region Reference
                /// <summary>
                /// Ignores this instance's own values; key is used as the PurchaseOrderId filter,
                /// so the result holds every fabric of that order.
                /// </summary>
                public List<Fabric> GetDetails(int key)
                {
                    return (new Fabric.DataSource() { PurchaseOrderId = key }).PrepairAndGet();
                }
                #endregion
            }

            #endregion

        }
    }
}
