/*
 * Maps one exchange-rate row of a costing sheet to its table and loads all such rows for a sheet.
 * Each row links a company and a currency to a rate into VND; validators reject a zero company, a
 * zero currency and a missing or zero rate. The sheet id doubles as the foreign key through
 * KeyForeign. GetDetails fills the nested DataSource with that sheet id and returns the matching
 * rows.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.Acc;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.Utility;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.Costings
{
    [TableInfo(TableName = "[ERP.Costing.Sheet.ExchangeRate]", Name = "Costing Exchange Rate")]
    public class CostingSheetExchangeRate : Entity<CostingSheetExchangeRate>, IModel<int>, IEmpty, IModelForeign<int, CostingSheetExchangeRate>
    {
        [FieldIdentity]
        public int CostingExchangeRateId { get; set; }
        [Field]
        public int CostingSheetId { get; set; }
        [Field]
        public int ExchangeRateId { get; set; }
        [Field(Name = "Công ty")]
        [ValidatorDenyValue(0)]
        public int CompanyId { get; set; }
        [Field(Name = "Currency Type", Description = "Loại tiền cần nhập tỷ giá", TypeRef = typeof(Currency))]
        [ValidatorDenyValue(0)]
        public int CurrencyId { get; set; }
        [Field(Name = "Exchange Rate To VNĐ", Description = "Tỷ giá quy ra vnđ")]
        [ValidatorRequire]
        [ValidatorDenyValue0]
        public decimal Rate { get; set; }

        /// <summary>
        /// Keyed by currency id, so each currency stands for one name entry.
        /// </summary>
        public int NameKey => CurrencyId;
        [Field(Name = "Loại tiền")]
        public string CurrencyName { get; set; }

        [JsonIgnore]
        public int Key { get => CostingExchangeRateId; set => CostingExchangeRateId = value; }
        /// <summary>
        /// A row with a rate but no currency still counts as empty.
        /// </summary>
        [JsonIgnore]
        public bool IsEmpty => CurrencyId == 0;
        [JsonIgnore]
        public int KeyForeign { get => CostingSheetId; set => CostingSheetId = value; }
        public int Stt { get; set; }
        public bool Editted { get; set; }

        /// <summary>
        /// Sets the sheet id as the only filter, so every rate row of that sheet comes back.
        /// </summary>
        public List<CostingSheetExchangeRate> GetDetails(int key)
        {
            return new CostingSheetExchangeRate.DataSource
            {
                CostingSheetId = key,
            }.PrepairAndGet();
        }

        public class DataSource : DataSourceAuto<CostingSheetExchangeRate>.ForCompany
        {
            [Equal]
            public int CostingSheetId { get; set; }
        }
    }
}
