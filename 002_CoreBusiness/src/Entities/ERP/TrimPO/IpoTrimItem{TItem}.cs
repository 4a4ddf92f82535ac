/*
 * Defines the columns of a trim purchase-order item as a generic entity base, so concrete entity
 * types reuse the same field set through TItem. The nested ForList type adds display-only name
 * properties for lists. It also adds computed labels built from the lab-dip fields and from enum
 * values looked up through EnumHelper. The static extension class chains Set calls on an
 * ISourceUpdate so that lab-dip code, shade band and the related lab-dip ids are written together
 * in one update.
 */
using System;
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.CRM;
//using Core.Business.Entities.ERP.Configs.Product;
using static Core.Business.Entities.ERP.Configs.Trim;
using Core.Business.Entities.ERP.PO;
//using Core.Business.Entities.ERP.Style;
using static Core.Business.Entities.ERP.Configs.Fabric.FabricSupplier.Detail;
using static Core.Business.Entities.ERP.Configs.Fabric;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider.Attributes;
//using Core.DataBase.Attributes;
using Core.Exceptions;
using Core.Extensions;
using Core.Utility;

namespace Core.Business.Entities.ERP.TrimPO
{
    public class IpoTrimItem<TItem> : MainDb.Entity<TItem> where TItem : DataBase.ADOProvider.ModelBase, new()
    {
        #region Base Feild

        /// <summary>
        /// Virtual, unlike the other columns, so a derived type can redeclare the item id.
        /// </summary>
        [FieldAttribute]
        public virtual int IPOTrimItemId { get; set; }

        /// <summary>
        /// Marked FieldSearch instead of FieldAttribute, as are TrimSupplierCode, TrimSupplierName
        /// and IPOTrimMasterCode; the Name given is the label shown for it.
        /// </summary>
        [FieldSearch(Name = "PO#")]
        public string IPOTrimItemCode { get; set; }

        [FieldAttribute]
        public int CompanyId { get; set; }

        [FieldAttribute]
        public int StyleId { get; set; }

        [FieldAttribute]
        public int PurchaseOrderId { get; set; }

        [FieldAttribute]
        public int StyleCategoryId { get; set; }

        [FieldAttribute]
        public int StyleColorId { get; set; }

        [FieldAttribute(Name = "Pantone")]
        public string Pantone { get; set; }

        [FieldAttribute]
        public int Nominated { get; set; }

        [FieldAttribute]
        public WorkTypes WorkType { get; set; }

        [FieldAttribute]
        public int SeasonId { get; set; }

        [FieldAttribute]
        public int CustomerPartnerId { get; set; }

        [FieldAttribute]
        public int SupplierPartnerId { get; set; }

        [FieldAttribute]
        public int StyleTrimId { get; set; }

        [FieldAttribute]
        public int TrimSupplierId { get; set; }

        [FieldSearch(Name = "Trim Code")]
        public string TrimSupplierCode { get; set; }

        [FieldSearch(Name = "Trim Name")]
        public string TrimSupplierName { get; set; }

        [FieldAttribute]
        public int IPOReasonId { get; set; }

        [FieldAttribute]
        public IpoTrimStatus IPOTrimStatus { get; set; }

        [FieldAttribute(Name = "Sent Pur Date")]
        public Nullable<DateTime> SentPurDate { get; set; }

        [FieldAttribute]
        public int SentPurByUserId { get; set; }

        [FieldAttribute(Name = "Create Date")]
        public Nullable<DateTime> CreatedDate { get; set; }

        [FieldAttribute(Name = "Remark Of Pur")]
        [ValidatorLength(Max = 500)]
        public string RemarkOfPur { get; set; }

        [FieldAttribute(Name = "Remark Of Mer")]
        [ValidatorLength(Max = 500)]
        public string RemarkOfMer { get; set; }

        [FieldAttribute]
        public int KindOfTrimId { get; set; }

        [FieldAttribute]
        public int TypeOfTrimId { get; set; }

        [FieldAttribute]
        public int TrimCompositionId { get; set; }

        [FieldAttribute]
        public int ColorId { get; set; }

        [FieldAttribute]
        public int UnitId { get; set; }

        /// <summary>
        /// These three columns share the display name Dimension (Technical), so a view listing them
        /// side by side labels the unit id, the numeric value and the text form identically.
        /// </summary>
        [FieldAttribute(Name = "Dimension (Technical)")]
        public int DimensionUnitIdOfTechnical { get; set; }

        [FieldAttribute(Name = "Dimension (Technical)")]
        public Nullable<decimal> DimensionValueOfTechnical { get; set; }

        [FieldAttribute(Name = "Dimension (Technical)")]
        public string DimensionOfTechnical { get; set; }

        [FieldAttribute(Name = "Dimension")]
        public string DimensionOfTrim { get; set; }

        [FieldAttribute]
        public int SizeId { get; set; }

        [FieldAttribute(Name = "Rating")]
        public Nullable<decimal> RatingValue { get; set; }

        /// <summary>
        /// Read-only display form of RatingValue under the same Rating label. It is computed on
        /// each read, so nothing has to keep it in step when RatingValue changes.
        /// </summary>
        [PropertyInfo(Name = "Rating")]
        public string RatingValueFormatNumber3
        {
            get { return RatingValue.FormatNumber3(); }
        }

        [FieldAttribute(Name = "Qty")]
        public Nullable<decimal> Qty { get; set; }

        [FieldAttribute(Name = "Style Qty")]
        public Nullable<decimal> StyleTotalFinalQty { get; set; }

        /// <summary>
        /// Displayed as Order Qty, but it is a different column from the OrderQty property further
        /// down, which has no display name of its own.
        /// </summary>
        [FieldAttribute(Name = "Order Qty")]
        public Nullable<decimal> QtyAfterRating { get; set; }

        [FieldAttribute(Name = "Pre-Arrival")]
        public Nullable<decimal> PreArrival { get; set; }

        [FieldAttribute(Name = "Logo")]
        public bool Logo { get; set; }

        [FieldAttribute(Name = "DTM")]
        public bool DyeToMatch { get; set; }

        [FieldAttribute]
        public int FabricTypeId { get; set; }

        [FieldAttribute]
        public int GroupFabricTypeId { get; set; }

        [FieldAttribute]
        public string LDCode { get; set; }

        [FieldAttribute]
        public string LDShadeband { get; set; }

        [FieldAttribute(Name = "Swatch Approved")]
        public string SwatchApproval { get; set; }

        [FieldAttribute(Name = "L/D Approved")]
        public string LDApproval { get; set; }

        /// <summary>
        /// CSShipMode and ActualShipMode are the same enum type; ForList turns each into a display
        /// name and leaves Unknown blank.
        /// </summary>
        [FieldAttribute]
        public ShippingTypes CSShipMode { get; set; }

        [FieldAttribute(Name = "CS Price")]
        public Nullable<decimal> CSPrice { get; set; }

        [FieldAttribute(Name = "Actual Ship Mode")]
        public ShippingTypes ActualShipMode { get; set; }

        [FieldAttribute(Name = "Unit Price")]
        public Nullable<decimal> UnitPrice { get; set; }

        [FieldAttribute(Name = "Trim Color (Customer)")]
        public string ColorExt { get; set; }

        [FieldAttribute]
        public int TrimTechnicalRatingId { get; set; }

        [FieldAttribute]
        public string FabricColorExt { get; set; }

        [FieldAttribute]
        public int TrimId { get; set; }

        [FieldAttribute(Name = "Swatch")]
        public bool Swatch { get; set; }

        [FieldAttribute(Name = "L/D")]
        public bool Labdip { get; set; }

        [FieldSearch(Name = "Master PO#")]
        public string IPOTrimMasterCode { get; set; }

        [FieldAttribute]
        public int CostingSheetId { get; set; }

        [FieldAttribute]
        public int TrimCostingSheetId { get; set; }

        [FieldAttribute]
        public int StyleTrimLabDipId { get; set; }

        [FieldAttribute]
        public int Ref_StyleFabricLabDipId { get; set; }

        [FieldAttribute(Name = "Customer Requested Date")]
        public Nullable<DateTime> ShipDate { get; set; }

        /// <summary>
        /// ExpectStockinDate and ConfirmExpectStockInDate are the only columns here declared with
        /// FieldDenyUpdate rather than FieldAttribute.
        /// </summary>
        [FieldDenyUpdate(Name = "Expect Stockin Date")]
        public Nullable<DateTime> ExpectStockinDate { get; set; }

        [FieldDenyUpdate]
        public Nullable<DateTime> ConfirmExpectStockInDate { get; set; }

        [FieldAttribute]
        public Nullable<decimal> OrderQty { get; set; }

        [FieldAttribute]
        public int DropId { get; set; }

        [FieldAttribute]
        public string ItemCode { get; set; }

        [FieldAttribute]
        public int ProcessTypeId { get; set; }

        #endregion Base Feild

        /// <summary>
        /// Extends the same generic base with TItem unchanged, so a ForList row carries every
        /// stored column. Its name properties are plain get/set and stay null unless the loading
        /// query fills them.
        /// </summary>
        public class ForList : IpoTrimItem<TItem>
        {
            [PropertyInfo(Name = "Style Color")]
            public string StyleColorCode
            {
                get;
                set;
            }

            [PropertyInfo(Name = "Drop Code")]
            public string DropCode
            {
                get;
                set;
            }

            [PropertyInfo(Name = "Process Type")]
            public string ProcessTypeName
            {
                get;
                set;
            }

            [PropertyInfo(Name = "Product Style")]
            public string StyleCategoryName
            {
                get;
                set;
            }

            [PropertyInfo(Name = "Nominated")]
            public string NominationName
            {
                get;
                set;
            }

            [PropertyInfo(Name = "Trim Kind")]
            public string KindOfTrimName
            {
                get;
                set;
            }

            [PropertyInfo(Name = "Trim Type")]
            public string TypeOfTrimName
            {
                get;
                set;
            }

            [PropertyInfo(Name = "Trim Composition")]
            public string TrimCompositionName
            {
                get;
                set;
            }

            [PropertyInfo(Name = "Trim Color")]
            public string ColorCode
            {
                get;
                set;
            }

            [PropertyInfo(Name = "Customer")]
            public string CustomerPartnerName
            {
                get;
                set;
            }

            [PropertyInfo(Name = "Supplier")]
            public string SupplierPartnerName
            {
                get;
                set;
            }

            [PropertyInfo(Name = "Unit")]
            public string UnitCode
            {
                get;
                set;
            }

            [PropertyInfo(Name = "Size")]
            public string SizeCode
            {
                get;
                set;

            }

            [PropertyInfo(Name = "Fabric Type")]
            public string FabricTypeName
            {
                get;
                set;
            }

            [PropertyInfo(Name = "PO Type")]
            public string IPOReasonName
            {
                get;
                set;
            }

            [PropertyInfo(Name = "Season")]
            public string SeasonCode
            {
                get;
                set;
            }

            [PropertyInfo]
            public string StyleName
            {
                get;
                set;
            }

            [PropertyInfo(Name = "Style# Internal")]
            public string StyleNoInternal
            {
                get;
                set;
            }

            [PropertyInfo(Name = "SKU#")]
            public string SkuNo
            {
                get;
                set;
            }

            [PropertyInfo(Name = "L/D Code_Option")]
            public string LDCodeOption
            {
                get
                {
                    // Joins code and shade band with an underscore only when both pass IsNotNull;
                    // for example, L01 and B give L01_B. If either is missing, the label is null
                    // rather than a partial value.
                    if (LDCode.IsNotNull() && LDShadeband.IsNotNull())
                    {
                        return LDCode + "_" + LDShadeband;
                    }

                    return null;
                }
            }

            [PropertyInfo(Name = "CS Ship Mode")]
            public string CSShipModeName
            {
                get
                {
                    // Unknown maps to an empty string without an attribute lookup. Any other value
                    // returns the Name from its ShippingTypesAttribute through the shared
                    // EnumHelper instance.
                    return CSShipMode != ShippingTypes.Unknown ? Singleton<EnumHelper<ShippingTypes, ShippingTypesAttribute>>.Inst.GetAttribute(CSShipMode).Name : String.Empty;
                }
            }

            [PropertyInfo(Name = "Actual Ship Mode")]
            public string ActualShipModeName
            {
                get
                {
                    // Same rule as CSShipModeName, applied to ActualShipMode.
                    return ActualShipMode != ShippingTypes.Unknown ? Singleton<EnumHelper<ShippingTypes, ShippingTypesAttribute>>.Inst.GetAttribute(ActualShipMode).Name : String.Empty;
                }
            }

            [PropertyInfo(Name = "PO Status")]
            public string IPOTrimStatusName
            {
                get
                {
                    // Status names come from FieldInfoAttribute on IpoTrimStatus, not from a
                    // status-specific attribute type as with the ship modes; Unknown again yields
                    // an empty string.
                    return IPOTrimStatus != IpoTrimStatus.Unknown ? Singleton<EnumHelper<IpoTrimStatus, FieldInfoAttribute>>.Inst.GetAttribute(IPOTrimStatus).Name : String.Empty;
                }
            }

            [PropertyInfo(Name = "Send Pur By")]
            public string SentPurByUserName
            {
                get;
                set;
            }

        }
    }


    /// <summary>
    /// Each method returns the result of its last Set call, so more Set calls can be chained onto
    /// it before the update runs.
    /// </summary>
    public static class IpoTrimItemExtension
    {
        public static ISourceUpdate<IpoTrimItem> UpdateLabdip(this ISourceUpdate<IpoTrimItem> updater, string ldCode, string ldShadeBand)
        {
            return updater
                .Set(f => f.LDCode, ldCode)
                .Set(f => f.LDShadeband, ldShadeBand);
        }

        /// <summary>
        /// Reuses the two-argument overload, so the chain sets LDCode and LDShadeband first and
        /// StyleTrimLabDipId last.
        /// </summary>
        public static ISourceUpdate<IpoTrimItem> UpdateLabdip(this ISourceUpdate<IpoTrimItem> updater, int styleTrimLabDipId, string ldCode, string ldShadeBand)
        {
            return updater
                .UpdateLabdip(ldCode, ldShadeBand)
                .Set(f => f.StyleTrimLabDipId, styleTrimLabDipId);
        }

        /// <summary>
        /// All parameters are optional. Called with none, it sets Ref_StyleFabricLabDipId to 0 and
        /// LDCode and LDShadeband to empty strings, and it leaves StyleTrimLabDipId untouched.
        /// </summary>
        public static ISourceUpdate<IpoTrimItem> UpdateLabdipRef(this ISourceUpdate<IpoTrimItem> updater, int ref_StyleFabricLabDipId = 0, string ldCode = "", string ldShadeBand = "")
        {
            return updater
                .UpdateLabdip(ldCode, ldShadeBand)
                .Set(f => f.Ref_StyleFabricLabDipId, ref_StyleFabricLabDipId);
        }
    }
}
