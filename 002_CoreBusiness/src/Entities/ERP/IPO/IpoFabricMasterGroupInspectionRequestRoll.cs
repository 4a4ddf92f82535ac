//using Core.ADOProvider.Attributes;
using Core.Business.Entities.ERP.WH.Locations;
using Core.Business.Enums.ERP;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
//using schema = Core.Business.Schemas.ERP;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// Maps one fabric roll picked for an inspection request and tied to a receiving detail and its
    /// receiving, with the roll code, cut date, requested roll and cut test quantity. KeyForeign
    /// links the roll to its request, and GetDetails returns a request's rolls through Query. Query
    /// reaches the receiving in two steps: first the receiving detail under alias "rtd", then the
    /// receiving through that detail's receiving id, which fills LOT and TotalRoll. Query2 filters
    /// by request id and receiving id but adds no joins, so its rows leave LOT and TotalRoll unset.
    /// </summary>
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InSpectionRequests.Rolls]", Name = "Roll")]
    public class IpoFabricMasterGroupInspectionRequestRoll : MainDb.Entity<IpoFabricMasterGroupInspectionRequestRoll>, IModel<int>, IModelForeign<int, IpoFabricMasterGroupInspectionRequestRoll>, IModelForeign<int>, IEmpty
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestRollId { get; set; }
        [Field]
        public int IPOFabricMasterGroupInspectionRequestId { get; set; }

        [Field]
        public int IPOFabricMasterGroupReceivingDetailId { get; set; }

        [Field]
        public int IPOFabricMasterGroupReceivingId { get; set; }

        [Field]
        public string RollCode { get; set; }

        [Field]
        [Newtonsoft.Json.JsonConverter(typeof(Utility.Json.DateNullConverter))]
        public DateTime? CutDate { get; set; }

        [Field]
        public string RollRequest { get; set; }
        [Field]
        public string RollRequestCode { get; set; }
        [Field(Name = "Cut Test Qty (m)")]
        public decimal CutTestQty { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public int Key
        {
            get
            {
                return IPOFabricMasterGroupInspectionRequestRollId;
            }
            set
            {
                IPOFabricMasterGroupInspectionRequestRollId = value;
            }
        }

        /// <summary>
        /// LOT and TotalRoll have no Field attribute. Their values come only from the receiving
        /// join in Query.
        /// </summary>
        public string LOT { get; set; }
        public int TotalRoll { get; set; }


        #region Control
        [Newtonsoft.Json.JsonIgnore]
        public int KeyForeign
        {
            get
            {
                return IPOFabricMasterGroupInspectionRequestId;
            }
            set
            {
                IPOFabricMasterGroupInspectionRequestId = value;
            }
        }
        [Newtonsoft.Json.JsonIgnore]
        public int Stt { get; set; }
        #endregion Control

        #region Proccess 
        [Newtonsoft.Json.JsonIgnore]
        public bool Editted { get; set; }
        #endregion Proccess
        #region Reference

        #endregion Reference

        #region Empty
        /// <summary>
        /// Always false, so no roll row counts as empty, whatever its fields hold.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return false;
            }
        }
        #endregion Empty

        public List<IpoFabricMasterGroupInspectionRequestRoll> GetDetails(int key)
        {
            return new Query()
            {
                IPOFabricMasterGroupInspectionRequestId = key
            }.PrepairAndGet();
        }


        public class Query : DataSourceAuto<IpoFabricMasterGroupInspectionRequestRoll>
        {
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestId { get; set; }

            protected override void OnBuilding()
            {
                this.JoinLeft<IpoFabricMasterGroupReceivingDetail>(alias: "rtd");
                // The receiving is joined through the "rtd" detail's receiving id, not through the
                // roll's own IPOFabricMasterGroupReceivingId column. LOT and TotalRoll therefore
                // follow the receiving detail that the roll points at.
                this.JoinLeft<IpoFabricMasterGroupReceiving, IpoFabricMasterGroupReceivingDetail>(rtd => rtd.IPOFabricMasterGroupReceivingId)
                    .Gets(f => f.LOT,
                          f => f.TotalRoll);

            }
        }
        /// <summary>
        /// Narrows rolls by both request id and receiving id. It has no OnBuilding of its own, so
        /// it adds none of Query's joins.
        /// </summary>
        public class Query2 : DataSourceAuto<IpoFabricMasterGroupInspectionRequestRoll>
        {
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestId { get; set; }
            [Equal]
            public int IPOFabricMasterGroupReceivingId { get; set; }



        }
    }
}
