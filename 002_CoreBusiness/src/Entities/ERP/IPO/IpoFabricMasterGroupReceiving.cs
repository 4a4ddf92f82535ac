/*
 * Maps a received fabric lot of an IPO fabric group: supplier and received quantities, roll count,
 * locations, QA and warehouse flags, and the pass/fail shipping-sample result. Query loads lots
 * with the received unit's code joined in. QueryForInspection also joins the linked shipping
 * sample request detail and request, which fills LDType and the request id. UpdateReceiving marks
 * a group's lots as received in the warehouse. UpdateInfo builds updates for a single lot,
 * including recomputing Weight from that lot's roll rows.
 */
using System;
using System.Collections.Generic;
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.Acc.Enum;
using Core.Business.Entities.ERP.Configs;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Exceptions;
using Core.Utility.Json;
using Newtonsoft.Json;
//using MainDb.Mapping;
using static Core.Business.Services.Where;

namespace Core.Business.Entities.ERP.IPO
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.Receivings]", NeedValidateDelete = true)]
    public class IpoFabricMasterGroupReceiving : MainDb.Entity<IpoFabricMasterGroupReceiving>, IModel<int>, ICompanyValidate
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupReceivingId { get; set; }
        [Field]
        public int CompanyId { get; set; }
        [Field]
        public int IPOFabricMasterGroupId { get; set; }

        [Field(Name = "LOT"), ValidatorRequire]
        public string LOT { get; set; }
        [Field]
        public bool? ShippingSampleInspection { get; set; }

        /// <summary>
        /// Only true gives "PASS"; both false and null give "FAIL", so a lot with
        /// ShippingSampleInspection = null shows FAIL.
        /// </summary>
        public string ShippingSampleInspectionName
        {
            get
            {
                return this.ShippingSampleInspection == true ? "PASS" : "FAIL";
            }
        }

        [Field]
        public string FailReason { get; set; }

        /// <summary>
        /// QueryForInspection matches ObjectId to ShippingSampleRequestDetailId, so for the lots it
        /// loads this holds a shipping sample request detail id.
        /// </summary>
        [Field]
        public int ObjectId { get; set; }
        [Field]
        public ObjectType ObjectType { get; set; }

        [Field]
        public int? TotalRoll { get; set; }
        [Field]
        public decimal? ReceivedQtyOfSupplier { get; set; }

        [Field]
        public string LocationNames { get; set; }
        [Field]
        public string LocationIds { get; set; }

        [Field]
        public int UnitIdReceived { get; set; }
        /// <summary>
        /// Not a [Field]; Query and QueryForInspection fill it from the Code of the Unit matched by
        /// UnitIdReceived.
        /// </summary>
        public string UnitNameReceived { get; set; }

        [Field]
        public decimal? ReceivedQty { get; set; }
        [Field]
        public decimal? Weight { get; set; }

        [Field]
        public DateTime? ReceivedDate { get; set; }
        /// <summary>
        /// Read-only copy of ReceivedDate serialized through DateTimeNullConverter; SentQADateShow
        /// below does the same for SentQADate.
        /// </summary>
        [JsonConverter(typeof(DateTimeNullConverter))]
        public DateTime? ReceivedDateShow => this.ReceivedDate;

        [Field]
        public DateTime? SentQADate { get; set; }
        [JsonConverter(typeof(DateTimeNullConverter))]
        public DateTime? SentQADateShow => this.SentQADate;

        [Field]
        public bool SentQA { get; set; }

        [Field]
        public string Remark { get; set; }

        [Field]
        public bool WHReceived { get; set; }


        /// <summary>
        /// LDType and ShippingSampleRequestId are not columns; only the joins in QueryForInspection
        /// populate them.
        /// </summary>
        [PropertyInfo]
        public LDType LDType { get; set; }
        [PropertyInfo]
        public int ShippingSampleRequestId { get; set; }

        [JsonIgnore]
        public int Key
        {
            get { return this.IPOFabricMasterGroupReceivingId; }
            set { this.IPOFabricMasterGroupReceivingId = value; }
        }

        #region DataSource
        public class Query : Services.DataSourceAuto<IpoFabricMasterGroupReceiving>
        {
            [Services.Where.Equal]
            public int IPOFabricMasterGroupId { get; set; }

            /// <summary>
            /// AllowDefault = true lets the filter apply at the default value too, so an unset
            /// ObjectId still yields ObjectId &gt;= 0.
            /// </summary>
            [Services.Where.GreaterOrEqual(AllowDefault = true)]
            public int ObjectId { get; set; }

            [Services.Where.In(Field = "IPOFabricMasterGroupReceivingId")]
            public List<int> IPOFabricMasterGroupReceivingIds { get; set; }

            protected override void OnBuilding()
            {
                this.JoinLeft<Unit>(f => f.UnitIdReceived).Get(f => f.Code, e => e.UnitNameReceived);
            }
        }

        public class QueryForInspection : Services.DataSourceAuto<IpoFabricMasterGroupReceiving>
        {
            [Services.Where.Equal]
            public int IPOFabricMasterGroupId { get; set; }

            [Services.Where.GreaterOrEqual(AllowDefault = true)]
            public int ObjectId { get; set; }

            [Services.Where.In(Field = "IPOFabricMasterGroupReceivingId")]
            public List<int> IPOFabricMasterGroupReceivingIds { get; set; }

            protected override void OnBuilding()
            {
                this.JoinLeft<Unit>(f => f.UnitIdReceived).Get(f => f.Code, e => e.UnitNameReceived);

                // Left joins the shipping sample request detail under alias "ssrdt", matching the
                // lot's ObjectId to ShippingSampleRequestDetailId, so lots with no matching detail
                // are still returned.
                this.JoinLeft<ShippingSampleRequestDetail>("ssrdt", e => e.ObjectId).KeyE(f => f.ShippingSampleRequestDetailId);
                
                // The second join goes through the detail alias "ssrdt" and copies LDType and the
                // request id back onto the lot; lots with no request leave them at their defaults.
                this
                    .JoinLeft<ShippingSampleRequest, ShippingSampleRequestDetail>("ssr", ssrdt => ssrdt.ShippingSampleRequestId)
                    .KeyE(f => f.ShippingSampleRequestId)
                    .Gets(f => f.LDType, f => f.ShippingSampleRequestId);
            }
        }
        #endregion

        #region UpdateWhReceivedDataSource
        /// <summary>
        /// WHReceived is never assigned in With, so its equality filter holds false. Where the
        /// builder applies that filter, only lots not yet received are updated, and lots already
        /// received keep their ReceivedDate.
        /// </summary>
        public class UpdateReceiving : Services.DataSourceAuto<IpoFabricMasterGroupReceiving>
        {
            [Services.Where.Equal]
            public int IPOFabricMasterGroupId { get; set; }

            [Services.Where.Equal]
            public bool WHReceived { get; set; }

            public static Services.ISourceUpdate<IpoFabricMasterGroupReceiving> With(int ipoFabricMasterGroupId)
            {
                // Every matched lot of the group gets WHReceived = true and the same ReceivedDate,
                // taken from the server's local clock through DateTime.Now.
                return new UpdateReceiving { IPOFabricMasterGroupId = ipoFabricMasterGroupId }
                    .Set(f => f.WHReceived, true)
                    .Set(f => f.ReceivedDate, DateTime.Now);
            }
        }
        #endregion

        #region UpdateInfo
        public class UpdateInfo : Services.DataSourceAuto<IpoFabricMasterGroupReceiving>
        {
            [Services.Where.Equal]
            public int IPOFabricMasterGroupReceivingId { get; set; }

            /// <summary>
            /// Returns an updater limited to one lot id with no columns set yet; callers chain Set
            /// or SetE calls onto it, as SetSumWeight does.
            /// </summary>
            public static Services.ISourceUpdate<IpoFabricMasterGroupReceiving> With(int ipoFabricMasterGroupReceivingId)
            {
                return new UpdateInfo
                {
                    IPOFabricMasterGroupReceivingId = ipoFabricMasterGroupReceivingId,
                }.GetUpdater();
            }

            /// <summary>
            /// SetE writes Weight as a SQL subquery that the database evaluates, so the sum
            /// reflects the detail rows at the time the update runs. For example, rolls weighing
            /// 10.5 and 12 give 22.5. SUM skips rows whose Weight is NULL, and a lot with no roll
            /// rows gets NULL. The id is an int placed directly into the SQL text.
            /// </summary>
            public static Services.ISourceUpdate<IpoFabricMasterGroupReceiving> SetSumWeight(int ipoFabricMasterGroupReceivingId)
            {
                return With(ipoFabricMasterGroupReceivingId)
                .SetE(f => f.Weight,
                $"(SELECT SUM(Weight) FROM [ERP.IPO.Fabrics.Masters.Groups.Receivings.Details] WHERE IPOFabricMasterGroupReceivingId = {ipoFabricMasterGroupReceivingId})");
                
            }
        }
        #endregion
    }
}
