using System;

namespace Core.Web.WebBase
{
    /// <summary>
    /// An error told to the user by message code. Code is the key of the message in the
    /// application's label catalogue and Args fill its placeholders. Message is the code formatted
    /// with the arguments, so a code template such as "MB1{0}" with "Name" gives "MB1Name", while a
    /// plain code such as "MS143" stays as it is.
    /// </summary>
    public class ErrorMessageException : Exception
    {
        public ErrorMessageException(string code, params object[] args)
            : base(FormatCode(code, args))
        {
            Code = code;
            Args = args ?? new object[0];
        }

        public string Code { get; }

        public object[] Args { get; }

        private static string FormatCode(string code, object[] args)
        {
            if (code == null || args == null || args.Length == 0)
            {
                return code;
            }

            return string.Format(code, args);
        }
    }
}
