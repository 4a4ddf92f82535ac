namespace Core.Utility
{
    /// <summary>
    /// One shared instance of T per type, made on first use; New gives a fresh one instead.
    /// </summary>
    public class Singleton<T> where T : new()
    {
        private static readonly object Lock = new object();
        private static T inst;
        private static bool made;

        /// <summary>
        /// The shared instance, created the first time it is asked for.
        /// </summary>
        public static T Inst
        {
            get
            {
                if (!made)
                {
                    lock (Lock)
                    {
                        if (!made)
                        {
                            inst = new T();
                            made = true;
                        }
                    }
                }
                return inst;
            }
        }

        /// <summary>
        /// A new instance on every call, not shared.
        /// </summary>
        public static T New => new T();
    }
}
