/*
 * Customer review record: a date for each of sent, rejected, approved and canceled, plus the
 * current customer state and a note.
 */
using System;

namespace Core.Business.Entities.ERP.PO
{
    public interface ICustomerAuditable
    {
        DateTime? SentCustomerDate { get; set; }
        DateTime? CustomerRejectedDate { get; set; }
        DateTime? CustomerApprovedDate { get; set; }
        DateTime? CustomerCanceledDate { get; set; }
        PurchaseOrder.Style.CustomerState CustomerStatus { get; set; }
        string CustomerNote { get; set; }
    }
}
