//using Core.Auth.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Business.Enums.ERP;

namespace Core.Business.Entities.ERP.Treatments.Printings
{
    /// <summary>
    /// Shares the [ERP.Configs.Printing.Price] table with PrintingPriceOuthouse. Only TableId and
    /// the display name set it apart, and it adds no members.
    /// </summary>
    [TableInfo(TableName = "[ERP.Configs.Printing.Price]", NeedValidateDelete = true, Name = "Printing Price Inhouse", TableId = TableId.PrintingPriceInhouse)]
    public class PrintingPriceInhouse : PrintingPrice<PrintingPriceInhouse>
    {
    }
}
