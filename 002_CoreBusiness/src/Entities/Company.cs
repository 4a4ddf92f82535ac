using System.Linq;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Newtonsoft.Json;
using static Core.Business.MainDb;

namespace Core.Business.Entities
{
    /// <summary>
    /// Công ty. A company is reached through its own sub domain; users of that company may log in
    /// with their bare user name there.
    /// </summary>
    [TableInfo(TableName = MainDbTable.Companies, Name = "Company")]
    public class Company : Entity<Company>, IModel<int>
    {
        [FieldIdentity]
        public int CompanyId { get; set; }

        [Field(Name = "Name")]
        public string Name { get; set; }

        /// <summary>
        /// The host name the company's users open, e.g. "acong.example.com".
        /// </summary>
        [Field(Name = "Domain")]
        public string Domain { get; set; }

        /// <summary>
        /// The company part of a login "user@subdomain".
        /// </summary>
        [Field(Name = "Sub Domain")]
        public string SubDomain { get; set; }

        [JsonIgnore]
        public int Key
        {
            get => CompanyId;
            set => CompanyId = value;
        }

        /// <summary>
        /// The sub domain of the company that owns the given host name, or null when no company
        /// has it. A login without "@subdomain" on that host is then read as "user@subdomain".
        /// </summary>
        public static string GetSubDomain(string domain)
        {
            if (string.IsNullOrEmpty(domain))
                return null;

            return Inst.SelectToList(c => c.Domain == domain).FirstOrDefault()?.SubDomain;
        }

        /// <summary>
        /// Settings a company administrator keeps for the company.
        /// </summary>
        public class Config
        {
            public class Item
            {
                /// <summary>
                /// SMTP host; empty means smtp.gmail.com.
                /// </summary>
                public string EmailHost { get; set; }

                public int? EmailPort { get; set; }

                /// <summary>
                /// Display name the mails are sent by.
                /// </summary>
                public string EmailSendBy { get; set; }

                public string EmailCC { get; set; }

                /// <summary>
                /// The account the mails are sent from, and its password.
                /// </summary>
                public string EmailFromId { get; set; }

                public string EmailFromPassword { get; set; }
            }
        }
    }
}
