namespace Core.Business.Caches;

/// <summary>
/// The cached text of one label (keyed by Lexicon in CacheLabelItem).
/// </summary>
public class LabelItemForCache
{
    public string Value { get; set; }
}
