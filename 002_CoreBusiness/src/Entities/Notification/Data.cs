using System.Collections.Generic;

namespace Core.Business.Entities.Notification
{
    /// <summary>
    /// A notification pushed to users through the hub.
    /// </summary>
    public class Data
    {
        public List<int> UserIds { get; set; }

        public string Title { get; set; }

        public string Content { get; set; }
    }
}
