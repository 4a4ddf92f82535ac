/*
 * Gray-scale readings attached to the physical inspection rows of a receiving. On top of the base
 * gray-scale columns, each row stores the id of the physical detail it belongs to. GetDetails
 * builds this type's DataSource with a receiving id and returns the matching rows. GrayScaleName
 * is filled from a left join to GrayScale. The instance GetDetails is called on is never read, so
 * any instance, even a fresh one, can load the list.
 */
using System.Collections.Generic;
using Core.Attributes;
using Newtonsoft.Json;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Business.Services;
//using Core.Web.Helpers;
using Core.Business.Entities.CRM.TrimPO;
using static Core.Business.Entities.ERP.ShippingSample.QALabs.ShippingSample.QALabs;
using Core.Business.Enums.ERP;

namespace Core.Business.Entities.ERP.TrimPO
{
    /// <summary>
    /// Besides IModel&lt;int&gt; through Key, it declares the foreign-key and empty-row interfaces;
    /// KeyForeign and IsEmpty come from the base class.
    /// </summary>
    [TableInfo(TableName = TableName, Name = "IpoTrimMasterGroupReceivingInspectionPhysicalDetailGrayScale")]
    public class IpoTrimMasterGroupReceivingInspectionPhysicalDetailGrayScale : InspectionPhysicalDetailGrayScaleBase<IpoTrimMasterGroupReceivingInspectionPhysicalDetailGrayScale>, IModel<int>, IModelForeign<int, IpoTrimMasterGroupReceivingInspectionPhysicalDetailGrayScale>, IModelForeign<int>, IEmpty
    {

        /// <summary>
        /// GetDetails
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public System.Collections.Generic.List<IpoTrimMasterGroupReceivingInspectionPhysicalDetailGrayScale> GetDetails(int key)
        {
            // The key is matched against IPOTrimMasterGroupReceivingId, not the physical detail
            // id. For example, GetDetails(42) returns the gray-scale rows of every physical detail
            // whose receiving id is 42.
            return new IpoTrimMasterGroupReceivingInspectionPhysicalDetailGrayScale.DataSource()
            {
                IPOTrimMasterGroupReceivingId = key,
            }.PrepairAndGet();
        }

        /// <summary>
        /// Db table name
        /// </summary>
        public const string TableName = "[ERP.IPO.Trims.Masters.Groups.Receivings.Inspections.Physicals.Details.GrayScales]";
        /// <summary>
        /// Khóa chính
        /// </summary>
        [FieldIdentity()]
        public int IPOTrimMasterGroupReceivingInspectionPhysicalDetailGrayScaleId { get; set; }
        /// <summary>
        /// Key aliases the identity column and is excluded from JSON.
        /// </summary>
        [JsonIgnore()]
        public int Key
        {
            get { return this.IPOTrimMasterGroupReceivingInspectionPhysicalDetailGrayScaleId; }
            set { this.IPOTrimMasterGroupReceivingInspectionPhysicalDetailGrayScaleId = value; }
        }

        /// <summary>
        /// IPOTrimMasterGroupReceivingInspectionPhysicalDetailId
        /// </summary> 
        [Field()]
        public int IPOTrimMasterGroupReceivingInspectionPhysicalDetailId { get; set; }

        public class DataSource : DataSourceAuto<IpoTrimMasterGroupReceivingInspectionPhysicalDetailGrayScale>
        {
            /// <summary>
            /// The sole filter, set by GetDetails.
            /// </summary>
            [Core.Business.Services.Where.Equal()]
            public int IPOTrimMasterGroupReceivingId { get; set; }

            protected override void OnBuilding()
            {

                // The left join keeps readings with no matching gray scale; Get copies
                // GrayScale.GrayScaleName into the display-only GrayScaleName.
                this.JoinLeft<GrayScale>()
                   .Get(e => e.GrayScaleName, f => f.GrayScaleName, false);
            }
        }


    }
}
