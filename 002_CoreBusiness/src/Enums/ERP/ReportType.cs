/*
 * Byte-backed report kinds whose attributes give each one a display name and a Per value; the
 * values step by five, from FabricRelation = 5 to TrimList = 30.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Core.Business.Enums.ERP
{
    public enum ReportType : byte
    {
        [ReportTypeAttribute(Name = "-- Report Type --")] Unknown = 0,
        [ReportTypeAttribute(Name = "Fabric Relation", Per = Entities.Per.P_302)] FabricRelation = 5,
        /// <summary>
        /// UserPermission is the only member that sets HideFilterDateReport = true; every other
        /// type leaves it unset.
        /// </summary>
        [ReportTypeAttribute(Name = "User Permission", HideFilterDateReport = true, Per = Entities.Per.P_303)] UserPermission = 10,
        [ReportTypeAttribute(Name = "MCR", Per = Entities.Per.P_304)] MCR = 15,
        [ReportTypeAttribute(Name = "Fabric List", Per = Entities.Per.P_305)] FabricList = 20,
        [ReportTypeAttribute(Name = "Proforma Invoice", Per = Entities.Per.P_306)] ProformaInvoice = 25,
        [ReportTypeAttribute(Name = "Trim List", Per = Entities.Per.P_307)] TrimList = 30
    }
}
