using System;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// Columns shared by an appearance testing row (one roll checked under an inspection request and
    /// a receiving lot) and the history rows that keep its earlier states. TAppearanceTesting is the
    /// concrete entity type.
    /// </summary>
    public class BaseFabricInspectionAppearanceTesting<TAppearanceTesting> : MainDb.Entity<TAppearanceTesting>, ICompanyValidate where TAppearanceTesting : ModelBase, new()
    {
        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int IPOFabricMasterGroupInspectionRequestId { get; set; }

        [Field]
        public int IPOFabricMasterGroupReceivingId { get; set; }

        [Field(Name = "Machine")]
        public int MachineId { get; set; }

        /// <summary>
        /// Result of the roll: true passed, false failed (the roll goes back to the supplier), null
        /// not judged yet.
        /// </summary>
        [Field(Name = "Final Result")]
        public bool? FinalResult { get; set; }

        [Field]
        public virtual DateTime? UpdatedDate { get; set; }
    }
}
