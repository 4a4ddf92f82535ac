namespace Core.Business.Entities.Acc.Enum;

/// <summary>
/// The type of a document module (DocumentModuleAttribute.Type); members carry a
/// DocumentTypeAttribute with their group and colour.
/// </summary>
public enum DocumentType
{
}
