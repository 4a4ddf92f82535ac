/*
 * Lets ObjectType values carry a callback provider through an attribute. Subclasses decide how the
 * provider is built, and the attribute caches it after the first access. The extension method
 * looks up the attribute for a value and runs the action only when a provider exists. It returns
 * quietly for None, for values without the attribute, and for a null provider.
 */
using Core.Attributes;
using Core.Utility;
using Core.Business.Entities.Acc.Enum;
using System;

namespace Core.Business.Entities.Acc.Enum
{
    public abstract class SendCallbackAttribute : FieldInfoAttribute
    {
        private Send.CallbackProvider callbackProvider;
        protected abstract Send.CallbackProvider CreateCallbackProvider();
        public Send.CallbackProvider CallbackProvider { 
            get
            {
                // Created on first access and reused afterwards. If creation returns null, the
                // next access tries again.
                if (this.callbackProvider == null)
                {
                    this.callbackProvider = this.CreateCallbackProvider();
                }
                return callbackProvider;
            }
        }
    }

    public static class SendCallbackExtension
    {
        public static void OnCallbackProvider(this ObjectType objectType, Action<Send.CallbackProvider> action)
        {
            // None is rejected before any attribute lookup.
            if (objectType == ObjectType.None)
                return;
            var att = EnumHelper<ObjectType, SendCallbackAttribute>.Inst.GetAttribute(objectType);
            if (att == null)
                return;
            var callbackProvider = att.CallbackProvider;
            if (callbackProvider != null)
                action(callbackProvider);
        }
    }
}
