namespace Core.Utility
{
    /// <summary>
    /// Two values carried together: T1 and T2.
    /// </summary>
    public class Pair<TFirst, TSecond>
    {
        public Pair(TFirst t1, TSecond t2)
        {
            T1 = t1;
            T2 = t2;
        }

        public TFirst T1 { get; }

        public TSecond T2 { get; }
    }
}
