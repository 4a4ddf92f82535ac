using Core.Web.WebBase;

namespace Core.Exceptions
{
    /// <summary>
    /// A property of an entity broke one of its validator rules. Code and Args give the message;
    /// PropertyName and Rule say where and which rule.
    /// </summary>
    public class ValidatorException : ErrorMessageException
    {
        public ValidatorException(string propertyName, string rule, string code, params object[] args)
            : base(code, args)
        {
            PropertyName = propertyName;
            Rule = rule;
        }

        public string PropertyName { get; }

        public string Rule { get; }
    }
}
