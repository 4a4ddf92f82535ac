/*
 * Holds the columns shared by outgoing message records such as SMS: schedule and send times,
 * counters, outcome flags, creator, linked object and exception text. SaveResult writes back only
 * the outcome after a send. The nested Source reads rows of TSend's table through sp_Send_GetData,
 * passing the table name so one procedure serves every subclass. Sms adds its table, identity key,
 * message and phone.
 */
using System;
using System.Collections.Generic;
using Core.Business.Entities.Acc.Enum;
using Core.DataBase.ADOProvider.Attributes;

namespace Core.Business.Entities.Send
{
    public abstract class Send<TSend> : MainDb.Entity<TSend>, ISendCmd, ICompanyValidate where TSend : DataBase.ADOProvider.ModelBase, ISendCmd, new()
    {
        [Field] public int CompanyId { get; set; }

        [Field] public DateTime? DateNeedSend { get; set; }

        [Field] public DateTime? DateSend { get; set; }

        [Field] public int TotalSend { get; set; }

        [Field] public int TotalFail { get; set; }

        [Field] public bool SendOk { get; set; }

        [Field] public bool Cancel { get; set; }

        [Field] public int CreatedByUserId { get; set; }

        [Field] public string TypeJson { get; set; }

        [Field] public int ObjectId { get; set; }

        [Field] public ObjectType ObjectType { get; set; }

        [Field] public string Exception { get; set; }

        public void SaveResult()
        {
            // Writes only these five columns, so the other stored values are left as they are.
            Update(nameof(SendOk), nameof(Cancel), nameof(Exception), nameof(TotalSend), nameof(TotalFail));
        }

        /// <summary>
        /// Set to the local time at construction, before any database read replaces it.
        /// </summary>
        [Field] public DateTime? CreatedDate { get; set; } = DateTime.Now;

        public class Source : MainDb.Entity<Source>, ISourceSend<TSend>
        {
            public List<TSend> GetData()
            {
                // Table name comes from TSend's TableInfo, e.g. [Send.Sms] for Sms.
                var tbName = DataBase.ADOProvider.ModelBase<TSend>.Inst.GetTableName();
                return ExeStoreToList<TSend>("sp_Send_GetData", tbName);
            }
        }
    }

    [TableInfo(TableName = "[Send.Sms]")]
    public class Sms : Send<Sms>
    {
        /// <summary>
        /// Subclasses declare their own identity key; the base declares none.
        /// </summary>
        [Field(IsIdentity = true, IsKey = true)]
        public int SmsId { get; set; }

        [Field] public string Message { get; set; }
        [Field] public string ToPhone { get; set; }
    }
}
