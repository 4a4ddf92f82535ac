using Core.Attributes;
using Core.Business.Entities.ERP.PO;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// Columns of a fabric master PO, the order that combined fabric PO lines are grouped under.
    /// TIpoFabricMaster is the concrete entity type, so the entity and its list projection share the
    /// mapping of the masters table.
    /// </summary>
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters]", Name = "PO Fabric Master")]
    public class BaseIpoFabricMaster<TIpoFabricMaster> : MainDb.EntityAuthor<TIpoFabricMaster>, IModel<int>, ICompanyValidate where TIpoFabricMaster : ModelBase, new()
    {
        [FieldIdentity]
        public int IPOFabricMasterId { get; set; }

        [Field]
        public int CompanyId { get; set; }

        /// <summary>
        /// The master this one was cloned from for a reject-and-resend; 0 for an original master.
        /// </summary>
        [Field]
        public int IPOFabricMasterIdParent { get; set; }

        [FieldSearch(Name = "Master PO#")]
        public string IPOFabricMasterCode { get; set; }

        [Field(Name = "Work Type")]
        public WorkTypes WorkType { get; set; }

        [Field(Name = "Customer")]
        public int CustomerPartnerId { get; set; }

        /// <summary>
        /// Ids of every supplier of the master's lines in one comma separated string, e.g. "3,7".
        /// </summary>
        [Field]
        public string SupplierPartnerIds { get; set; }

        [Field(Name = "Status")]
        public IpoMasterStatus IPOFabricMasterStatus { get; set; }

        [Field(Name = "Combined By")]
        public int CombinedByUserId { get; set; }

        [Field(Name = "Currency")]
        public int CurrencyId { get; set; }

        /// <summary>
        /// Set once the master has been cloned for a reject-and-resend; null counts as not cloned.
        /// </summary>
        [Field]
        public bool? CloneOk { get; set; }

        [JsonIgnore]
        public int Key { get => IPOFabricMasterId; set => IPOFabricMasterId = value; }
    }
}
