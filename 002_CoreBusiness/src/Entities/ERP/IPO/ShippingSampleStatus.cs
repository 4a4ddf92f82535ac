/*
 * Shipping sample states with display data: a CSS background class, a text class and a hex colour
 * per state, while Unknown carries only a placeholder name.
 */
using Core.Attributes;

namespace Core.Business.Entities.ERP.IPO
{
    public enum ShippingSampleStatus : byte
    {
        [ShippingSampleStatus(Name = "-- Shipping Sample Status --")]
        Unknown = 0,
        [ShippingSampleStatus(Name = "Draft", BgColor = "bg-gray", TextColor = "text-gray", BgColorHex = "#6c757d")]
        Draft = 1,
        [ShippingSampleStatus(Name = "Waiting", BgColor = "bg-yellow", TextColor = "text-yellow", BgColorHex = "#f39c12")]
        Waiting = 2,
        /// <summary>
        /// Values jump from 2 to 8, 14 and 64, so no code may treat them as consecutive; Accepted
        /// displays as Accept and Approved as Finished.
        /// </summary>
        [ShippingSampleStatus(Name = "Accept", BgColor = "bg-blue", TextColor = "text-blue", BgColorHex = "#0073b7")]
        Accepted = 8,
        [ShippingSampleStatus(Name = "Finished", BgColor = "bg-green", TextColor = "text-green", BgColorHex = "#00a65a")]
        Approved = 14,
        [ShippingSampleStatus(Name = "Rejected", BgColor = "bg-red", TextColor = "text-red", BgColorHex = "#dd4b39")]
        Rejected = 64,
    }
}
