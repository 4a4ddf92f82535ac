using System;
using Core.Attributes;
using Core.Extensions;
using Core.Reflectors;

namespace Core.Business.Entities.Send.Enum
{
    /// <summary>
    /// Object to hold data for <see cref="CallbackProvider"/>.
    /// </summary>
    public class TypeCallbackProviderAttribute : FieldInfoAttribute
    {
        /// <summary>
        /// Created on first access from TypeOfProvider, then reused by every later caller of this
        /// attribute instance.
        /// </summary>
        private CallbackProvider callbackProvider;
        /// <summary>
        /// Type of provider that will int call back when send email.
        /// </summary>
        public Type TypeOfProvider { get; set; }

        /// <summary>
        /// Object to provider when send email.
        /// </summary>
        public CallbackProvider CallbackProvider => callbackProvider ?? (callbackProvider = TypeOfProvider.CreateInstance<CallbackProvider>());
    }
}
