/*
 * Defines the generic entity for one fabric purchase-order line and a list view of it. Each stored
 * value is a property tagged with an ADO provider attribute: Field maps a column, FieldSearch also
 * gives a search label, and FieldDenyUpdate marks a small group of stock-in and deposit columns.
 * The nested ForList inherits every column and adds display-only values. Some of these are lookup
 * names that other code fills in. Others are computed labels read from attributes on enum members.
 * Key exposes the identity column through IModel<int>, so generic code can read and set the id
 * without knowing this type.
 */
using System;
using Core.Attributes;
using Core.Business.Entities.ERP.Configs;
using static Core.Business.Entities.ERP.Configs.Fabric.FabricSupplier.Detail;
using Core.Business.Entities.ERP.PO;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Utility;
using Core.Utility.Json;
using FieldIdentityAttribute = Core.DataBase.ADOProvider.Attributes.FieldIdentityAttribute;
using FieldSearchAttribute = Core.DataBase.ADOProvider.Attributes.FieldSearchAttribute;
using FieldDenyUpdateAttribute = Core.DataBase.ADOProvider.Attributes.FieldDenyUpdateAttribute;
using System.ComponentModel.DataAnnotations;
using Core.Attributes.Validators;
using Newtonsoft.Json;
using FieldAttribute = Core.DataBase.ADOProvider.Attributes.FieldAttribute;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// The type parameter is the concrete entity type and is handed to EntityAuthor, so the
    /// base-class plumbing works with the derived type. The constraint requires a ModelBase with a
    /// parameterless constructor.
    /// </summary>
    public class BaseIpoFabricItem<TIpoFabricItem> : MainDb.EntityAuthor<TIpoFabricItem>, ICompanyValidate, IModel<int> where TIpoFabricItem : ModelBase, new()
    {
        #region ====== BASE INFOS ======
          
        /// <summary>
        /// The identity column; Key reads and writes this same value, so changing one changes the
        /// other.
        /// </summary>
        [FieldIdentity] public virtual int IPOFabricItemId { get; set; }
      
        [Field]
        public int CompanyId { get; set; }
  
        [Field]
        public int StyleId { get; set; }
     
        [Field]
        public int PurchaseOrderId { get; set; }
       
        [Field]
        public WorkTypes WorkType { get; set; }
   
        [Field]
        public int SeasonId { get; set; }
        
        [Field]
        public int CustomerPartnerId { get; set; }
   
        [Field]
        public int SupplierPartnerId { get; set; }
  
        /// <summary>
        /// This is the line's own code and is searchable under the label "PO#"; IPOFabricMasterCode
        /// further down holds the master order's code.
        /// </summary>
        [FieldSearch(Name = "PO#")]
        public string IPOFabricItemCode { get; set; }
       
        [Field]
        public int StyleFabricId { get; set; }
   
        [Field]
        public int FabricSupplierId { get; set; }
    
        [FieldSearch(Name = "Fabric Code")]
        public string FabricSupplierCode { get; set; }
        [FieldSearch(Name = "Fabric Name")]
        public string FabricSupplierName { get; set; }
        [FieldSearch(Name = "Color (Ext)")]
        public string ColorExt { get; set; }


        [Field]
        public int FabricTypeId { get; set; }
        [Field]
        public int GroupFabricTypeId { get; set; }
        [Field]
        public FabricColorOption FabricColorOption { get; set; }
        [FieldSearch(Name = "Style Pantone")]
        public string Pantone { get; set; }
        [Field(Name = "Cut Width")]
        public decimal? CutWidth { get; set; }
        [Field]
        public int UnitId { get; set; }
        [Field]
        public int FabricColorId { get; set; }
        [Field]
        public int StyleFabricLabDipId { get; set; }
        [Field]
        public int Ref_StyleFabricLabDipId { get; set; }
        [Field]
        public int ShadebandId { get; set; }

        [FieldSearch(Name = "L/D Code")]
        public string LDCode { get; set; }
        [FieldSearch(Name = "L/D Option")]
        public string LDShadeband { get; set; }
        /// <summary>
        /// The treatment ids and the treatment text are kept as two separate string columns, and
        /// nothing in this class keeps them in step.
        /// </summary>
        [Field]
        public string TreatmentTypeIds { get; set; }
        [Field(Name = "Treatment")]
        public string TreatmentTypes { get; set; }

        [Field]
        public int FabricCostingSheetId { get; set; }
        [Field]
        public int CostingSheetId { get; set; }
        [Field]
        public ShippingTypes CSShipMode { get; set; }
        [Field(Name = "CS Price")]
        public decimal? CSPrice { get; set; }
        [Field(Name = "Actual Ship")]
        public ShippingTypes ActualShipMode { get; set; }
        [Field(Name = "Unit Price")]
        public decimal? UnitPrice { get; set; }
        [Field]
        public decimal? StyleTotalFinalQty { get; set; }
        [Field]
        public int StyleTechnicalRatingId { get; set; }
        [Field]
        public int FabricRatingDetailId { get; set; }
        [Field]
        public decimal? RatingValue { get; set; }

        [Field(Name = "Order Qty")]
        public decimal? Qty { get; set; }
        /// <summary>
        /// The validator rejects a negative test quantity, so 0 is the smallest accepted value.
        /// </summary>
        [Field(Name = "Test Qty"), Core.Attributes.Validators.ValidatorRange(RangeType.GreaterEqual, Min = 0)]

        public decimal? Test { get; set; }
        /// <summary>
        /// Total quantity is its own stored column; this class never derives it from Qty and Test,
        /// so whoever writes the row must set it.
        /// </summary>
        [Field(Name = "Total Qty")]
        public decimal? TotalQty { get; set; }
        [Field(Name = "Pre-Arrival")]
        public decimal? PreArrival { get; set; }
        [Field(Name = "Blanket Test")]
        public bool BlanketTest { get; set; }

        [Field]
        public int IPOReasonId { get; set; }
        [Field]
        public int IPOCancellationId { get; set; }
        [Field]
        public IpoStatus IPOFabricStatus { get; set; }
       
        [Field(Name = "Sent Pur Date")]
        public DateTime? SentPurDate { get; set; }
        
        [Field(Name = "Sent Pur By")]
        public int SentPurByUserId { get; set; }
        /// <summary>
        /// Marked PropertyInfo rather than Field, so it carries a display name but is not mapped as
        /// a column; the user id above is the stored value.
        /// </summary>
        [PropertyInfo(Name = "Sent Pur By")]
        public string SentPurByUserName { get; set; }
        [FieldSearch(Name = "Master PO#")]
        public string IPOFabricMasterCode { get; set; }
        [Field(Name = "Shipping Sample")]
        public bool ShippingSample { get; set; }

        /// <summary>
        /// Hidden from JSON so serialized output does not carry the id twice, once as
        /// IPOFabricItemId and once as Key.
        /// </summary>
        [JsonIgnore]
        public virtual int Key {
            get { return IPOFabricItemId; }
            set { IPOFabricItemId = value; }
        }

        /// <summary>
        /// These four values are tagged FieldDenyUpdate instead of Field, unlike the ordinary
        /// columns above.
        /// </summary>
        [FieldDenyUpdate(Name = "Expect Stockin Date")]
        public DateTime? ExpectStockInDate { get; set; }
        [FieldDenyUpdate(Name = "Confirm Stockin Date")]
        public DateTime? ConfirmExpectStockInDate { get; set; }
        [FieldDenyUpdate(Name = "Deposited")]
        public bool? Deposit { get; set; }
        [FieldDenyUpdate(Name = "Revised Stock-In Date")]
        public DateTime? RevisedStockInDate { get; set; }


        [Field(Name = "Actual L/D Code_Option")]
        public string LDCode_OptionActual { get; set; }

        [PropertyInfo(Name = "L/D Code")]
        public string LDCodeFinal
        {
            // Falls back to the Pantone value when LDCode is null by the IsNull extension. For
            // example, LDCode null and Pantone "P1" gives "P1", while LDCode "L1" gives "L1"
            // whatever Pantone holds.
            get { return !LDCode.IsNull() ? LDCode : Pantone; }
        }
        [Field]
        public int DropId { get; set; }
        [Field]
        public int ProcessTypeId { get; set; }

        /// <summary>
        /// Keeps the same type argument as its outer class, so a list row has every mapped column
        /// of the entity plus the display fields below.
        /// </summary>
        public class ForList : BaseIpoFabricItem<TIpoFabricItem>
        {
            [PropertyInfo(Name = "Work Type")]
            public string WorkTypeName
            {
                // Unknown gives an empty string; any other value is resolved through the shared
                // EnumHelper singleton to that member's FieldInfoAttribute, and its Name is
                // returned.
                get { return WorkType != WorkTypes.Unknown ? Singleton<EnumHelper<WorkTypes, FieldInfoAttribute>>.Inst.GetAttribute(WorkType).Name : string.Empty; }
            }

            [PropertyInfo(Name = "Season")]
            public string SeasonCode { get; set; }
            [PropertyInfo(Name = "Drop")]
            public string DropName { get; set; }
            [PropertyInfo(Name = "Process Type")]
            public string ProcessTypeName { get; set; }

            public string PartnerName { get; set; }
            [PropertyInfo(Name = "Order# Internal")]
            public string OrderInternalCode { get; set; }
            [PropertyInfo(Name = "SKU#")]
            public string SkuNo { get; set; }
            [PropertyInfo(Name = "Style# Internal")]
            public string StyleNoInternal { get; set; }
            public string StyleName { get; set; }

            public int ColorId { get; set; }

            public int StyleCategoryId { get; set; }
            [PropertyInfo(Name = "Style Color")]
            public string ColorCode { get; set; }
            [PropertyInfo(Name = "Product Type")]
            public string StyleCategoryName { get; set; }

            [PropertyInfo(Name = "Unit")]
            public string UnitName { get; set; }
            [PropertyInfo(Name = "Fabric Color")]
            public string FabricColorCode { get; set; }
            [PropertyInfo(Name = "Fabric Group")]
            public string GroupFabricTypeName { get; set; }

            [PropertyInfo(Name = "Fabric Type")]
            public string FabricTypeName { get; set; }
            [PropertyInfo(Name = "Supplier")]
            public string SupplierPartnerName { get; set; }
            [PropertyInfo(Name = "Customer")]
            public string CustomerPartnerName { get; set; }

            [PropertyInfo(Name = "PO Type")]
            public string IPOReasonName { get; set; }
            [PropertyInfo(Name = "Cancel Reason")]
            public string IPOCancellationName { get; set; }

            [PropertyInfo(Name = "PO Status")]
            public string IPOFabricStatusName
            {
                // The enum's default (zero) value counts as no status and shows as empty, rather
                // than being looked up.
                get { return IPOFabricStatus != default(IpoStatus) ? Singleton<EnumHelper<IpoStatus, FieldInfoAttribute>>.Inst.GetAttribute(IPOFabricStatus).Name : string.Empty; }
            }
          
            [PropertyInfo(Name = "CS Ship Mode")]
            public string CSShipModeName {
                // Ship modes read their label from ShippingTypesAttribute, not FieldInfoAttribute,
                // and Unknown shows as empty.
                get { return CSShipMode != ShippingTypes.Unknown ? Singleton<EnumHelper<ShippingTypes, ShippingTypesAttribute>>.Inst.GetAttribute(CSShipMode).Name : string.Empty; }
            }
            [PropertyInfo(Name = "Actual Ship Mode")]
            public string ActualShipModeName { 
                get { return ActualShipMode != ShippingTypes.Unknown ? Singleton<EnumHelper<ShippingTypes, ShippingTypesAttribute>>.Inst.GetAttribute(ActualShipMode).Name : string.Empty; }
            }
            /// <summary>
            /// Serialized through DateConverter rather than the default JSON date format.
            /// </summary>
            [PropertyInfo(Name = "Ship Date")]
            [JsonConverter(typeof(DateConverter))]
            public DateTime? ShipDate { get; set; }
        }
        #endregion
    }
}
