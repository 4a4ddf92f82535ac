/*
 * Currency entity mapped to [Acc.Currencies], with name, code of up to 5 characters, symbol and
 * note. The nested DataSource pages and sorts currencies through two stored procedures: one
 * returns a page of rows and one returns the matching count.
 */
using System.Collections.Generic;
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Caching;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;

namespace Core.Business.Entities.Acc;

[TableInfo(TableName = "[Acc.Currencies]", Name = "Tiền tệ", NeedValidateDelete = true)]
[ColumnForeignKey(ColumnName = "SaleCurrencyId")]
[ColumnForeignKey(ColumnName = "VND_CurrencyId")]
public class Currency : MainDb.EntityAuthor<Currency>, IModel<int>, IEntityForLogShowName, IVersion
{
    [Field(IsKey = true, IsIdentity = true)]
    [DataValueField0]
    public int CurrencyId { get; set; }

    [Field(Name = "Name")]
    [DataTextField("Currency")]
    [ValidatorRequire]
    [ValidatorLength(Max = 250)]
    public string Name { get; set; }

    [Field(Name = "Code")]
    [ValidatorRequire]
    [ValidatorLength(Max = 5)]
    public string Code { get; set; }

    [Field(Name = "Note")]
    [ValidatorLength(Max = 2000)]
    public string Description { get; set; }

    [Field(Name = "Symbol")][ValidatorLength(Max = 10)]
    public string Symbol { get; set; }
    public class DataSource:DataSource<Currency>.Module
    {
        public string Name { get; set; }

        /// <summary>
        /// Sends the name filter, Start, Length, FieldOrder and Dir to the procedure, so paging and
        /// sorting happen in the database.
        /// </summary>
        protected override List<Currency> GetEntities()
        {
            return Currency.Inst.ExeStoreToList("sp_Acc_Currencies_GetData", this.Name, this.Start, this.Length, this.FieldOrder, this.Dir);
        }

        protected override int GetTotal()
        {
            // Only the Name filter is passed, so the total counts every match regardless of which
            // page was requested.
            return Currency.Inst.SelectFirstValue<int>("sp_Acc_Currencies_GetData_Count", this.Name);
        }
    }

    /// <summary>
    /// Maps the generic integer key of IModel&lt;int&gt; onto CurrencyId.
    /// </summary>
    public int Key { get => CurrencyId; set => CurrencyId = value; }

    [Field]
    public int Version { get; set; }
}
