/*
 * Mockup sending states with display name and background class; values are 0, 1, 3 and 4, with no
 * member for 2, and Drafting is the default.
 */
using Core.Attributes;

namespace Core.Business.Entities.ERP.Mockups
{
    public enum MockupStatus : byte
    {
        [MockupStatus(Name = "Drafting", BgColor = "bg-yellow")]
        Drafting = 0,
        [MockupStatus(Name = "Waiting To Send", BgColor = "bg-blue")]
        Waiting = 1,
        [MockupStatus(Name = "Sent", BgColor = "bg-green")]
        Sent = 3,
        [MockupStatus(Name = "Send Failed", BgColor = "bg-red")]
        Failed = 4,
    }
}
