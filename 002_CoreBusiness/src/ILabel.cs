namespace Core.Business;

/// <summary>
/// A display text and the code it belongs to.
/// </summary>
public interface ILabel
{
    string Value { get; }

    string Code { get; set; }
}
