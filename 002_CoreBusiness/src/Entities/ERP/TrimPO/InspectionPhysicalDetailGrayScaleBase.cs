/*
 * Generic base entity for one gray-scale reading taken during a receiving inspection. It stores
 * the gray scale used, the checked quantity, a result and a note of at most 500 characters. It
 * also stores the inspection type and the quality-agreement standard detail. On top of the columns
 * it exposes KeyForeign as an alias for the receiving id, two undecorated row helpers and an
 * IsEmpty test for blank rows.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Newtonsoft.Json;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Business.Enums.ERP;
using Core.Extensions;

namespace Core.Business.Entities.ERP.TrimPO
{
    public class InspectionPhysicalDetailGrayScaleBase<T> : MainDb.Entity<T>
       where T : ModelBase, new()
    {
        /// <summary>
        /// IPOTrimMasterGroupReceivingId
        /// </summary> 
        [Field()]
        public int IPOTrimMasterGroupReceivingId { get; set; }


        /// <summary>
        /// GrayScaleId
        /// </summary> 
        [Field()]
        public int GrayScaleId { get; set; }

        /// <summary>
        /// Result
        /// </summary>
        [Field()]
        public bool? Result { get; set; }

        /// <summary>
        /// CheckQty
        /// </summary>
        [Field()]
        public decimal? CheckQty { get; set; }


        /// <summary>
        /// TrimInspectionType
        /// </summary>
        [Field()]
        public TrimInspectionType TrimInspectionType { get; set; }

        /// <summary>
        /// Note
        /// </summary>
        [Field()]
        [ValidatorLength(Max = 500)]
        public string Note { get; set; }


        /// <summary>
        /// TrimQualityAgreementStandardDetailId
        /// </summary> 
        [Field()]
        public int TrimQualityAgreementStandardDetailId { get; set; }

        /// <summary>
        /// Not declared as a column; the derived data sources fill it from a left join to
        /// GrayScale.
        /// </summary>
        [PropertyInfo()]
        public string GrayScaleName { get; set; }


        /// <summary>
        /// KeyForeign reads and writes IPOTrimMasterGroupReceivingId, so setting it reassigns the
        /// row to another receiving.
        /// </summary>
        public int KeyForeign { get { return this.IPOTrimMasterGroupReceivingId; } set { this.IPOTrimMasterGroupReceivingId = value; } }
        /// <summary>
        /// Stt and Editted carry no Field attribute, so they are not declared as columns.
        /// </summary>
        public int Stt { get; set; }
        public bool Editted { get; set; }

        public bool IsEmpty
        {
            get
            {
                // A row is empty when Note passes the IsNull extension and CheckQty is null.
                // GrayScaleId, Result and TrimInspectionType are not consulted, so a row with only
                // a result chosen still counts as empty.
                return this.Note.IsNull() && this.CheckQty == null;

            }
        }
    }
}
