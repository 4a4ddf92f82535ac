using Newtonsoft.Json.Linq;

namespace Core.Business.Entities.Notification
{
    /// <summary>
    /// A notification's content as a JSON object, sent as it is.
    /// </summary>
    public class Json : JObject
    {
    }
}
