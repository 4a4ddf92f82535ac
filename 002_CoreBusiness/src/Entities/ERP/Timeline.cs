/*
 * Maps rows of the ERP timelines table, where each row is a dated entry for a company with an
 * icon, color, title, description and JSON payload, attached to one object by ObjectId and
 * ObjectType. DateString and Time format the stored Date for display. The nested Db class reads
 * entries through the stored procedure sp_ERP_Timelines_GetTop.
 */
using System;
using System.Collections.Generic;
using Core.Attributes;
using Core.Business.Entities.Acc.Enum;
using Core.Business.Services;
using Core.DataBase.ADOProvider.Attributes;

namespace Core.Business.Entities.ERP
{
    [TableInfo(TableName = "[ERP.Timelines]")]
    public class Timeline : MainDb.Entity<Timeline>, ICompanyValidate
    {
        [FieldIdentity] public int TimelineId { get; set; }

        [Field] public int CompanyId { get; set; }

        [Field] public DateTime? Date { get; set; }

        /// <summary>
        /// Day first with two-digit day and month; null when Date is null.
        /// </summary>
        public string DateString => Date?.ToString("dd/MM/yyyy");

        /// <summary>
        /// 24-hour hours and minutes of Date; null when Date is null.
        /// </summary>
        public string Time => Date?.ToString("HH:mm");

        [Field] public string Icon { get; set; }

        [Field] public string Color { get; set; }

        [Field] public string Module { get; set; }

        [Field] public string JsMethod { get; set; }

        [Field] public int UserId { get; set; }

        /// <summary>
        /// Has no Field attribute, unlike its neighbours.
        /// </summary>
        public string UserName { get; set; }

        [Field] public string Title { get; set; }

        [Field] public string Description { get; set; }

        [Field] public string Json { get; set; }

        [Field] public int ObjectId { get; set; }

        [Field] public ObjectType ObjectType { get; set; }

        public class Db : MainDb.Entity<Db>
        {
            /// <summary>
            /// Passes its five arguments in this order to sp_ERP_Timelines_GetTop and maps each
            /// returned row to a Timeline; how top and timelineId narrow the result is decided
            /// inside that procedure.
            /// </summary>
            public static List<Timeline> Get(int companyId, int objectId, ObjectType objectType, int top, int timelineId)
            {
                return Inst.ExeStoreToList<Timeline>("sp_ERP_Timelines_GetTop", companyId, objectId, objectType, top, timelineId);
            }
        }
    }
}
