using System;

namespace Core.Business.Entities.Send.Enum
{
    /// <summary>
    /// Send result:
    /// </summary>
    public enum SendResult: byte
    {
        /// <summary>
        /// Nothing.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Email was send Ok.
        /// </summary>
        Ok = 1,
        /// <summary>
        /// Email  was failed.
        /// </summary>
        Fail = 2,
        /// <summary>
        /// Sử dụng khi cần dừng chương trình python.
        /// </summary>
        Cancel=3
    }

#if false // SendState.cs holds the one SendState (it adds NeedSend, Sending)
    /// <summary>
    /// Mirrors SendResult member for member, but uses NotSend where SendResult has Cancel.
    /// </summary>
    public enum SendState : byte
    {
        /// <summary>
        /// Nothing.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Email was send Ok.
        /// </summary>
        SendOk = 1,
        /// <summary>
        /// Email  was failed.
        /// </summary>
        SendFail = 2,
        /// <summary>
        /// Sử dụng khi cần dừng chương trình python.
        /// </summary>
        NotSend = 3
    }
#endif

    public static class SendResultExtension
    {
        public static SendState ConvertResult(this SendResult result)
        {
            switch (result)
            {
                case SendResult.Ok:
                    return SendState.SendOk;
                case SendResult.Fail:
                    return SendState.SendFail;
                case SendResult.Cancel:
                    return SendState.NotSend;
                // Unknown, and any byte value with no defined member, both map to
                // SendState.Unknown.
                default:
                    return SendState.Unknown;
            }
        }
    }
}
