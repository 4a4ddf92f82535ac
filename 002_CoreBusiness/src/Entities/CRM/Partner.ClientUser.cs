/*
 * Maps the rows of [CRM.Partners.Users], each linking one partner to one user with a kind of
 * responsibility, and loads all links of a partner with a single filtered select.
 */
using Core.Attributes;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.DataBase.Services;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Core.Business.Entities.CRM
{
    public partial class Partner
    {
        [TableInfo(TableName = "[CRM.Partners.Users]")]
        public class User : MainDb.Entity<User>
        {
            /// <summary>
            /// The responsibility kind is stored as a byte in declaration order: All = 0 is the
            /// placeholder label shown first, then Manage, Debt and Found are 1, 2 and 3.
            /// Reordering the members would change the meaning of stored rows.
            /// </summary>
            public enum Type : byte
            {
                [FieldInfo(Name = "-- Phụ trách --")]
                All,
                [FieldInfo(Name = "Phụ trách quản lý")]
                Manage,
                [FieldInfo(Name = "Phụ trách công nợ")]
                Debt,
                [FieldInfo(Name = "Marketing")]
                Found
            }
            /// <summary>
            /// Selects every link row whose PartnerId equals the argument, so a partner handled by
            /// several users gets one entry per user and kind.
            /// </summary>
            public static List<User> GetByPartnerId(int partnerId)
            {
                return Inst.SelectToList(pu => pu.PartnerId == partnerId);
            }
            /// <summary>
            /// PartnerUserId is the identity key, so the database assigns it on insert.
            /// </summary>
            [Field(IsIdentity = true, IsKey = true)]
            public int PartnerUserId { get; set; }
            [Field]
            public int PartnerId { get; set; }
            [Field]
            public int UserId { get; set; }
            /// <summary>
            /// PartnerUserType is persisted as the byte value of the Type enum above.
            /// </summary>
            [Field]
            public Type PartnerUserType { get; set; }
        }
    }
}
