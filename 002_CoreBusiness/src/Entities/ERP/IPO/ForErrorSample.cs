//using Core.ADOProvider.Attributes;
using Core.Attributes;
using Core.Business.Enums.ERP;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using System.Linq.Expressions;
//using schema = Core.Business.Schemas.ERP;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// Maps rows of the appearance-testing defects table, which is the same table name the
    /// IpoFabricMasterGroupInspectionRequestAppearanceTestingDefect entity uses, and reads one
    /// defect at a time together with its display names. Columns marked Field are stored. The
    /// codes, names and control values that have no Field attribute get their values only from the
    /// joins in the nested Query. Query filters on the defect identity and left-joins the parent
    /// appearance testing (alias "firat") for its request, receiving and machine ids. It then joins
    /// the defect position, density and defect-detail tables for their names, code and description.
    /// Unlike the defect entity, this class has no lot id, company id or IsEmpty check.
    /// </summary>
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.AppearanceTestings.Defects]")]
    public class ForErrorSample : MainDb.Entity<ForErrorSample>, IModel<int>
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestAppearanceTestingDefectId { get; set; }
        [Field]

        public int IPOFabricMasterGroupInspectionRequestAppearanceTestingId { get; set; }
        [Field]
        public int FabricDefectTypeId { get; set; }

        [Field]
        public int FabricDefectDetailId { get; set; }
        [PropertyInfo(Name = "Error Code")]
        public string FabricDefectDetailCode { get; set; }
        [PropertyInfo(Name = "Error Name")]
        public string FabricDefectDetailDescription { get; set; }
        [Field]
        public int? Minor { get; set; }
        [Field]
        public int? Major { get; set; }
        [Field]
        public int? FabricDefectPositionId { get; set; }
        public string FabricDefectPositionName { get; set; }

        [Field]
        public int? FabricDefectPositionId_Density { get; set; }
        public string FabricDefectPositionName_Density { get; set; }

        [Field]
        public string Remark { get; set; }
        [Field(Name = "Sample Error")]
        public bool? SampleError { get; set; }
        [Field(Name = "Fabric Error Code")]
        public string SampleErrorCode { get; set; }
        [Field(Name ="ReChecked")]
        public bool ReChecked { get; set; }
        #region Control
        [PropertyInfo(Name = "Stt")]
        public int Row { get; set; }
        [PropertyInfo]
        public int IPOFabricMasterGroupInspectionRequestId { get; set; }

        [PropertyInfo]
        public int IPOFabricMasterGroupReceivingId { get; set; }
        
        [PropertyInfo]
        public int MachineId { get; set; }

        /// <summary>
        /// Key reads and writes the identity column, so setting Key targets the same row as setting
        /// IPOFabricMasterGroupInspectionRequestAppearanceTestingDefectId directly.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Key
        {
            get
            {
                return IPOFabricMasterGroupInspectionRequestAppearanceTestingDefectId;
            }
            set
            {
                IPOFabricMasterGroupInspectionRequestAppearanceTestingDefectId = value;
            }
        }


        #endregion Control

       
        public class Query : DataSourceAuto<ForErrorSample>
        {
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestAppearanceTestingDefectId { get; set; }
            


            protected override void OnBuilding()
            {
                // The alias "firat" names this join. MachineId is read here but has no Field
                // attribute, so it only has a value on rows loaded through this Query.
                this.JoinLeft<IpoFabricMasterGroupInspectionRequestAppearanceTesting>(alias: "firat")
                 .Gets(e => e.IPOFabricMasterGroupInspectionRequestId,
                       e => e.IPOFabricMasterGroupReceivingId,
                     e => e.MachineId);
                this.JoinLeft<IpoFabricDefectPosition>()
                    .Get(f => f.Name,
                         e => e.FabricDefectPositionName, false);

                // The density join is keyed on FabricDefectPositionId_Density, so the density name
                // comes from that column and not from FabricDefectPositionId.
                this.JoinLeft<IpoFabricDefectDensity>(f => f.FabricDefectPositionId_Density)
                    .Get(f => f.Name,
                         e => e.FabricDefectPositionName_Density, false);


                this.JoinLeft<IpoFabricDefectDetail>()
                    .Get(f => f.Code,
                         e => e.FabricDefectDetailCode, false)
                    .Get(f => f.Description,
                         e => e.FabricDefectDetailDescription, false);
            }
        }
    }

    
}
