/*
 * Gives a narrow view of the [CRM.Partners] table that maps only the partner key and its debt
 * summary, so debt can be read or written through this type without mapping the other partner
 * columns.
 */
using Core.Attributes;
//using Core.Business.Entities.CRM.ValueObjects;
//using Core.Business.Entities.SaleOrders;
//using Core.Business.Entities.Shippings;
//using Core.Business.Entities.ST.Warehouses;
using Core.Business.Enums;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.DataBase.Sql;
using Core.Utility;
using static Core.Business.Entities.CRM.Partner;

namespace Core.Business.Entities.CRM
{
    public partial class Partner
    {
        /// <summary>
        /// Maps the same table as Partner but declares only two fields.
        /// </summary>
        [TableInfo(TableName = "[CRM.Partners]")]
        public class PartnerAndDebt : MainDb.Entity<PartnerAndDebt>
        {
            /// <summary>
            /// PartnerId is the identity column that identifies which partner row the debt belongs
            /// to.
            /// </summary>
            [FieldIdentity]
            public int PartnerId { get; set; }
            /// <summary>
            /// Summary_Debt is nullable, so a partner row without a debt value maps to null rather
            /// than 0.
            /// </summary>
            [Field]
            public decimal? Summary_Debt { get; set; }
        }
    }
}
