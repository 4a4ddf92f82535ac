namespace Core.Business.Entities.Acc.Enum;

/// <summary>
/// The module a numbered document belongs to; each member carries a DocumentModuleAttribute
/// (type, add permission, colour, code prefix) and keys its own counter in Identity.
/// </summary>
public enum DocumentModule
{
    [DocumentModule(Name = "Purchase order", Prefix = "PO")]
    PurchaseOrder,
}
