/*
 * Defines a slim mapping of [CRM.Partners] for pick lists: its value field is the partner id, and
 * its text field is the code and name joined.
 */
using Core.Attributes;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;

namespace Core.Business.Entities.CRM
{
    public partial class Partner
    {
        [TableInfo(TableName = "[CRM.Partners]")]
        public class PartnerInputItem: MainDb.Entity<PartnerInputItem>, IModel<int>
        {
            [DataValueField0]
            [Field(IsKey = true, IsIdentity = true)]
            public int PartnerId { get; set; }
            [Field]
            public string Name { get; set; }
            [Field]
            public string Code { get; set; }
            [Field]
            public string Phone { get; set; }
            /// <summary>
            /// CodeAndName is computed on each read. For example, Code "P01" and Name "An" give
            /// "P01 - An". A null part concatenates as an empty string, so a null Code gives " -
            /// An".
            /// </summary>
            [DataTextField("Đối tác")]
            public string CodeAndName { get => Code + " - " + Name; }
            /// <summary>
            /// Key mirrors PartnerId to satisfy IModel&lt;int&gt;; it is hidden from JSON so the id
            /// is not serialized twice.
            /// </summary>
            [JsonIgnore]
            public int Key { get => PartnerId; set => PartnerId = value; }
        }
    }
}
