/*
 * Exercises the accounting entities through Insert, Update, GetByKey and their data sources
 * against the database collection. Each test uses its own company ids (210 to 214) or
 * currency-name prefixes, so its counts see only its own rows. A helper turns a thrown
 * ValidatorException into "Property Rule" text, and several tests follow a refused insert with a
 * count or read that shows nothing was stored. Payments, receipts and bank accounts are also read
 * back by raw SQL through SqlServerReplacement.Rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Business.Entities.Acc;
using Core.Business.Entities.Acc.Enum;
using Core.Exceptions;
using Xunit;

namespace Core.Tests.Database
{
    /// <summary>Accounting, through MainDb against the SQL Server replacement.</summary>
    [Collection("Database")]
    public class AccountingTests
    {
        /// <summary>
        /// Runs the write, requires it to throw ValidatorException and returns the broken property
        /// and rule, such as "Code ValidatorRequire".
        /// </summary>
        private static string Broken(Action write)
        {
            var error = Assert.Throws<ValidatorException>(write);
            return error.PropertyName + " " + error.Rule;
        }

        /// <summary>
        /// Inserts an account whose ParentAccountId is the parent's id, or 0 for a root. Insert
        /// fills AccountId, which the tests then use for parents and in expectations.
        /// </summary>
        private static Account AddAccount(int company, string code, string name, Account parent = null, ObjectType type = ObjectType.None, int objectId = 0, bool last = false)
        {
            var account = new Account { CompanyId = company, Code = code, Name = name, ParentAccountId = parent?.AccountId ?? 0, ObjectType = type, ObjectId = objectId, MarkLastLevel = last };
            account.Insert();
            return account;
        }

        [Fact]
        public void Chart_of_accounts_is_read_as_a_tree_by_object_by_type_and_by_parent()
        {
            var cash = AddAccount(210, "111", "Tiền mặt");
            var vnd = AddAccount(210, "1111", "Tiền Việt Nam", cash, last: true);
            var foreign = AddAccount(210, "1112", "Ngoại tệ", cash, ObjectType.IPO_Fabric, 2101, true);
            var payable = AddAccount(210, "331", "Phải trả người bán");
            var supplier = AddAccount(210, "3311", "Nhà cung cấp vải", payable, ObjectType.IPO_Trim, 2102, true);
            AddAccount(211, "1113", "Vàng", type: ObjectType.IPO_Fabric, objectId: 2111, last: true);

            // Company 211's account stays out, and each child follows its parent: 111, its two
            // children, then 331 and its child.
            Assert.Equal(new[] { "111", "1111", "1112", "331", "3311" }, Account.Db.GetData(210).Select(a => a.Code));
            Assert.Equal(foreign.AccountId, Account.Db.GetByObiect(ObjectType.IPO_Fabric, 2101).AccountId);
            Assert.Null(Account.Db.GetByObiect(ObjectType.IPO_Trim, 2101));
            // Passing true keeps only last-level accounts of the listed types, and null leaves
            // that flag unchecked. A text filters on the name. Giving no types at all returns
            // nothing.
            Assert.Equal(new[] { "1112", "3311" }, Account.Db.GetByObjectTypes(210, null, true, ObjectType.IPO_Fabric, ObjectType.IPO_Trim).Select(a => a.Code));
            Assert.Equal(new[] { "3311" }, Account.Db.GetByObjectTypes(210, "cung cấp", null, ObjectType.IPO_Fabric, ObjectType.IPO_Trim).Select(a => a.Code));
            Assert.Empty(Account.Db.GetByObjectTypes(210, null, false, ObjectType.IPO_Fabric));
            Assert.Empty(Account.Db.GetByObjectTypes(210, null, null));
            // The result is the account itself followed by its descendants; a leaf gives only
            // itself.
            Assert.Equal(new[] { cash.AccountId, vnd.AccountId, foreign.AccountId }, Account.AcountIdInParent.Get(cash.AccountId).Select(a => a.AccountId));
            Assert.Equal(new[] { supplier.AccountId }, Account.AcountIdInParent.Get(supplier.AccountId).Select(a => a.AccountId));

            var tree = new Account.Tree { CompanyId = 210 };
            Assert.Equal(vnd.AccountId, tree.FindByCode("1111").AccountId);
            // FindByCode searches only company 210's tree, so company 211's 1113 is not found.
            Assert.Null(tree.FindByCode("1113"));

            // The in-memory list is the tree flattened, filtered on the code, numbered, then paged.
            var source = new Account.DataSource { CompanyId = 210, Name = "11", Start = 1, Length = 2 };
            var page = source.PrepairAndGet();
            // The code filter 11 keeps 111, 1111, 1112 and 3311, so Total is 4. Rows are numbered
            // from 1, so Start 1 with Length 2 returns rows 2 and 3, the children of 111, whose
            // names carry the → mark and level 1.
            Assert.Equal(new[] { "2 → 1111 - Tiền Việt Nam 1", "3 → 1112 - Ngoại tệ 1" }, page.Select(a => $"{a.Row} {a.TreeItemName} {a.TreeLevel}"));
            Assert.Equal(4, source.Total);

            // The query always compares the object type and the last-level flag, None and false included.
            var query = new Account.Query { CompanyId = 210, ParentAccountId = cash.AccountId, MarkLastLevel = true };
            Assert.Equal(new[] { "1111" }, query.PrepairAndGet().Select(a => a.Code));
            // ParentAccountId, ObjectType = 0 and MarkLastLevel = 1 are joined with AND, so only
            // 1111, the plain child of 111, is returned; 1112 has an object type.
            Assert.Contains($"e.ParentAccountId = {cash.AccountId} AND e.ObjectType = 0 AND e.MarkLastLevel = 1", query.SqlQuery);

            Assert.Equal("Code ValidatorRequire", Broken(() => new Account { CompanyId = 210, Name = "Không mã" }.Insert()));
            // There are still five accounts, so the refused insert wrote nothing.
            Assert.Equal(5, Account.Db.GetData(210).Count);
        }

        private static Currency AddCurrency(string code, string name)
        {
            // Symbol is the code without its first character, so SYN gives YN.
            var currency = new Currency { Code = code, Name = name, Symbol = code.Substring(1) };
            currency.Insert();
            return currency;
        }

        [Fact]
        public void Currencies_are_paged_sorted_and_filtered_by_name()
        {
            AddCurrency("SYN", "Setup-test Yen");
            AddCurrency("SDL", "Setup-test Dollar");
            AddCurrency("SEU", "Setup-test Euro");

            var currencies = new Currency.DataSource { Name = "Setup-test", FieldOrder = "Code", Dir = "asc", Start = 1, Length = 1 };
            // Sorted by code ascending, the three are SDL, SEU and SYN, so Start 1 with Length 1
            // returns the Euro while Total still counts all three.
            Assert.Equal("Setup-test Euro", currencies.PrepairAndGet().Single().Name);
            Assert.Equal(3, currencies.Total);

            // Without a sort column the newest come first.
            var newest = new Currency.DataSource { Name = "Setup-test" }.PrepairAndGet();
            Assert.Equal(new[] { "SEU", "SDL", "SYN" }, newest.Select(c => c.Code));

            // SETUP1's six characters break the code length rule, and the count below shows the
            // currency was not stored.
            Assert.Equal("Code ValidatorLength", Broken(() => AddCurrency("SETUP1", "Setup-test Too long")));
            Assert.Equal(3, new Currency.DataSource { Name = "Setup-test" }.PrepairAndGet().Count);
        }

        [Fact]
        public void Exchange_rate_is_the_company_rate_of_the_currency_or_one()
        {
            var dollar = AddCurrency("RUS", "Rate-test Dollar");
            var euro = AddCurrency("REU", "Rate-test Euro");
            new ExchangeRate { CompanyId = 212, CurrencyId = dollar.CurrencyId, Rate = 25000m }.Insert();
            new ExchangeRate { CompanyId = 213, CurrencyId = dollar.CurrencyId, Rate = 24000m }.Insert();

            // Each company has its own rate for the same currency. A currency with no rate for the
            // company gives 1.
            Assert.Equal(25000m, ExchangeRate.GetRate(212, dollar.CurrencyId));
            Assert.Equal(24000m, ExchangeRate.GetRate(213, dollar.CurrencyId));
            Assert.Equal(1m, ExchangeRate.GetRate(212, euro.CurrencyId));

            // Of two rates the newest is taken.
            new ExchangeRate { CompanyId = 212, CurrencyId = dollar.CurrencyId, Rate = 25500.5m }.Insert();
            Assert.Equal(25500.5m, ExchangeRate.GetRate(212, dollar.CurrencyId));

            var rates = new ExchangeRate.DataSource { CompanyId = 212 };
            // Both of company 212's dollar rates are listed, the later 25500.5 before 25000.
            // Company 213's rate is not counted.
            Assert.Equal(new[] { "Rate-test Dollar 25500.5", "Rate-test Dollar 25000" }, rates.PrepairAndGet().Select(r => $"{r.CurrencyName} {r.Rate:0.##}"));
            Assert.Equal(2, rates.Total);

            Assert.Equal("Rate ValidatorDenyValue0", Broken(() => new ExchangeRate { CompanyId = 212, CurrencyId = euro.CurrencyId, Rate = 0 }.Insert()));
            Assert.Equal(1m, ExchangeRate.GetRate(212, euro.CurrencyId));
        }

        [Fact]
        public void Payments_receipts_and_bank_accounts_are_checked_and_payments_keep_their_exchanged_amount()
        {
            // Builds a payment with every required field set, so each refused insert below breaks
            // only the rule for the amount, rate or account it changes.
            Payment Payment(decimal? amount, decimal? rate) => new Payment
            {
                CompanyId = 214, PaymentVoucherCode = "PC-001", Description = "Trả tiền vải", Beneficiary = "Công ty A", Date = new DateTime(2025, 5, 2),
                Amount = amount, ExchangeRate = rate, CurrencyId = 1, AccountId_In = 331, AccountId_Out = 1112,
            };

            var payment = Payment(100m, 23.5m);
            payment.Insert();
            // ExchangeAmount is Amount times ExchangeRate: 100 × 23.5 = 2350. After the update it
            // is 200 × 23.5 = 4700, both on the read-back entity and in the stored column.
            Assert.Equal(2350m, payment.ExchangeAmount);
            payment.Amount = 200m;
            payment.Update();
            var stored = new Payment { PaymentVoucherId = payment.PaymentVoucherId };
            Assert.True(stored.GetByKey());
            Assert.Equal("200 23.5 4700", $"{stored.Amount:0.##} {stored.ExchangeRate:0.##} {stored.ExchangeAmount:0.##}");
            var row = SqlServerReplacement.Rows("SELECT ExchangeAmount FROM [Acc.Invoices.Payments] WHERE PaymentVoucherId = @p0", payment.PaymentVoucherId);
            Assert.Equal(4700m, Convert.ToDecimal(row.Rows[0][0]));
            // With no rate the product is null, and nothing is refused until Insert runs.
            Assert.Null(Payment(100m, null).ExchangeAmount);

            // A zero amount breaks ValidatorDenyValue and a missing one breaks ValidatorRequire,
            // so these are two separate rules.
            Assert.Equal("Amount ValidatorDenyValue", Broken(() => Payment(0m, 23.5m).Insert()));
            Assert.Equal("Amount ValidatorRequire", Broken(() => Payment(null, 23.5m).Insert()));
            Assert.Equal("ExchangeRate ValidatorRequire", Broken(() => Payment(100m, null).Insert()));
            var noAccount = Payment(100m, 23.5m);
            noAccount.AccountId_In = 0;
            Assert.Equal("AccountId_In ValidatorDenyValue", Broken(() => noAccount.Insert()));

            var receipt = new Receipt
            {
                CompanyId = 214, ReceiptCode = "PT-001", Description = "Thu tiền hàng", Payer = new string('x', 301), Date = new DateTime(2025, 5, 3),
                Amount = 50m, ExchangeRate = 1m, CurrencyId = 1, AccountId_In = 1111, AccountId_Out = 131,
            };
            Assert.Equal("Payer ValidatorLength", Broken(() => receipt.Insert()));
            receipt.Payer = "Khách B";
            receipt.Insert();

            var bank = new BankAccount { CompanyId = 214, AccountBankCode = "VCB-01", AccountBankName = "Tài khoản VCB", BankName = "Vietcombank" };
            // A bank account without a parent account is refused; once ParentAccountId is set, it
            // inserts.
            Assert.Equal("ParentAccountId ValidatorDenyValue0", Broken(() => bank.Insert()));
            bank.ParentAccountId = 1121;
            bank.Insert();

            var counts = SqlServerReplacement.Rows("SELECT (SELECT COUNT(*) FROM [Acc.Invoices.Payments] WHERE CompanyId = @p0),"
                + " (SELECT SUM(ExchangeAmount) FROM [Acc.Invoices.Receipts] WHERE CompanyId = @p0),"
                + " (SELECT COUNT(*) FROM [Acc.Accounts.Banks] WHERE CompanyId = @p0 AND Activated = 1)", 214);
            // Company 214 holds one payment, because the refused ones wrote nothing. Its receipts
            // sum to 50, from the second receipt insert only. Its one bank account counts as
            // active although Activated was never set.
            Assert.Equal("1 50 1", $"{counts.Rows[0][0]} {Convert.ToDecimal(counts.Rows[0][1]):0.##} {counts.Rows[0][2]}");
        }
    }
}
