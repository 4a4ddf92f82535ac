/*
 * Sends a batch of label queue items to the server in one request; the reply has only the base
 * fields.
 */
namespace Core.Api.Drivers.Server.Entities
{
    using static Core.Business.Entities.Label;
    using Core.Web.Api;
    using System.Collections.Generic;

    public class SendNewLabel
    {
        public class Request
        {
            public List<QueueItem> Items { get; set; }
        }

        public class Response : ResponseBase
        {
        }
    }
}
