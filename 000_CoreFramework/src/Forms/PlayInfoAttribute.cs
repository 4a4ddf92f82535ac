using System;

namespace Core.Forms
{
    /// <summary>
    /// Names a play that a center starts; plays start in Stt order and stop in reverse.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class PlayInfoAttribute : Attribute
    {
        public Type TypePlay { get; set; }

        public int Stt { get; set; }
    }
}
