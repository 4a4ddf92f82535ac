namespace Core.Extensions
{
    /// <summary>
    /// A range of values, From to To, both ends included.
    /// </summary>
    public class FromTo<T>
    {
        public FromTo(T from, T to)
        {
            From = from;
            To = to;
        }

        public T From { get; }

        public T To { get; }
    }
}
