/*
 * Testing-printing result row for a receiving. It reuses the metal detection base columns: result,
 * failed quantity, reason and standard detail. It adds a nullable IsCheckByGrayScale flag and its
 * own identity key and table. Its DataSource fills Name through the same two left joins as the
 * metal detection DataSource.
 */
using Core.Attributes;
using Newtonsoft.Json;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Business.Entities.CRM.TrimPO;
using Core.Business.Services;
using Core.Business.Entities.ERP.TrimPO.Inspections;

namespace Core.Business.Entities.ERP.TrimPO
{
    /// <summary>
    /// The TableName constant below feeds this TableInfo attribute.
    /// </summary>
    [TableInfo(TableName = TableName, Name = "IpoTrimMasterGroupReceivingInspectionTestingPrintingDetail")]
    public class IpoTrimMasterGroupReceivingInspectionTestingPrintingDetail : InspectionMetalDetectionDetailBase<IpoTrimMasterGroupReceivingInspectionTestingPrintingDetail>, IModel<int>
    {
        /// <summary>
        /// Db table name
        /// </summary>
        public const string TableName = "[ERP.IPO.Trims.Masters.Groups.Receivings.Inspections.Testings.Printings.Details]";
        /// <summary>
        /// Khóa chính
        /// </summary>
        [FieldIdentity()]
        public int IPOTrimMasterGroupReceivingInspectionTestingPrintingDetailId { get; set; }


        /// <summary>
        /// IsCheckByGrayScale
        /// </summary>
        [Field()]
        public bool? IsCheckByGrayScale { get; set; }

        /// <summary>
        /// Key aliases the identity column for IModel&lt;int&gt; and is excluded from JSON.
        /// </summary>
        [JsonIgnore()]
        public int Key
        {
            get { return this.IPOTrimMasterGroupReceivingInspectionTestingPrintingDetailId; }
            set { this.IPOTrimMasterGroupReceivingInspectionTestingPrintingDetailId = value; }
        }

        public class DataSource : DataSourceAuto<IpoTrimMasterGroupReceivingInspectionTestingPrintingDetail>
        {
            /// <summary>
            /// Equality filter selecting the rows of one receiving.
            /// </summary>
            [Core.Business.Services.Where.Equal()]
            public int IPOTrimMasterGroupReceivingId { get; set; }

            protected override void OnBuilding()
            {
                // Left join to the standard detail under alias "qasd", which the next join chains
                // from.
                this.JoinLeft<TrimQualityAgreementStandardDetail>("qasd");

                // Reaches TrimInspectionDetail through qasd.DetailId and copies its Name into this
                // row's Name.
                this.JoinLeft<TrimInspectionDetail, TrimQualityAgreementStandardDetail>("dt", qasd => qasd.DetailId)
                    .KeyE(s => s.TrimInspectionDetailId)
                    .Get(l => l.Name, e => e.Name, false);

            }
        }


    }
}
