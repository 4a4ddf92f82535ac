/*
 * Gray-scale readings attached to the testing-quality rows of a receiving. Each row adds its
 * testing-quality detail id to the base gray-scale columns. GetDetails fills the DataSource's
 * receiving filter and returns the rows. GrayScaleName is set from a left join to GrayScale.
 * Nothing on the instance GetDetails runs on is read, so any instance can act as the loader.
 */
using System.Collections.Generic;
using Core.Attributes;
using Newtonsoft.Json;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Business.Entities.CRM.TrimPO;
using Core.Business.Services;
//using Core.Web.Helpers;
using Core.Business.Enums.ERP;
using static Core.Business.Entities.ERP.ShippingSample.QALabs.ShippingSample.QALabs;

namespace Core.Business.Entities.ERP.TrimPO
{
    /// <summary>
    /// Key backs IModel&lt;int&gt;; the base class supplies KeyForeign and IsEmpty alongside the
    /// declared foreign-key and empty-row interfaces.
    /// </summary>
    [TableInfo(TableName = TableName, Name = "IpoTrimMasterGroupReceivingInspectionTestingQualityDetailGrayScale")]
    public class IpoTrimMasterGroupReceivingInspectionTestingQualityDetailGrayScale : InspectionPhysicalDetailGrayScaleBase<IpoTrimMasterGroupReceivingInspectionTestingQualityDetailGrayScale>, IModel<int>, IModelForeign<int, IpoTrimMasterGroupReceivingInspectionTestingQualityDetailGrayScale>, IModelForeign<int>, IEmpty
    {

        /// <summary>
        /// GetDetails
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public System.Collections.Generic.List<IpoTrimMasterGroupReceivingInspectionTestingQualityDetailGrayScale> GetDetails(int key)
        {
            // The key filters IPOTrimMasterGroupReceivingId. For example, GetDetails(15) returns
            // the readings of all testing-quality details under receiving 15.
            return new IpoTrimMasterGroupReceivingInspectionTestingQualityDetailGrayScale.DataSource()
            {
                IPOTrimMasterGroupReceivingId = key,
            }.PrepairAndGet();
        }

        /// <summary>
        /// Db table name
        /// </summary>
        public const string TableName = "[ERP.IPO.Trims.Masters.Groups.Receivings.Inspections.Testings.Qualities.Details.GrayScales]";
        /// <summary>
        /// Khóa chính
        /// </summary>
        [FieldIdentity()]
        public int IPOTrimMasterGroupReceivingInspectionTestingQualityDetailGrayScaleId { get; set; }

        /// <summary>
        /// Key aliases the identity column and is excluded from JSON.
        /// </summary>
        [JsonIgnore()]
        public int Key
        {
            get { return this.IPOTrimMasterGroupReceivingInspectionTestingQualityDetailGrayScaleId; }
            set { this.IPOTrimMasterGroupReceivingInspectionTestingQualityDetailGrayScaleId = value; }
        }

        /// <summary>
        /// IPOTrimMasterGroupReceivingInspectionTestingQualityDetailId
        /// </summary> 
        [Field()]
        public int IPOTrimMasterGroupReceivingInspectionTestingQualityDetailId { get; set; }

        public class DataSource : DataSourceAuto<IpoTrimMasterGroupReceivingInspectionTestingQualityDetailGrayScale>
        {
            /// <summary>
            /// The sole filter, set by GetDetails.
            /// </summary>
            [Core.Business.Services.Where.Equal()]
            public int IPOTrimMasterGroupReceivingId { get; set; }

            protected override void OnBuilding()
            {

                // The left join keeps unmatched readings; Get copies GrayScale.GrayScaleName into
                // the display-only property.
                this.JoinLeft<GrayScale>()
                   .Get(e => e.GrayScaleName, f => f.GrayScaleName, false);
            }
        }


    }
}
