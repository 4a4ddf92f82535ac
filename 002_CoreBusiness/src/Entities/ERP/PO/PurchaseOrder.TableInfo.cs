namespace Core.Business.Entities.ERP.PO
{
    using Core.DataBase.ADOProvider;
    using Core.DataBase.ADOProvider.Attributes;
    using Core.DataBase.ADOProvider.SqlExpression;
    using Core.DataBase.Source;

    [TableInfo(TableName = "[ERP.PurchaseOrders]", Name = "Order Management", NeedValidateDelete = true)]
    [TableExcludeValidateDelete(TableName = "[ERP.PurchaseOrders.Styles]")]
    [TableExcludeValidateDelete(TableName = "[ERP.PurchaseOrders.TechPacks]")]
    [TableExcludeValidateDelete(TableName = "[ERP.PurchaseOrders.Styles.Sizes]")]
    [TableExcludeValidateDelete(TableName = "[ERP.PurchaseOrders.RequestChanges.Styles]")]
    [TableExcludeValidateDelete(TableName = "[ERP.PurchaseOrders.RequestChanges.Styles.Sizes]")]
    public partial class PurchaseOrder
    {
    }

    partial class PurchaseOrder : BasePurchaseOrder<PurchaseOrder>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
    {
        [Style.Table]
        public partial class Style : BaseStyle<Style>, IStyleId, IPurchaseOrderId, IModel<int>, IEntityForLogShowName, IModelForeign<int, Style>, IEmpty
        {
        }
    }
}
