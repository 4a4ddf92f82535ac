/*
 * Lets a send callback run without its caller knowing the payload type. The generic subclass
 * parses the command's TypeJson into T and passes it, with the result, to OnCallback.
 */
using Core.Business.Entities.Send.Enum;
using Core.Extensions;

namespace Core.Business.Entities.Send
{
    public abstract class CallbackProvider
    {
        public abstract void Callback(ISendCmd sendCmd, SendResult result);
    }

    public abstract class CallbackProvider<T> : CallbackProvider
    {
        protected abstract void OnCallback(T data, SendResult result);

        /// <summary>
        /// Sealed, so subclasses override OnCallback instead.
        /// </summary>
        public sealed override void Callback(ISendCmd sendCmd, SendResult result)
        {
            var data = sendCmd.TypeJson.JsonToObject<T>();
            OnCallback(data, result);
        }
    }
}
