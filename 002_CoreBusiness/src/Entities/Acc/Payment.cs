/*
 * Payment voucher entity mapped to [Acc.Invoices.Payments], built on AccBase. Voucher code,
 * description and beneficiary are required, and the code is searchable.
 */
using Core.Attributes.Validators;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;

namespace Core.Business.Entities.Acc;


[TableInfo(TableName = "[Acc.Invoices.Payments]", Name = "Payments", NeedValidateDelete = true)]
[ColumnForeignKey(ColumnName = "AccountId_In")]
[ColumnForeignKey(ColumnName = "AccountId_Out")]
public class Payment : AccBase<Payment>, IModel<int>, IEntityForLogShowName
{
    [FieldIdentity]
    [DataValueField0]
    public int PaymentVoucherId { get; set; }

    [FieldSearch(Name = "Payment#")]
    [ValidatorRequire]
    [ValidatorLength(Max = 100)]
    public string PaymentVoucherCode { get; set; }

    [Field(Name = "Nội dung")]
    [ValidatorLength(Max = 500)][ValidatorRequire]
    public string Description { get; set; }

    [Field(Name = "Người nhận tiền")]
    [ValidatorRequire]
    public string Beneficiary { get; set; }

    /// <summary>
    /// Key and Name map the generic id and display name onto the voucher id and code; JsonIgnore
    /// keeps them out of serialized output.
    /// </summary>
    [JsonIgnore]
    public int Key { get => PaymentVoucherId; set => PaymentVoucherId = value; }

    [JsonIgnore]
    public string Name { get => PaymentVoucherCode; }
}
