namespace Core.Business;

/// <summary>
/// The kind of session a right or a change belongs to (PermissionAttribute.SessionType,
/// MainDb.EntityAuthorBySession).
/// </summary>
public enum SessionType : byte
{
}
