/*
 * Maps an outgoing email row in [Send.Emails], adding subject, body and recipient to the members
 * inherited from Send<Email>.
 */
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.Enums;

namespace Core.Business.Entities.Send
{
    [TableInfo(TableName = "[Send.Emails]")]
    public class Email : Send<Email>
    {
        /// <summary>
        /// Uses Field(IsKey, IsIdentity) where the other entities use FieldIdentity.
        /// </summary>
        [Field(IsKey = true, IsIdentity = true)]
        public int EmailId { get; set; }

        [Field]
        public string Subject { get; set; }

        [Field]
        public string Body { get; set; }

        [Field]
        public string ToEmail { get; set; }
    }
}
