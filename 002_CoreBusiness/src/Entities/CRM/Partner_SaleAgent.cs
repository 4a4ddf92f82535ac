/*
 * Maps sale agents in [CRM.Partners.SaleAgents]. Each agent ties a partner to one of its contacts,
 * with a commission and a term. The contact code, location, country, email, phones, address and
 * term name are PropertyInfo display values, while the ids, company, commission, contact name and
 * position, version and company id are stored fields.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using System;

namespace Core.Business.Entities.CRM
{
    public partial class Partner
    {
        [TableInfo(TableName = "[CRM.Partners.SaleAgents]", Name = "Sale Agent")]
        public class SaleAgent : MainDb.EntityAuthor<SaleAgent>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
        {
            [DataValueField0, FieldIdentity]
            public int SaleAgentId { get; set; }
            /// <summary>
            /// An agent needs both a real partner and a real contact, so 0 is rejected for each.
            /// </summary>
            [Field(Name = "Partner", TypeRef = typeof(Partner))]
            [ValidatorDenyValue0]
            public int PartnerId { get; set; }
            [Field(Name = "Contact", TypeRef = typeof(Contact))]
            [ValidatorDenyValue0]
            public int ContactId { get; set; }
            [PropertyInfo(Name = "Contact#")]
            public string ContactCode { get; set; }
            [PropertyInfo(Name = "Location")]
            public string Location { get; set; }
            /// <summary>
            /// NationalityId and NationalityName share the Country label. One holds the id and the
            /// other the display text.
            /// </summary>
            [PropertyInfo(Name = "Country")]
            public int NationalityId { get; set; }
            [PropertyInfo(Name = "Country")]
            public string NationalityName { get; set; }
            [PropertyInfo(Name = "Email")]
            public string Email { get; set; }
            [PropertyInfo(Name = "Phone")]
            public string Phones { get; set; }
            [PropertyInfo(Name = "Address")]
            public string Address { get; set; }
            /// <summary>
            /// Company is a free-text column, separate from the integer CompanyId that
            /// ICompanyValidate works with.
            /// </summary>
            [Field(Name = "Company")]
            public string Company { get; set; }
            /// <summary>
            /// Commission is nullable yet required. GreaterEqual with Min 0 allows 0 and rejects
            /// negative amounts.
            /// </summary>
            [Field(Name = "Commission")]
            [ValidatorRequire]
            [ValidatorRange(RangeType.GreaterEqual, Min = 0)]
            public decimal? Commission { get; set; }
            [FieldSearch(Name = "Contact Name")]
            [ValidatorRequire]
            public string ContactName { get; set; }
            [Field(Name = "Contact Position")]
            public string ContactPosition { get; set; }
            /// <summary>
            /// The term must reference a SaleAgentTerm, and 0 is rejected. SaleAgentTermName
            /// carries its display text.
            /// </summary>
            [Field(Name = "SaleAgent Term", TypeRef = typeof(SaleAgentTerm))]
            [ValidatorDenyValue0]
            public int SaleAgentTermId { get; set; }
            [PropertyInfo(Name = "Term")]
            public string SaleAgentTermName { get; set; }
            
            [Field]
            public int Version { get; set; }
            [Field]
            public int CompanyId { get; set; }

            /// <summary>
            /// Key and Name adapt the agent to IModel&lt;int&gt; and IEntityForLogShowName, so logs
            /// show the contact name.
            /// </summary>
            [JsonIgnore]
            public int Key { get => SaleAgentId; set => SaleAgentId = value; }
            public string Name => ContactName;
        }
    }
}
