using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;

namespace Core.Business.Entities.ERP.PO
{
    /// <summary>
    /// A trim technical request of a style: the request row that trim ratings (TrimTechnicalId)
    /// hang under. TrimTechnicalForStyle reads the same table for the style's request list.
    /// </summary>
    [TableInfo(TableName = "[ERP.PurchaseOrders.Trims.Technicals]", Name = "Trim Technical Request")]
    public class TrimTechnical : MainDb.Entity<TrimTechnical>
    {
        [FieldIdentity]
        public int TrimTechnicalId { get; set; }

        [FieldSearch(Name = "Request#")]
        public string RequestCode { get; set; }

        [Field(Name = "Style# (Internal)")]
        public int StyleId { get; set; }

        /// <summary>
        /// Who processed the request. None (not processed yet) shows no name.
        /// </summary>
        public enum InputBy : byte
        {
            None = 0,
        }

        /// <summary>
        /// The request's state may be updated only while it is still Waiting, as for the fabric
        /// technical request (Style.Technical.FieldStatus).
        /// </summary>
        public class FieldStatusAttribute : FieldUpdateByConditionAttribute
        {
            public override bool Condition(ModelBase t)
            {
                return (t as TrimTechnicalForStyle).State == PurchaseOrder.Style.Status.Waiting;
            }
        }
    }
}
