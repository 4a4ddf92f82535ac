/*
 * States of a skip shipping sample request, numbered 0 to 4 in sequence, with display names and
 * background and text CSS classes; unlike ShippingSampleStatus they carry no hex colour.
 */
using Core.Attributes;

namespace Core.Business.Entities.ERP.IPO
{
    public enum SkipShippingSampleRequestStatus : byte
    {
        [SkipShippingSampleRequestStatus(Name = "-- Skip Shipping Sample Request Status --")]
        Unknown = 0,
        [SkipShippingSampleRequestStatus(Name = "Draft", BgColor = "bg-gray", TextColor = "text-gray")]
        Draft = 1,
        [SkipShippingSampleRequestStatus(Name = "Waiting", BgColor = "bg-yellow", TextColor = "text-yellow")]
        Waiting = 2,
        [SkipShippingSampleRequestStatus(Name = "Approved", BgColor = "bg-green", TextColor = "text-green")]
        Approved = 3,
        [SkipShippingSampleRequestStatus(Name = "Rejected", BgColor = "bg-red", TextColor = "text-red")]
        Rejected = 4,
    }
}
