/*
 * Bank account entity mapped to [Acc.Accounts.Banks]. It belongs to a company, is versioned, and
 * links to a parent accounting account. Code, name and bank name are required and have length
 * limits.
 */
using System.ComponentModel.DataAnnotations;
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.Accounts;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using static Core.Business.MainDb;
using Newtonsoft.Json;

namespace Core.Business.Entities.Acc;

[TableInfo(TableName = "[Acc.Accounts.Banks]",Name = "Bank Account",NeedValidateDelete = true)]
public class BankAccount : EntityAuthor<BankAccount>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
{
    [FieldIdentity]
    public int AccountBankId { get; set; }

    [Field]
    public int CompanyId { get; set; }

    [Field]
    public int Version { get; set; }

    [Field(Name = "Code")]
    [ValidatorRequire][ValidatorLength(Max = 20)]
    public string AccountBankCode { get; set; }

    [Field(Name = "Name")][ValidatorRequire][ValidatorLength(Max = 300)]
    public string AccountBankName { get; set; }

    [Field(Name = "Bank Name")][ValidatorRequire][ValidatorLength(Max = 100)]
    public string BankName { get; set; }

    /// <summary>
    /// New instances start active unless the caller sets this to false.
    /// </summary>
    [Field(Name = "Activated")]
    public bool Activated { get; set; } = true;

    [Field(Name = "Description")][ValidatorLength(Max = 2000)]
    public string Description { get; set; }

    /// <summary>
    /// The validator rejects 0, so a bank account cannot be saved without a parent account.
    /// </summary>
    [Field(Name="Parent Account")][ValidatorDenyValue0]
    public int ParentAccountId { get; set; }
    /// <summary>
    /// Carries the parent account's display name next to its id. It is marked PropertyInfo rather
    /// than Field.
    /// </summary>
    [PropertyInfo(Name = "Parent Account")]
    public string ParentAccountName { get; set; }

    [JsonIgnore]
    public int Key { get { return AccountBankId; }set { AccountBankId = value; } }
    /// <summary>
    /// Read-only alias of AccountBankName, hidden from JSON so it is not serialized twice.
    /// </summary>
    [JsonIgnore]
    public string Name { get => AccountBankName; }
}
