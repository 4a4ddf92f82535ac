/*
 * Builds sequential document codes per company and document module from counters kept in the main
 * database. Both GetCode overloads and GetIdentityNumber read the current counter row through the
 * nested Db class, which calls stored procedures, and use the stored value plus one, or 1 when no
 * row exists. A code joins an optional module prefix from DocumentModuleAttribute, an optional
 * formatted date and the zero-padded number; none of these methods writes the counter back.
 */
using static Core.Business.MainDb;
using Core.DataBase.ADOProvider.Attributes;
using System;
using Core.Utility;
using Core.Business.Entities.Acc.Enum;
using Core.Extensions;

namespace Core.Business.Entities
{
    /// <summary>
    /// Combile identity of all Db -> use SP to control in main database
    /// </summary>
    [TableInfo(TableName = "[Core.Indentities]")]
    public class Identity : Entity<Identity>
    {
        /// <summary>
        /// Fixed lookup date used when a counter is not kept per day, so all such calls share one
        /// row.
        /// </summary>
        public static readonly DateTime Date = new DateTime(2023, 10, 10);

        [FieldIdentity]
        public int IdentityId { get; set; }

        /// <summary>
        /// Admin = -1
        /// </summary>
        [Field]
        public int CompanyId { get; set; }

        [Field]
        public DocumentModule EntityType { get; set; }

        [Field]
        public int CurrentValue { get; set; }

        /// <summary>
        /// Tự tăng hàng ngày, 2507 là 25/07/2025
        /// </summary>
        [Field]
        public string EntityValue { get; set; }

        public static string GetCode(int companyId, DocumentModule module, DateTime date, string entityValue, string dateFormat = "ddMMyy", int padLeft = 0)
        {
            var item = EnumHelper<DocumentModule, DocumentModuleAttribute>.Inst.GetAttribute(module);

            // When dateFormat is empty the lookup uses the fixed Date instead of the given date,
            // so the counter is not keyed by day.
            var ent = Db.Get(companyId, module, dateFormat.IsNull() ? Date : date, entityValue);

            var curent = ent == null ? 1 : ent.CurrentValue + 1;

            var stCurrent = curent.ToString().PadLeft(padLeft, '0');

            if (item.Prefix.IsNull())
            {
                return dateFormat.IsNull() ? $"{stCurrent}" : $"{date.ToString(dateFormat)}-{stCurrent}";
            }

            // Example: CurrentValue 6, padLeft 3, dateFormat ddMMyy, date 25 July 2025 and prefix
            // P give P-250725-007.
            return dateFormat.IsNull() ? $"{item.Prefix}-{stCurrent}" : $"{item.Prefix}-{date.ToString(dateFormat)}-{stCurrent}";
        }

        public static string GetCode(int companyId, DocumentModule module, int padLeft = 3, string separate = "-")
        {
            var item = EnumHelper<DocumentModule, DocumentModuleAttribute>.Inst.GetAttribute(module);

            // Always keyed on the fixed Date and an empty entity value, so this overload yields
            // one running number per company and module; CurrentValue 41 with prefix P returns
            // P-042.
            var cur = GetIdentityNumber(companyId, module, Date, string.Empty);

            string curentValue = cur.ToString().PadLeft(padLeft, '0');

            if (item.Prefix.IsNull())
            {
                return curentValue;
            }

            return $"{item.Prefix}{separate}{curentValue}";
        }

        public static int GetIdentityNumber(int companyId, DocumentModule module, DateTime date, string entityValue)
        {
            var ent = Db.Get(companyId, module, date, entityValue);

            if (ent != null)
            {
                return ent.CurrentValue + 1;
            }

            return 1;
        }

        public class Db : Entity<Db>
        {
            public static Identity Get(int companyId, DocumentModule module, DateTime date)
            {
                // Passing date.Date strips the time part, so any moment of the same day looks up
                // the same row.
                return Inst.ExeStoreToFirst<Identity>("sp_Core_Indentities_Get", companyId, module, date.Date);
            }

            public static Identity Get(int companyId, DocumentModule module, DateTime date, string entityValue)
            {
                return Inst.ExeStoreToFirst<Identity>("sp_Core_Indentities_Get_2", companyId, module, date.Date, entityValue);
            }
        }
    }
}
