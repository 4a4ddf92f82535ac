/*
 * Maps one quality agreement row for the data layer: a named, coded agreement that is scoped to a
 * company and versioned. Standard rows point back to it through QualityAgreementId.
 */
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using System;
using Core.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using Core.Business.Services;
using Core.Business.Entities.ERP;
using Newtonsoft.Json;
using Core.Attributes.Validators;

namespace Core.Business.Entities.CRM
{
    [TableInfo(TableName = "[CRM.QualityAgreements]", Name = "Quality Agreement")]
    public class QualityAgreement : MainDb.EntityAuthor<QualityAgreement>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
    {
        [FieldIdentity()]
        [DataValueField0()]
        public int QualityAgreementId { get; set; }

        [FieldSearch(Name = "Name")]
        [ValidatorRequire]
        [ValidatorLength(Max = 300)]
        [DataTextField("Quality Agreement")]
        public string QualityAgreementName { get; set; }

        [FieldSearch(Name = "Code")]
        [ValidatorRequire]
        [ValidatorLength(Max = 100)]
        public string QualityAgreementCode { get; set; }

        [Field(Name = "Activated")]
        public bool Activated { get; set; }

        [Field()]
        public int CompanyId { get; set; }

        [Field()]
        public int Version { get; set; }

        #region Interface

        /// <summary>
        /// Key and Name adapt the id and the name to IModel and to the log display contract. Both
        /// are JsonIgnore, so they are not serialized next to the fields they mirror.
        /// </summary>
        [JsonIgnore]
        public int Key { get => QualityAgreementId; set => QualityAgreementId = value; }

        [JsonIgnore]
        public string Name => QualityAgreementName;


        #endregion
    }
}
