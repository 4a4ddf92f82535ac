/*
 * One row of the [CRM.SaleAgentTerms] table: a named sale agent term kept per company through
 * CompanyId, whose Key reads and writes SaleAgentTermId, so code working through IModel<int> gets
 * and sets the same id.
 */
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Newtonsoft.Json;

namespace Core.Business.Entities.CRM
{
    /// <summary>
    /// A term a sale agent works under (Partner.SaleAgent.SaleAgentTermId).
    /// </summary>
    [TableInfo(TableName = "[CRM.SaleAgentTerms]", Name = "SaleAgent Term")]
    public class SaleAgentTerm : MainDb.Entity<SaleAgentTerm>, IModel<int>, ICompanyValidate
    {
        [FieldIdentity]
        public int SaleAgentTermId { get; set; }

        [Field(Name = "Name")]
        public string Name { get; set; }

        [Field]
        public int CompanyId { get; set; }

        /// <summary>
        /// JsonIgnore keeps Key out of JSON, where it would only repeat SaleAgentTermId; setting
        /// Key overwrites that id.
        /// </summary>
        [JsonIgnore]
        public int Key
        {
            get => SaleAgentTermId;
            set => SaleAgentTermId = value;
        }
    }
}
