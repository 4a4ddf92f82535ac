/*
 * Send command record: scheduled and actual send dates, send and failure counts, success and
 * cancel flags, the target object, a JSON type and the exception text, saved through SaveResult.
 */
using Core.Business.Entities.Acc.Enum;
using System;

namespace Core.Business.Entities.Send
{
    public interface ISendCmd : ICompanyValidate
    {
        DateTime? DateNeedSend { get; set; }
        DateTime? DateSend { get; set; }
        int TotalSend { get; set; }
        int TotalFail { get; set; }
        bool SendOk { get; set; }
        bool Cancel { get; set; }
        string TypeJson { get; set; }
        int ObjectId { get; set; }
        ObjectType ObjectType { get; set; }
        string Exception { get; set; }
        void SaveResult();
    }
}
