/*
 * One row of the [CRM.ContactInCharges] table: a named contact-in-charge kept per company through
 * CompanyId, whose Key reads and writes ContactInChargeId, so code working through IModel<int>
 * gets and sets the same id.
 */
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Newtonsoft.Json;

namespace Core.Business.Entities.CRM
{
    /// <summary>
    /// Who is in charge of a partner contact (Partner.Contact.ContactInChargeId).
    /// </summary>
    [TableInfo(TableName = "[CRM.ContactInCharges]", Name = "Contact In Charge")]
    public class ContactInCharge : MainDb.Entity<ContactInCharge>, IModel<int>, ICompanyValidate
    {
        [FieldIdentity]
        public int ContactInChargeId { get; set; }

        [Field(Name = "Name")]
        public string Name { get; set; }

        [Field]
        public int CompanyId { get; set; }

        /// <summary>
        /// JsonIgnore keeps Key out of JSON, where it would only repeat ContactInChargeId; setting
        /// Key overwrites that id.
        /// </summary>
        [JsonIgnore]
        public int Key
        {
            get => ContactInChargeId;
            set => ContactInChargeId = value;
        }
    }
}
