/*
 * Gray-scale readings attached to the testing-printing rows of a receiving. On top of the base
 * gray-scale columns, each row stores its testing-printing detail id. GetDetails loads every
 * reading of a receiving through the DataSource. GrayScaleName is filled from a left join to
 * GrayScale. The instance GetDetails runs on is not read, so a new instance can serve as the
 * loader.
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
    /// Key backs IModel&lt;int&gt;; KeyForeign and IsEmpty, from the base class, accompany the
    /// foreign-key and empty-row interfaces declared here.
    /// </summary>
    [TableInfo(TableName = TableName, Name = "IpoTrimMasterGroupReceivingInspectionTestingPrintingDetailGrayScale")]
    public class IpoTrimMasterGroupReceivingInspectionTestingPrintingDetailGrayScale : InspectionPhysicalDetailGrayScaleBase<IpoTrimMasterGroupReceivingInspectionTestingPrintingDetailGrayScale>, IModel<int>, IModelForeign<int, IpoTrimMasterGroupReceivingInspectionTestingPrintingDetailGrayScale>, IModelForeign<int>, IEmpty
    {

        /// <summary>
        /// GetDetails
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public System.Collections.Generic.List<IpoTrimMasterGroupReceivingInspectionTestingPrintingDetailGrayScale> GetDetails(int key)
        {
            // The key is a receiving id matched against IPOTrimMasterGroupReceivingId. For
            // example, GetDetails(7) returns the readings of all testing-printing details under
            // receiving 7, not those of one detail.
            return new IpoTrimMasterGroupReceivingInspectionTestingPrintingDetailGrayScale.DataSource()
            {
                IPOTrimMasterGroupReceivingId = key,
            }.PrepairAndGet();
        }


        /// <summary>
        /// Db table name
        /// </summary>
        public const string TableName = "[ERP.IPO.Trims.Masters.Groups.Receivings.Inspections.Testings.Printings.Details.GrayScales]";
        /// <summary>
        /// Khóa chính
        /// </summary>
        [FieldIdentity()]
        public int IPOTrimMasterGroupReceivingInspectionTestingPrintingDetailGrayScaleId { get; set; }

        /// <summary>
        /// Key aliases the identity column and is excluded from JSON.
        /// </summary>
        [JsonIgnore()]
        public int Key
        {
            get { return this.IPOTrimMasterGroupReceivingInspectionTestingPrintingDetailGrayScaleId; }
            set { this.IPOTrimMasterGroupReceivingInspectionTestingPrintingDetailGrayScaleId = value; }
        }

        /// <summary>
        /// IPOTrimMasterGroupReceivingInspectionTestingPrintingDetailId
        /// </summary> 
        [Field()]
        public int IPOTrimMasterGroupReceivingInspectionTestingPrintingDetailId { get; set; }

        public class DataSource : DataSourceAuto<IpoTrimMasterGroupReceivingInspectionTestingPrintingDetailGrayScale>
        {
            /// <summary>
            /// The only filter, set from GetDetails's key.
            /// </summary>
            [Core.Business.Services.Where.Equal()]
            public int IPOTrimMasterGroupReceivingId { get; set; }

            protected override void OnBuilding()
            {

                // The left join keeps readings that lack a matching gray scale; Get copies the
                // gray scale's name into the display-only GrayScaleName.
                this.JoinLeft<GrayScale>()
                   .Get(e => e.GrayScaleName, f => f.GrayScaleName, false);
            }
        }


    }
}
