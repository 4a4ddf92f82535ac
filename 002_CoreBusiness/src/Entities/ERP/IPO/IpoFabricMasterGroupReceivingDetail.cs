/*
 * Maps one roll of a received fabric lot, with its code, width, weight, packing-list quantity,
 * dates and QA flags. Query lists the rolls of one lot. DataSource joins the parent lot as "r", so
 * rolls can be filtered by group and, when CanSendInspection is true, narrowed to those eligible
 * for QA. UpdateSelected writes the Selected flag on a lot's rolls that have not yet been sent to
 * QA.
 */
using System;
using Core.Attributes;
using Core.Attributes.Validators;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Exceptions;
//using Core.Helper;
using Core.Utility;
using Core.Utility.Json;
//using MainDb.Mapping;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.IPO
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.Receivings.Details]")]
    public class IpoFabricMasterGroupReceivingDetail : MainDb.Entity<IpoFabricMasterGroupReceivingDetail>, IModel<int>
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupReceivingDetailId { get; set; }
        [Field]
        public int IPOFabricMasterGroupReceivingId { get; set; }
        [Field]
        public int RollStt { get; set; }
        [Field]
        public string RollCode { get; set; }
        /// <summary>
        /// ValidatorRange(Min = 0) rejects a negative width; Weight and PLQty below carry the same
        /// rule.
        /// </summary>
        [Field(Name ="Width"),ValidatorRange(Min = 0)]
        public decimal? Width { get; set; }
        [Field(Name ="Weight"), ValidatorRange(Min = 0)]
        public decimal? Weight { get; set; }
        [Field(Name ="PLQty"), ValidatorRange(Min = 0)]
        public decimal? PLQty { get; set; }

        [Field]
        public string PackingListNo { get; set; }

        /// <summary>
        /// DataSource requires Selected for QA eligibility, and UpdateSelected is what writes it.
        /// </summary>
        [Field]
        public bool Selected { get; set; }
        [Field]
        public DateTime? PLReceivedDate { get; set; }
        [JsonConverter(typeof(DateTimeNullConverter))]
        public DateTime? PLReceivedDateShow => this.PLReceivedDate;
        [Field]
        public DateTime? ReceivedDate { get; set; }
        [JsonConverter(typeof(DateTimeNullConverter))]
        public DateTime? ReceivedDateShow => this.ReceivedDate;
        [Field]
        public DateTime? SentQADate { get; set; }
        [JsonConverter(typeof(DateTimeNullConverter))]
        public DateTime? SentQADateShow => this.SentQADate;
        [Field]
        public bool SentQA { get; set; }
        [JsonIgnore]
        public int Key
        {
            get { return this.IPOFabricMasterGroupReceivingDetailId; }
            set { this.IPOFabricMasterGroupReceivingDetailId = value; }
        }

        #region DataSource
        public class Query : Services.DataSourceAuto<IpoFabricMasterGroupReceivingDetail>
        {
            [Services.Where.Equal]
            public int IPOFabricMasterGroupReceivingId { get; set; }
        }

        public class DataSource : Services.DataSourceAuto<IpoFabricMasterGroupReceivingDetail>
        {
            /// <summary>
            /// Has no Where attribute; it is read only in OnBuilding, to decide whether the
            /// eligibility conditions are added.
            /// </summary>
            public bool? CanSendInspection { get; set; }

            /// <summary>
            /// Alias "r" puts this filter on the joined lot table, because the roll rows carry only
            /// the lot id and not the group id.
            /// </summary>
            [Services.Where.Equal(Alias = "r")]
            public int IPOFabricMasterGroupId { get; set; }

            /// <summary>
            /// Excludes the roll with this id from the result.
            /// </summary>
            [Services.Where.NotEqual(Field = "IPOFabricMasterGroupReceivingDetailId")]
            public int ExcludeIPOFabricMasterGroupReceivingDetailId { get; set; }

            protected override void OnBuilding()
            {
                this.Join<IpoFabricMasterGroupReceiving>("r");
                // Only true adds the conditions; null or false leaves all rolls of the group in
                // the result.
                if (this.CanSendInspection == true)
                {
                    // A roll is eligible when its lot is warehouse-received, the roll itself is
                    // selected, and SentQA is NULL or 0, so rolls already sent to QA are never
                    // offered again.
                    this
                    .Where("r.WHReceived = 1")
                    .Where("e.Selected = 1")
                    .Where("(e.SentQA IS NULL OR e.SentQA = 0)");
                }
            }
        }
        #endregion

        #region UpdateSelectedDataSource
        public class UpdateSelected : Services.DataSourceAuto<IpoFabricMasterGroupReceivingDetail>
        {
            [Services.Where.Equal]
            public int IPOFabricMasterGroupReceivingId { get; set; }
            protected override void OnBuilding()
            {
                this.Join<IpoFabricMasterGroupReceiving>("r");
                // Rolls already sent to QA are left out, so their Selected value stays as it was.
                this.Where("(e.SentQA IS NULL OR e.SentQA = 0)");
            }
            public static Services.ISourceUpdate With(int ipoFabricMasterGroupReceivingId, bool selected)
            {
                return new UpdateSelected
                {
                    IPOFabricMasterGroupReceivingId = ipoFabricMasterGroupReceivingId
                }.Set(f => f.Selected, selected);
            }

        }
        #endregion
    }
}
