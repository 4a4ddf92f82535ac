using System;
using Core.Attributes;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;

namespace Core.Business.Entities.ERP
{
    /// <summary>
    /// A queued background job. JsonData holds the payload for ProcessType, and ProcessState tracks
    /// its progress.
    /// </summary>
    [TableInfo(TableName = "[ERP.WorkerProcesses]")]
    public class WorkerProcess : MainDb.Entity<WorkerProcess>, ICompanyValidate
    {
        /// <summary>
        /// Persisted as a byte and written into SQL as its number, so existing members must keep
        /// their values.
        /// </summary>
        public enum State : byte
        {
            Waiting = 0,
            Processing = 1,
            Completed = 2,
            Error = 3,
        }

        /// <summary>
        /// Loai tien trinh.
        /// </summary>
        public enum Type : byte
        {
            /// <summary>
            /// Unknown
            /// </summary>
            Unknown = 0,
            /// <summary>
            /// Fabric Swatch
            /// </summary>
            FabricSwatch = 1,
            /// <summary>
            /// Fabric Labdip
            /// </summary>
            FabricLabdip = 2,
            /// <summary>
            /// Trim Swatch.
            /// </summary>
            TrimSwatch = 3,
            /// <summary>
            /// Trim Labdip
            /// </summary>
            TrimLabdip = 4,
            /// <summary>
            /// PO create and sent to Merchandiser now.
            /// </summary>
            PurchaseOrderCreatedAndSendMerNow = 5,
            /// <summary>
            /// Khi kế hoạch Plan thay doi trạng thái cùa đơn hàng.
            /// </summary>
            PurchaseOrderChangeState = 6,
            /// <summary>
            /// Cost Engineer
            /// </summary>
            CMP = 7,
            /// <summary>
            /// Bill of Materials
            /// </summary>
            POM = 8,
            /// <summary>
            /// Fabric Rating
            /// </summary>
            FabricRating = 9,
            /// <summary>
            /// Trim rating
            /// </summary>
            TrimRating = 10,
            /// <summary>
            /// Treatment strike off.
            /// </summary>
            TreatmentStrikeOff = 11,
            /// <summary>
            /// Treatment Summary.
            /// </summary>
            TreatmentSummary = 12,
            /// <summary>
            /// Cost sheet.
            /// </summary>
            CostingSheet = 13,
            /// <summary>
            /// Cutting Docket.
            /// </summary>
            CuttingDocket = 14,
            /// <summary>
            /// Fabric Development.
            /// </summary>
            FabricDevelopment = 15,
            /// <summary>
            /// Trim Development.
            /// </summary>
            TrimDevelopment = 16,
        }

        [FieldIdentity]
        public int Id { get; set; }
        [Field] public int CompanyId { get; set; }
        [Field] public DateTime? Date { get; set; }
        /// <summary>
        /// Inside this class, Type refers to the nested enum and hides System.Type, so write
        /// System.Type explicitly where the framework type is needed.
        /// </summary>
        [Field] public Type ProcessType { get; set; }
        [Field] public State ProcessState { get; set; }
        [Field] public string JsonData { get; set; }
        [Field] public DateTime? DateProcess { get; set; }
        [Field] public string Error { get; set; }
        public class DataSource : DataSourceAuto<WorkerProcess>
        {
            /// <inheritdoc />
            protected override void OnBuilding()
            {
                // Lists only waiting jobs. The enum is written as its number, so the filter reads
                // "e.ProcessState = 0".
                Sql.Wheres.Add($"e.ProcessState = {(byte) State.Waiting}");
            }
        }
    }
}
