/*
 * Maps one station row of a QA testing matrix: an inspection station and whether it is checked.
 * The station's name, display order and column come from attributes on the InspectionTypes value.
 * KeyForeign ties the row to its parent matrix, and GetDetails loads all rows of a matrix through
 * the company-scoped DataSource.
 */
using System.Collections.Generic;
using Core.Attributes;
using Core.Business.Entities.ERP.Inspections;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.Helper;
using Core.Utility;
//using MainDb.Mapping;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.IPO
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.QATestingMatrixDetails]", Name = "QA Testing Matrix Details")]
    public class IpoFabricQATestingMatrixDetail : MainDb.Entity<IpoFabricQATestingMatrixDetail>, IModel<int>, IEmpty, IModelForeign<int, IpoFabricQATestingMatrixDetail>, IModelForeign<int>
    {
        [FieldIdentity]
        public int QATestingMatrixDetailId { get; set; }
        [Field]
        public int QATestingMatrixId { get; set; }
        [Field]
        public InspectionTypes InspectionStation { get; set; }
        [PropertyInfo(Name = "Station")]
        public string InspectionStationName => EnumHelper<InspectionTypes, FieldInfoAttribute>.Inst.GetAttribute(InspectionStation)?.Name;
        public int InspectionStationDisplay => EnumHelper<InspectionTypes, InspectionTypesAttribute>.Inst.GetAttribute(InspectionStation).DisplayOrder;
        [PropertyInfo(Name = "Station Column")]
        public string InspectionStationColumn => EnumHelper<InspectionTypes, InspectionTypesAttribute>.Inst.GetAttribute(InspectionStation)?.Column;
        [Field]
        public bool? IsChecked { get; set; }

        public int Key
        {
            get { return this.QATestingMatrixDetailId; }
            set { this.QATestingMatrixDetailId = value; }
        }

        /// <summary>
        /// Always false, so a detail row is never treated as empty.
        /// </summary>
        public bool IsEmpty => false;

        /// <summary>
        /// Foreign key to the parent matrix; it reads and writes QATestingMatrixId.
        /// </summary>
        [JsonIgnore]
        public int KeyForeign
        {
            get { return this.QATestingMatrixId; }
            set { this.QATestingMatrixId = value; }
        }

        /// <summary>
        /// Stt and Editted are neither columns nor serialized, so they hold only in-memory state.
        /// </summary>
        [JsonIgnore]
        public int Stt { get; set; }

        [JsonIgnore]
        public bool Editted { get; set; }

        #region Methods
        /// <summary>
        /// Uses none of this instance's fields; key is the matrix id, and the result comes from
        /// DataSource's equality filter on QATestingMatrixId.
        /// </summary>
        public List<IpoFabricQATestingMatrixDetail> GetDetails(int key)
        {
            return new DataSource { QATestingMatrixId = key }.PrepairAndGet();
        }
        #endregion

        #region Datasource

        /// <summary>
        /// Builds on the ForCompany variant of the data source; GetDetails uses this class.
        /// </summary>
        public class DataSource : Services.DataSourceAuto<IpoFabricQATestingMatrixDetail>.ForCompany
        {
            [Services.Where.Equal]
            public int QATestingMatrixId { get; set; }
        }

        #endregion
    }
}
