/*
 * Carries a notification for one company, addressed by user ids and permission codes, with a
 * title, JSON content and an email type. CoverAllPermission is sent as a separate flag alongside
 * the permission list.
 */
using System.Collections.Generic;
using Core.Business.Entities.Notification;
using Core.Web.Api;

namespace Core.Api.Drivers.Server.Entities
{
    public class SendNotificationByPermissions
    {
        public class Request
        {
            public int CompanyId { get; set; }
            public List<int> UserIds { get; set; }
            public List<int> Permissions { get; set; }
            public string Title { get; set; }
            public Json Content { get; set; }
            public bool CoverAllPermission { get; set; }
            public string TypeOfEmail { get; set; }
        }

        public class Response : ResponseBase
        {
        }
    }
}
