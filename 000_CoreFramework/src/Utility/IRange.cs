namespace Core.Utility
{
    /// <summary>
    /// A band of values from From to To; an open end is null.
    /// </summary>
    public interface IRange<T> where T : struct
    {
        T? From { get; }

        T? To { get; }
    }
}
