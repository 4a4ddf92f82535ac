/*
 * Exchange rate entity mapped to [Acc.ExchangeRates]. Each row holds one company's conversion rate
 * from a currency to VND. CompanyId, CurrencyId and Rate reject 0. The nested DataSource filters
 * by company and currency and joins Currency to fill CurrencyName. GetRate uses that DataSource to
 * turn a company and currency into a single rate.
 */
using System.Linq;
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.Accounts;
//using Core.Business.Entities.Common;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Settings;
using static Core.Business.MainDb;

namespace Core.Business.Entities.Acc;

[TableInfo(TableName = "[Acc.ExchangeRates]",Name = "Exchange Rate",TableId = TableId.ExchangeRate)]
public class ExchangeRate : EntityAuthor<ExchangeRate>, IModel<int>, ICompanyValidate, IEntityForLogShowNameByRef, IVersion
{
    [Field(IsIdentity = true, IsKey = true)]
    public int ExchangeRateId { get; set; }

    [Field(Name = "Company")]
    [ValidatorDenyValue(0)]
    public int CompanyId { get; set; }

    [Field(Name = "Currency", Description = "Loại tiền cần nhập tỷ giá",TypeRef = typeof(Currency))]
    [ValidatorDenyValue(0)]
    public int CurrencyId { get; set; }

    [Field(Name = "Exchange Rate To VNĐ", Description = "Tỷ giá quy ra vnđ")]
    [ValidatorRequire][ValidatorDenyValue0]
    public decimal Rate { get; set; }

    public int Key { get => ExchangeRateId; set => ExchangeRateId = value; }
    /// <summary>
    /// NameKey and TypeNameKey point to the Currency record whose id is CurrencyId.
    /// </summary>
    public int NameKey => CurrencyId;
    public System.Type TypeNameKey => typeof(Currency);
    [PropertyInfo(Name = "Currency")]
    public string CurrencyName { get; set; }

    [Field]
    public int Version { get; set; }
    /// <summary>
    /// Runs the company- and currency-filtered DataSource. With no rows the result is 1, so an
    /// amount keeps its value; for example, an unconfigured currency converts 100 to 100. Otherwise
    /// the first returned row's Rate is used.
    /// </summary>
    public static decimal GetRate(int companyId, int currencyId)
    {
        var data = new ExchangeRate.DataSource
        {
            CompanyId = companyId, 
            CurrencyId = currencyId
        }.PrepairAndGet();
        if (data == null || data.Count == 0)
            return 1;
        return data.First().Rate;
    }

    public class DataSource : DataSourceAuto<ExchangeRate>.ForCompany, ICompanyNeedDefault, ICompanyValidate
    {
        [Equal]
        public int CurrencyId { get; set; }
        /// <summary>
        /// Joins Currency and copies its Name into CurrencyName, so each row carries the currency's
        /// display name.
        /// </summary>
        protected override void OnBuilding()
        {
            this.Join<Currency>().Get(f => f.Name, e => e.CurrencyName);
        }
    }
}
