/*
 * Describes a company holiday or day off as a row of the [Core.Holidays] table, with a required
 * name and date and length limits on the name and the two colours. Key exposes HolidayId for the
 * IModel contract, and the nested DataSource narrows company-scoped queries to rows whose Year and
 * Month equal the values set on it.
 */
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Attributes.Validators;
using Newtonsoft.Json;
using System;

namespace Core.Business.Entities
{
    /// <summary>
    /// Ngày lễ, ngày công ty nghỉ
    /// </summary>
    [TableInfo(TableName = "[Core.Holidays]", Name = "Holiday", NeedValidateDelete = true)]
    public class Holiday : MainDb.EntityAuthor<Holiday>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
    {
        [FieldIdentity]
        public int HolidayId { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field(Name = "Name")]
        [ValidatorRequire]
        [ValidatorLength(Max = 400)]
        public string Name { get; set; }

        [Field]
        public int Year { get; set; }

        [Field]
        public int Month { get; set; }

        [Field(Name = "Ngày")]
        [ValidatorRequire]
        public DateTime? Date { get; set; }

        [Field(Name = "Màu nền")]
        [ValidatorLength(Max = 20)]
        public string BackgroundColor { get; set; }

        [Field(Name = "Màu viền")]
        [ValidatorLength(Max = 20)]
        public string BorderColor { get; set; }

        [Field]
        public int Version { get; set; }

        #region Override IModel<int>
        /// <summary>
        /// Hidden from JSON because it only mirrors HolidayId, which is already serialized as its
        /// own public property.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        public int Key
        {
            get
            {
                return HolidayId;
            }
            set
            {
                HolidayId = value;
            }
        }
        #endregion

        public class DataSource : DataSourceAuto<Holiday>.ForCompany
        {
            /// <summary>
            /// Year and Month filter with equality against the stored Year and Month columns, not
            /// against Date.
            /// </summary>
            [Where.Equal()]
            public int Year { get; set; }
            [Where.Equal()]
            public int Month { get; set; }
        }
    }
}
