/*
 * Entity Framework context over the same connection string as MainDb, exposing the purchase order
 * and wastage tables.
 */
using Core.Business.Entities.ERP.Costings;
using Core.Business.Entities.ERP.PO;
using System.Data.Entity;

namespace Core.Business
{
    public class MainDbContext : DbContext
    {
        public MainDbContext() : base(MainDb.ConnectionStringConfig)
        {
            // Passing null turns off EF database initialization, so the schema must already exist.
            Database.SetInitializer<MainDbContext>(null);
        }

        // Khai báo các bảng dữ liệu
        public DbSet<PurchaseOrderEF> PurchaseOrders { get; set; }
        public DbSet<WastageEF> Wastages { get; set; }
        public DbSet<WastageDetailEF> WastageDetail { get; set; }
    }
}
