/*
 * Receipt entity mapped to [Acc.Invoices.Receipts], built on AccBase. Code, description and payer
 * are required, with limits of 100, 500 and 300 characters.
 */
using Core.Attributes.Validators;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Newtonsoft.Json;

namespace Core.Business.Entities.Acc;


///PhieuThu
[TableInfo(TableName = "[Acc.Invoices.Receipts]", Name = "Phiếu thu", NeedValidateDelete = true)]
[ColumnForeignKey(ColumnName = "AccountId_In")]
[ColumnForeignKey(ColumnName = "AccountId_Out")]
public class Receipt : AccBase<Receipt>, IModel<int>, IEntityForLogShowName
{
    [FieldIdentity]
    public int ReceiptId { get; set; }

    [FieldSearch(Name = "Receipt#")]
    [ValidatorLength(Max = 100)]
    [ValidatorRequire]
    public string ReceiptCode { get; set; }

    [Field(Name = "Nội dung")]
    [ValidatorLength(Max = 500)]
    [ValidatorRequire]
    public string Description { get; set; }

    [Field(Name = "Người nộp tiền")]
    [ValidatorLength(Max = 300)]
    [ValidatorRequire]
    public string Payer { get; set; }

    /// <summary>
    /// Key maps onto ReceiptId and Name onto ReceiptCode; both are hidden from JSON.
    /// </summary>
    [JsonIgnore]
    public int Key { get => ReceiptId; set => ReceiptId = value; }
    [JsonIgnore]
    public string Name { get => ReceiptCode; }
}
