/*
 * Generic base entity for a receiving's physical or quality test result rows. Each row stores the
 * receiving, the inspection matrix detail and the quality-agreement standard detail it relates to.
 * It also holds nullable check flags, one of them for a gray-scale check, plus a result, a failed
 * quantity and a reason of at most 500 characters. The stored inspection type is turned into
 * display text by a computed property that reads the enum member's FieldInfoAttribute.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Newtonsoft.Json;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Business.Entities.CRM.TrimPO;

namespace Core.Business.Entities.ERP.TrimPO
{
    public class InspectionPhysicalDetailBase<T> : MainDb.Entity<T>
       where T : ModelBase, new()
    {
      
        /// <summary>
        /// IPOTrimMasterGroupReceivingId
        /// </summary> 
        [Field()]
        public int IPOTrimMasterGroupReceivingId { get; set; }

        /// <summary>
        /// TrimInspectionMatrixDetailId
        /// </summary> 
        [Field()]
        public int TrimInspectionMatrixDetailId { get; set; }
 
        /// <summary>
        /// TrimQualityAgreementStandardDetailId
        /// </summary> 
        [Field()]
        public int TrimQualityAgreementStandardDetailId { get; set; }

        /// <summary>
        /// IsCheck
        /// </summary> 
        [Field()]
        public bool? IsCheck { get; set; }

        /// <summary>
        /// IsCheckByGrayScale
        /// </summary>
        [Field()]
        public bool? IsCheckByGrayScale { get; set; }

        /// <summary>
        /// Result
        /// </summary>
        [Field()]
        public bool? Result { get; set; }

        /// <summary>
        /// FailQty
        /// </summary>
        [Field()]
        public decimal? FailQty { get; set; }

        /// <summary>
        /// FailReason
        /// </summary>
        [Field()]
        [ValidatorLength(Max = 500)]
        public string FailReason { get; set; }

        /// <summary>
        /// Stored column that drives TrimInspectionTypeName below.
        /// </summary>
        [Field()]
        public Enums.ERP.TrimInspectionType TrimInspectionType { get; set; }
        /// <summary>
        /// Display-only property with no setter, computed on each read.
        /// </summary>
        [PropertyInfo(Name = "Inspection Name")]
        public string TrimInspectionTypeName
        {
            get
            {
                // Unknown short-circuits to an empty string without an attribute lookup. Any other
                // value goes through the shared EnumHelper singleton, which reads that enum
                // member's FieldInfoAttribute and returns its Name.
                return this.TrimInspectionType != Enums.ERP.TrimInspectionType.Unknown ? Utility.Singleton<Utility.EnumHelper<Enums.ERP.TrimInspectionType, FieldInfoAttribute>>.Inst.GetAttribute(this.TrimInspectionType).Name : string.Empty;
            }
        }


    }
}
