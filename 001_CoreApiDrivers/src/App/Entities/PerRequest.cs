/*
 * Sends one user id and gets back that user's permissions as a list of integer codes.
 */
using System.Collections.Generic;

namespace Core.Api.Drivers.App.Entities
{
    public class PerRequest : RequestBase
    {
        public int UserId { get; set; }
    }

    public class PerResponse : ResponseBase
    {
        public List<int> Permissions { get; set; }
    }
}
