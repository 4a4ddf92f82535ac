//using Core.ADOProvider.Attributes;
using Core.Attributes;
using Core.Business.Entities.ERP.Inspections;
using Core.Business.Enums.ERP;
using Core.Business.Services;
//using Core.Business.Services.Relationship;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
//using schema = Core.Business.Schemas.ERP;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// Maps one defect found during appearance testing, linked to its parent testing record through
    /// KeyForeign, and loads defect lists for one or more testings. GetDetails builds a Query with
    /// the parent testing id and returns the rows from PrepairAndGet. The Query left-joins the
    /// parent testing (alias "firat"), the inspection lot (alias "i"), and the defect position,
    /// density and defect-detail tables. Its filters that carry an Alias point at those joined
    /// tables. IsEmpty reports a row with no counts, positions or remark, while Stt and Editted
    /// carry no Field attribute and sit in the Control and Proccess regions.
    /// </summary>
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.AppearanceTestings.Defects]")]
    public class IpoFabricMasterGroupInspectionRequestAppearanceTestingDefect : MainDb.Entity<IpoFabricMasterGroupInspectionRequestAppearanceTestingDefect>, IModel<int>, IModelForeign<int, IpoFabricMasterGroupInspectionRequestAppearanceTestingDefect>, IModelForeign<int>, IEmpty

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
        public int IPOFabricMasterGroupInspectionRequestLOTId { get; set; }
        [Field]
        public string Remark { get; set; }
        [Field(Name = "Sample Error")]
        public bool? SampleError { get; set; }
        [FieldSearch(Name = "Fabric Error Code")]
        public string SampleErrorCode { get; set; }
        [Field(Name = "Pass")]
        public bool ReChecked { get; set; }
        [Field]
        public int CompanyId { get; set; }
        /// <summary>
        /// SentToQALab has no Field attribute. Its value comes from the inspection lot through the
        /// "i" join in Query, and the Query filter of the same name compares against that joined
        /// value.
        /// </summary>
        public bool SentToQALab { get; set; }

        #region Control
        [PropertyInfo(Name = "Stt")]
        public int Row { get; set; }
        public int IPOFabricMasterGroupInspectionRequestId { get; set; }
        public int IPOFabricMasterGroupReceivingId { get; set; }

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
        /// <summary>
        /// KeyForeign maps onto the parent testing id, so assigning it moves the defect under
        /// another testing record. Key maps onto the defect's own identity.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int KeyForeign
        {
            get
            {
                return IPOFabricMasterGroupInspectionRequestAppearanceTestingId;
            }
            set
            {
                IPOFabricMasterGroupInspectionRequestAppearanceTestingId = value;
            }
        }

        public int Stt { get; set; }
        #endregion Control

        #region Proccess 
        public bool Editted { get; set; }
        #endregion Proccess
        #region Reference
        #endregion Reference

        #region Empty
        /// <summary>
        /// IsEmpty is true only when all five checks hold: Minor, Major and both position ids pass
        /// NullOrZero, and Remark passes IsNull. The array is built before All runs, so every check
        /// is evaluated, and a single failing check is enough to make the row non-empty.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsEmpty
        {
            get
            {
                return new[]
                {
                    this.Minor.NullOrZero(),
                    this.Major.NullOrZero(),
                    this.FabricDefectPositionId.NullOrZero(),
                    this.FabricDefectPositionId_Density.NullOrZero(),
                    this.Remark.IsNull()
                }.All(e => e);
            }
        }
        /// <summary>
        /// Returns the defects of one testing record. The key becomes the Query's parent-id filter,
        /// and the other Query filters keep their defaults, so SampleError and SentToQALab stay
        /// null.
        /// </summary>
        public List<IpoFabricMasterGroupInspectionRequestAppearanceTestingDefect> GetDetails(int key)
        {
            return new Query()
            {
                IPOFabricMasterGroupInspectionRequestAppearanceTestingId = key,
            }.PrepairAndGet();
        }
        #endregion Empty

        public class Query : DataSourceAuto<IpoFabricMasterGroupInspectionRequestAppearanceTestingDefect>
        {
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestAppearanceTestingId { get; set; }
            [Equal]
            public bool? SampleError { get; set; }
            /// <summary>
            /// The Alias "firat" matches the testing join in OnBuilding, so this filter applies to
            /// the receiving id read through that join and not to a column of the defects table.
            /// </summary>
            [Equal(Alias = "firat")]
            public int IPOFabricMasterGroupReceivingId { get; set; }
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestLOTId { get; set; }
            /// <summary>
            /// DetailIds is compared against the parent testing id column, so a single Query can
            /// collect the defects of several testing records at once.
            /// </summary>
            [In(Field = "IPOFabricMasterGroupInspectionRequestAppearanceTestingId")]
            public List<int> DetailIds { get; set; }
            [Equal(Alias = "i")]
            public bool? SentToQALab { get; set; }


            protected override void OnBuilding()
            {
                this.JoinLeft<IpoFabricMasterGroupInspectionRequestAppearanceTesting>(alias: "firat")
                 .Gets(e => e.IPOFabricMasterGroupInspectionRequestId,
                       e => e.IPOFabricMasterGroupReceivingId);

                // Alias "i" ties this join to the SentToQALab filter, which names the same alias,
                // so the two must keep the same alias.
                this.JoinLeft<FabricInspectionLot>(alias: "i")
                .Get(i => i.SentToQALab, e => e.SentToQALab, false);

                this.JoinLeft<IpoFabricDefectPosition>()
                    .Get(f => f.Name,
                         e => e.FabricDefectPositionName, false);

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
