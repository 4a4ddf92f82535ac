/*
 * Wraps the stored procedures that count, page and look up partners. The instance GetTotal
 * overloads count a company's partners either overall or for a given day, and GetTotalToday feeds
 * today's date parts into the dated count. The static methods go through Inst: GetData and
 * GetDataCount take the same filters in the same order, so a page and its total match. GetData
 * also passes language, paging and sort values, which the count leaves out.
 */
using Core.Business.Entities.CRM;
//using Core.Business.Entities.CRM.ValueObjects;
using Core.DataBase.ADOProvider;
using System;
using System.Collections.Generic;
namespace Core.Business.Entities.CRM
{
    public partial class Partner
    {
        /// <summary>
        /// Db derives from MainDb.Entity&lt;Db&gt; only to reach the query helpers. The GetTotal
        /// methods are instance members, while the rest are static and call through Inst.
        /// </summary>
        public class Db : MainDb.Entity<Db>
        {
            public int GetTotal(int companyId)
            {
                return SelectFirstValue<int>("sp_CRM_Partners_GetTotal", companyId);
            }

            /// <summary>
            /// The date is passed as separate day, month and year integers rather than a DateTime.
            /// </summary>
            public int GetTotal(int companyId, int day, int month, int year)
            {
                return SelectFirstValue<int>("sp_CRM_Partners_GetTotalInDate", companyId, day, month, year);
            }

            public int GetTotalToday(int companyId)
            {
                // Reads DateTime.Today, which is local time, and passes its day, month and year as
                // separate values to the dated count.
                return GetTotal(companyId, DateTime.Today.Day, DateTime.Today.Month, DateTime.Today.Year);
            }

            #region 2019-08-22
            /// <summary>
            /// The arguments are positional and must stay in the procedure's parameter order. T
            /// selects the row shape, for example Partner or PartnerInputItem. Start and Length
            /// choose the page, and FieldOrder and Dir choose the sort.
            /// </summary>
            public static List<T> GetData<T>(int companyId, string name, int userIdForFind, User.Type partnerUserType, int sourceId, int groupId, int typeId, bool? isCustomer, bool? isSupplier, int nationalityId, int languageId, int qualityAgreementId, int enterpriseSizeId, int Start, int Length, string FieldOrder, string Dir, bool Activated) where T : new()
            {
                return Inst.ExeStoreToList<T>(
                    "sp_CRM_Partners_GetData",
                    companyId,
                    name,
                    userIdForFind,
                    partnerUserType,
                    sourceId,
                    groupId,
                    typeId,
                    isCustomer,
                    isSupplier,
                    nationalityId,
                    languageId,
                    qualityAgreementId,
                    enterpriseSizeId,
                    Start,
                    Length,
                    FieldOrder,
                    Dir,
                    Activated);
            }

            /// <summary>
            /// No language, Start, Length, FieldOrder or Dir is passed, so the count covers every
            /// row that matches the filters, not one page. This is the total that pairs with
            /// GetData.
            /// </summary>
            public static int GetDataCount(int companyId, string name, int userIdForFind, User.Type partnerUserType, int sourceId, int groupId, int typeId, bool? isCustomer, bool? isSupplier, int nationalityId, int qualityAgreementId, int enterpriseSizeId, bool Activated)
            {
                return Inst.SelectFirstValue<int>(
                    "sp_CRM_Partners_GetData_Count",
                    companyId,
                    name,
                    userIdForFind,
                    partnerUserType,
                    sourceId,
                    groupId,
                    typeId,
                    isCustomer,
                    isSupplier,
                    nationalityId,
                    qualityAgreementId,
                    enterpriseSizeId,
                    Activated
                    );
            }
            #endregion

            #region Phone
            /// <summary>
            /// Unlike PartnerInfo.Get, which returns the API shape, this maps the first row of
            /// sp_CRM_Partners_GetByPhone onto a full Partner.
            /// </summary>
            public static Partner GetByPhone(string phone)
            {
                return Inst.ExeStoreToFirst<Partner>("sp_CRM_Partners_GetByPhone", phone);
            }
            #endregion
        }
    }
}
