/*
 * Generic base entity that voucher-style accounting records inherit, with T naming the concrete
 * entity type passed up to EntityAuthor. It carries company and version columns, a date, an amount
 * in a chosen currency with its exchange rate, two linked accounts, an enclosure note, a preparer
 * and an address. Each linked record is held as an id column plus a display-only name or code
 * property. The attribute validators enforce required values, nonzero ids and maximum lengths.
 */
namespace Core.Business.Entities.Acc
{
    using System;
    using Core.Attributes;
    using Core.Attributes.Validators;
    using Core.DataBase.ADOProvider;
    using Core.DataBase.ADOProvider.Attributes;
    using static MainDb;

    public class AccBase<T> : EntityAuthor<T>, ICompanyValidate, IVersion
        where T : ModelBase, new()
    {
        #region ICompanyValidate, IVersion

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int Version { get; set; }
        #endregion

        [Field(Name = "Ngày lập phiếu")]
        [ValidatorRequire]
        public DateTime? Date { get; set; }

        [Field(Name = "Số tiền (Amount)")]
        [ValidatorDenyValue(0)]
        [ValidatorRequire]
        public decimal? Amount { get; set; }

        /// <summary>
        /// Zero is rejected, so a currency must be picked; CurrencyCode below is a PropertyInfo
        /// rather than a Field and only carries the matching display text.
        /// </summary>
        [Field(Name = "Loại tiền", TypeRef = typeof(Currency))]
        [ValidatorDenyValue(0)]
        public int CurrencyId { get; set; }
        [PropertyInfo(Name = "Loại tiền")]
        public string CurrencyCode { get; set; }

        [Field(Name = "Tỉ giá")]
        [ValidatorRequire]
        public decimal? ExchangeRate { get; set; }

        /// <summary>
        /// Read-only value computed on each read with lifted decimal arithmetic: rate 25 and amount
        /// 4 give 100, and a null rate or amount gives null.
        /// </summary>
        [Field(Name = "Thành tiền")]
        public decimal? ExchangeAmount => this.ExchangeRate * Amount;

        [Field(Name = "Tài khoản ghi nợ", TypeRef = typeof(Account))]
        [ValidatorDenyValue(0)]
        public int AccountId_In { get; set; }
        [PropertyInfo(Name = "Tài khoản ghi nợ")]
        public string AccountName_In { get; set; }

        [Field(Name = "Tài khoản ghi có", TypeRef = typeof(Account))]
        [ValidatorDenyValue(0)]
        public int AccountId_Out { get; set; }
        [PropertyInfo(Name = "Tài khoản ghi có")]
        public string AccountName_Out { get; set; }

        [Field(Name = "Chứng từ đính kèm")][ValidatorLength(Max = 2000)]
        public string Enclosure { get; set; }

        [Field(Name = "Account Transaction Request")]
        public int AccountTransactionRequestId { get; set; }

        [Field(Name = "Người lập phiếu", TypeRef = typeof(User))]
        public int PrepairByUserId { get; set; }
        [PropertyInfo(Name = "Người lập phiếu")]
        public string PrepairByUserName { get; set; }

        [Field(Name = "Địa chỉ")]
        [ValidatorLength(Max = 300)]
        public string Address { get; set; }
    }
}
