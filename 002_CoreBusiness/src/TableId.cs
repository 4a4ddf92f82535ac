/*
 * Gives each of eight configuration tables a fixed integer id. As const values, they are copied
 * into the calling code at build time.
 */
namespace Core.Business
{
    public class TableId
    {
        public const int FabricSupplier = 1;
        public const int TrimSupplier = 2;
        public const int CostingConfiguration = 3;
        public const int PrintingPriceInhouse = 4;
        public const int PrintingPriceOuthouse = 5;
        public const int DyewashPrice = 6;
        public const int ExchangeRate = 7;
        public const int Destination = 8;
    }
}
