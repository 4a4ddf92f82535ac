using Core.DataBase.ADOProvider.Attributes;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder
    {
        public partial class Style
        {
            /// <summary>
            /// Lab-dip row of a style fabric (the fabric counterpart of Trim.LabDip); ShadebandId is
            /// the shade band (L/D option) the lab dip was submitted in.
            /// </summary>
            [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Fabrics.LabDips]", Name = "FABRIC LAB-DIP")]
            public class LabDip : MainDb.Entity<LabDip>
            {
                [FieldIdentity]
                public int StyleFabricLabDipId { get; set; }

                [Field(Name = "L/D Option", TypeRef = typeof(Configs.Shadeband))]
                public int ShadebandId { get; set; }
            }
        }
    }
}
