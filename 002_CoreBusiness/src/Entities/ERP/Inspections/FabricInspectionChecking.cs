/*
 * Stores one check result per inspection type for an inspection request lot, with a nullable final
 * result and an update date. The nested Datasource looks results up by lot id and inspection type.
 */
using System;
using System.Linq.Expressions;
using Core.Attributes.Validators;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using MainDb.Services.Actives;

namespace Core.Business.Entities.ERP.Inspections
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.LOTs.Checkings]"
    ,Name = "Fabric Inspection LOT Checking"
    )]
    public class FabricInspectionChecking : MainDb.Entity<FabricInspectionChecking>, IModel<int>
    {
        [FieldIdentity] public int IPOFabricMasterGroupInspectionRequestLOT_CheckingId {get;set;}
        [Field] public int IPOFabricMasterGroupInspectionRequestLOTId {get;set;}
        [Field] public Business.Enums.ERP.FabricInspectionType FabricInspectionType {get;set;}
        /// <summary>
        /// Nullable, so a check with no result yet stays distinct from true or false.
        /// </summary>
        [Field] public bool? FinalResult {get;set;}
        
        [Field] public DateTime? UpdatedDate {get;set;}
        public int Key { get => IPOFabricMasterGroupInspectionRequestLOT_CheckingId; set => IPOFabricMasterGroupInspectionRequestLOT_CheckingId = value; }
        
        /// <summary>
        /// Setting both filter properties narrows results to one lot and one inspection type.
        /// </summary>
        public class Datasource : DataSourceAuto<FabricInspectionChecking>
        {
            [Where.Equal] public int IPOFabricMasterGroupInspectionRequestLOTId {get;set;}
            
            [Where.Equal] public Business.Enums.ERP.FabricInspectionType FabricInspectionType {get;set;}
        }
    }
}
