//using Core.ADOProvider.Attributes;
using Core.Attributes;
using Core.Business.Enums.ERP;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using static Core.Business.Entities.ERP.IPO.IpoFabricMasterGroupInspectionRequestDetail;
//using schema = Core.Business.Schemas.ERP;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// Maps one detail line of a fabric inspection request: a receiving that is cut for testing,
    /// with its cut date, requested roll, cut quantity, roll position and roll count. The table
    /// name and display name come from the nested TableAttribute applied here. KeyForeign links the
    /// line to its request, and GetDetails loads a request's lines through Query, which adds the
    /// receiving's LOT and location names. QueryQuickView joins the same receiving plus the request
    /// itself (alias "req") to fill the received, cut and stock quantities, which Query leaves at
    /// their defaults.
    /// </summary>
    [IpoFabricMasterGroupInspectionRequestDetail.TableAttribute]
    public class IpoFabricMasterGroupInspectionRequestDetail : MainDb.Entity<IpoFabricMasterGroupInspectionRequestDetail>, IModel<int>, IModelForeign<int, IpoFabricMasterGroupInspectionRequestDetail>, IModelForeign<int>, IEmpty
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestDetailId { get; set; }

        [Field]
        public int IPOFabricMasterGroupInspectionRequestId { get; set; }

        [Field]
        public int IPOFabricMasterGroupReceivingId { get; set; }

        [Field]
        [Newtonsoft.Json.JsonConverter(typeof(Utility.Json.DateNullConverter))]
        public DateTime? CutDate { get; set; }
        [Field]
        public string RollRequest { get; set; }
        [Field]
        public string RollRequestCode { get; set; }
        [Field(Name = "CutTest Qty (m)")]
        public decimal CutTestQty { get; set; }
        [Field]
        public RollPosition RollPosition { get; set; }
        /// <summary>
        /// RollPosition.Unknown yields an empty string. Any other value returns the Name of the
        /// FieldInfoAttribute on that enum member, looked up through the shared EnumHelper
        /// instance, or null when the member has no such attribute.
        /// </summary>
        [PropertyInfo]
        public string RollPositionName
        {

            get
            {
                if (RollPosition != RollPosition.Unknown)
                {
                    return Utility.Singleton<Utility.EnumHelper<RollPosition, FieldInfoAttribute>>.Inst.GetAttribute(RollPosition)?.Name;
                }
                return string.Empty;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public int Key
        {
            get
            {
                return IPOFabricMasterGroupInspectionRequestDetailId;
            }
            set
            {
                IPOFabricMasterGroupInspectionRequestDetailId = value;
            }
        }
        public string LOT { get; set; }


        [Field]
        public int TotalRollPerRequest { get; set; }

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
        /// Always false, so no detail line counts as empty, even one with no cut date or
        /// quantities.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return false;
            }
        }
        #endregion Empty

        /// <summary>
        /// ReceivedQty, LocationNames, TotalCutQty, StockInQty and StockOutQty carry PropertyInfo
        /// but no Field, so they only get values from the query joins. TotalCutQty is a
        /// non-nullable decimal, so on rows loaded through Query it shows 0, while StockInQty and
        /// StockOutQty show null.
        /// </summary>
        [PropertyInfo(Name = "Received Qty")]

        public Nullable<decimal> ReceivedQty { get; set; }
        [PropertyInfo(Name = "Location")]
        public string LocationNames { get; set; }

        [PropertyInfo(Name = "Total Cut Qty")]
        public decimal TotalCutQty { get; set; }

        [PropertyInfo(Name = "Stock In Qty")]
        public Nullable<decimal> StockInQty { get; set; }

        [PropertyInfo(Name = "Stock Out Qty")]
        public Nullable<decimal> StockOutQty { get; set; }

        /// <summary>
        /// Loads every detail of one request through Query, so LOT and LocationNames are set but
        /// the quick-view quantities are not.
        /// </summary>
        public List<IpoFabricMasterGroupInspectionRequestDetail> GetDetails(int key)
        {
            return new Query()
            {
                IPOFabricMasterGroupInspectionRequestId = key
            }.PrepairAndGet();
        }
        public class Query : DataSourceAuto<IpoFabricMasterGroupInspectionRequestDetail>
        {
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestId { get; set; }
            [Equal]
            public int IPOFabricMasterGroupReceivingId { get; set; }

            protected override void OnBuilding()
            {
                this.JoinLeft<IpoFabricMasterGroupReceiving>()
                    .Gets(f => f.LOT,
                          f => f.LocationNames);  

            }
        }

        public class QueryQuickView : DataSourceAuto<IpoFabricMasterGroupInspectionRequestDetail>
        {
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestId { get; set; }

            protected override void OnBuilding()
            {
                this.JoinLeft<IpoFabricMasterGroupReceiving>()
                    .Gets(f => f.LOT,
                          f => f.ReceivedQty,
                          f => f.LocationNames);
                // The "req" join reads request-level totals, so every detail row of the same
                // request repeats the same TotalCutQty, StockInQty and StockOutQty.
                this.JoinLeft<IpoFabricMasterGroupInspectionRequest>("req")
                    .Gets(f=>f.TotalCutQty,
                      f=> f.StockInQty,
                      f=> f.StockOutQty
                    );
            }
        }
        /// <summary>
        /// Sets the mapped table name and the display name "Detail" in its constructor, so the
        /// attribute can be applied without arguments.
        /// </summary>
        public class TableAttribute : TableInfoAttribute
        {
            public TableAttribute()
            {
                TableName = "[ERP.IPO.Fabrics.Masters.Groups.InSpectionRequests.Details]";
                Name = "Detail";
            }
        }
    }
}
