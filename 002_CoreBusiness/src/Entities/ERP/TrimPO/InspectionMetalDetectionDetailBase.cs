/*
 * Generic base entity holding the columns shared by a receiving's per-standard inspection result
 * rows. Each row records the receiving it belongs to and the quality-agreement standard detail it
 * checks. It also stores a nullable pass/fail result, a nullable failed quantity and a fail reason
 * capped at 500 characters.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Newtonsoft.Json;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Business.Entities.CRM.TrimPO;

namespace Core.Business.Entities.ERP.TrimPO
{
    /// <summary>
    /// T is the concrete derived entity itself, handed to MainDb.Entity so inherited operations are
    /// typed to that subclass.
    /// </summary>
    public class InspectionMetalDetectionDetailBase<T> : MainDb.Entity<T>
       where T : ModelBase, new()
    {
        /// <summary>
        /// IPOTrimMasterGroupReceivingId
        /// </summary> 
        [Field()]
        public int IPOTrimMasterGroupReceivingId { get; set; }

        /// <summary>
        /// TrimQualityAgreementStandardDetailId
        /// </summary> 
        [Field()]
        public int TrimQualityAgreementStandardDetailId { get; set; }

        /// <summary>
        /// FailReason
        /// </summary>
        [Field()]
        [ValidatorLength(Max = 500)]
        public string FailReason { get; set; }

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
        /// Name carries PropertyInfo instead of Field, so it is not declared as a column; the metal
        /// detection and testing printing data sources fill it from a joined inspection detail.
        /// </summary>
        [PropertyInfo()]
        public string Name { get; set; }


    }
}
