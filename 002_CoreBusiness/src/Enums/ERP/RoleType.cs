/*
 * Byte-backed user role, where member names and display labels differ; for example Mer is shown as
 * "MERCH".
 */
using Core.Attributes;

namespace Core.Business.Enums.ERP {
    public enum RoleType : byte {
        [FieldInfo(Name = "-- Role --")] Unknown = 0,
        [FieldInfo(Name = "MERCH")] Mer = 1,
        [FieldInfo(Name = "CLIENT")] Client = 2,
        [FieldInfo(Name = "FINANCE")] Finance = 3,
    }
}
