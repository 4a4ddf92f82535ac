/*
 * Maps an IPO reason with its code, name, type, activation flag, company and version. It also
 * derives a display name for the type and a Name exposed through IEntityForLogShowName. DataSource
 * lists the reasons of one type through the ForCompany base.
 */
using System;
using Core.Attributes;
using Core.Attributes.Validators;
//using Core.Business.Entities.Common;
//using Core.Business.Entities.SSO;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Exceptions;
//using Core.Helper;
using Core.Utility;
using Core.Utility.Json;
using Core.Web.WebBase.HtmlBuilders;
//using MainDb.Mapping;
using Newtonsoft.Json;
//using ICompanyValidate = Core.Business.Entities.Common.ICompanyValidate;

namespace Core.Business.Entities.ERP.IPO
{
    [TableInfo(TableName = "[ERP.IPO.Reasons]", NeedValidateDelete = false, Name = nameof(IpoReason))]
    public class IpoReason : MainDb.EntityAuthor<IpoReason>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
    {
        #region Fields
        [FieldIdentity, DataValueField0]
        public int IPOReasonId { get; set; }
        [FieldSearch(Name = "Reason Code"), ValidatorRequire]
        public string ReasonCode { get; set; }
        [FieldSearch(Name = "Reason Name"), ValidatorRequire, DataTextField("Reason")]
        public string ReasonName { get; set; }
        [Field(Name = "Activated")]
        public bool Activated { get; set; }
        /// <summary>
        /// ValidatorDenyValue0 rejects the enum value 0, so a reason type must be chosen.
        /// </summary>
        [Field(Name = "Reason Type"), ValidatorDenyValue0]
        public IpoReasonType ReasonType { get; set; }
        [PropertyInfo(Name = "Reason Type")]
        public string ReasonTypeName => EnumHelper<IpoReasonType, FieldInfoAttribute>.Inst.GetAttribute(this.ReasonType)?.Name;
        [Field]
        public int CompanyId { get; set; }
        [Field]
        public int Version { get; set; }
        [JsonIgnore]
        public int Key
        {
            get
            {
                return this.IPOReasonId;
            }
            set
            {
                this.IPOReasonId = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// JsonIgnore keeps Name out of the serialized form; it only returns ReasonName.
        /// </summary>
        [JsonIgnore]
        public string Name
        {
            get
            {
                return ReasonName;
            }
        }
        #endregion

        #region DataSource
        public class DataSource : Services.DataSourceAuto<IpoReason>.ForCompany
        {
            /// <summary>
            /// Defaults to AddMore, so a DataSource created without setting ReasonType lists only
            /// AddMore reasons.
            /// </summary>
            [Services.Where.Equal]
            public IpoReasonType ReasonType { get; set; } = IpoReasonType.AddMore;
        }
        #endregion
    }
}
