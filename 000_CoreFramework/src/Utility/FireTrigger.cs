namespace Core.Utility
{
    /// <summary>
    /// What fired a database trigger.
    /// </summary>
    public static class FireTrigger
    {
        /// <summary>
        /// The statement that fired the trigger: an INSERT (only new values), an UPDATE (old and new values) or a
        /// DELETE (only old values).
        /// </summary>
        public enum TriggerType : byte
        {
            Insert = 1,
            Update = 2,
            Delete = 3
        }
    }
}
