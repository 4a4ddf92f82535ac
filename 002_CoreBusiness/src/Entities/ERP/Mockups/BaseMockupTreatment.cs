using Core.Attributes.Validators;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System;
using Core.Business.Entities.ERP.PO;

namespace Core.Business.Entities.ERP.Mockups
{
    /// <summary>
    /// Generic base for mockup treatment entities; T is the concrete model type. The Ref properties
    /// below are marked deny-update, so they are read back with the record but never written on
    /// update.
    /// </summary>
    public class BaseMockupTreatment<T> : Entity<T>, IStyleId, IOriginalId
        where T : ModelBase, new()
    {
        #region Columns -------------------
        /// <summary>
        /// N
        /// </summary>
        [FieldIdentity]
        public virtual int MockupTreatmentId { get; set; }
        /// <summary>
        /// N
        /// </summary>
        [Field]
        public int CompanyId { get; set; }
        /// <summary>
        /// N
        /// </summary>
        [Field]
        public int StyleTreatmentStrikeOffId { get; set; }
        /// <summary>
        /// N
        /// </summary>
        [Field]
        public int MockupId { get; set; }
        /// <summary>
        /// N
        /// </summary>
        [Field]
        public string MockupName { get; set; }
        /// <summary>
        /// N
        /// </summary>
        [Field]
        public int StyleId { get; set; }
        /// <summary>
        /// N
        /// </summary>
        [Field]
        [JsonConverter(typeof(Core.Utility.Json.DateTimeNullConverter))]
        public DateTime? MockupApprovedDate { get; set; }
        #endregion - Columns -------------------

        #region Record Details -------------------
        /// <summary>
        /// N
        /// </summary>
        [Field]
        [JsonConverter(typeof(Core.Utility.Json.DateTimeNullConverter))]
        public DateTime? LastModifiedDate { get; set; }

        #endregion - Record Detailss -------------------

        #region PROPERTY FROM DataSource

        #region Related Original
        /// <summary>
        /// Duplicate From StyleId When DynamicSql
        /// </summary>
        [FieldDenyUpdate]
        public int OriginalId { get; set; }
        /// <summary>
        /// Duplicate From MockupId When DynamicSql
        /// </summary>
        [FieldDenyUpdate]
        public int MockupIdRef { get; set; }
        /// <summary>
        /// Duplicate From MockupName When DynamicSql
        /// </summary>
        [FieldDenyUpdate]
        public string MockupNameRef { get; set; }
        #endregion - Related Original

        #endregion - PROPERTY FROM DataSource
    }
}
