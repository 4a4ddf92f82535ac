/*
 * Describes one detail row of a shipping sample request as a generic entity over TDetail. The row
 * holds the lot, its quantity, the color shade and hand feel check results with their fail reasons
 * and standards, and a receive date. Properties marked Field or FieldIdentity form the stored row.
 * Those marked FieldDenyUpdate carry follow-up choices and skip-request state alongside it.
 * FailReason and the View properties are computed from the others for output.
 */
using Core.Business.Entities.ERP.PO;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
//using MainDb.Services.Actives;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Configs;
//using Core.Business.Services.Include;
using Core.DataBase.ADOProvider;
//using Core.DataBase.ADOProvider.IDb;
//using Core.DataBase.Services.Arguments;
using static Core.Business.Entities.ERP.Configs.UnitOfMeasurement;

namespace Core.Business.Entities.ERP.IPO
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.ShippingSampleRequests.Details]")]
    public class ShippingSampleRequestDetail<TDetail> : MainDb.Entity<TDetail>, IModel<int> where TDetail : ModelBase, new()
    {
        [FieldIdentity]
        public int ShippingSampleRequestDetailId { get; set; }
        [Field]
        public int ShippingSampleRequestId { get; set; }
        [Field]
        public int IPOFabricMasterGroupId { get; set; }
        [Field(Name = "LOT")]
        public string LOT { get; set; }
        [Field(Name = "Qty")]
        public decimal? QtyLOT { get; set; }
        [Field]
        public bool? ColorShade { get; set; }
        [Field]
        public bool? HandFeel { get; set; }
        [Field]
        public bool? FinalResult { get; set; }
      /// <summary>
      /// Joins the color shade reason and then the hand feel reason with no separator. C# treats a
      /// null part as empty, so with both null the result is an empty string, and "Too dark" plus
      /// "Rough" gives "Too darkRough".
      /// </summary>
      public string FailReason => FailReasonColorShade + FailReasonHandFeel;
        [Field]
        public DateTime? ShippingSampleReceiveDate { get; set; }
        /// <summary>
        /// Read-only copy of ShippingSampleReceiveDate that is serialized through
        /// DateTimeNullConverter, so JSON gets the converted form while the stored property keeps
        /// the raw value.
        /// </summary>
        [JsonConverter(typeof(Utility.Json.DateTimeNullConverter))]
        public DateTime? ShippingSampleReceiveDateView => ShippingSampleReceiveDate;
        [Field]
        public string Remark { get; set; }
        [Field]
        public int ShippingSampleRequestDetailParentId { get; set; }
        [Field]
        public int GreyScaleId { get; set; }
        [Field]
        public string HandFeelStandardIds { get; set; }
        [Field]
        public string FailReasonHandFeel { get; set; }
        [Field]
        public string FailReasonColorShade { get; set; }
        [Field]
        public int ColorShadeStandardId { get; set; }
        /// <summary>
        /// Satisfies IModel&lt;int&gt; by reading and writing the identity column; JsonIgnore keeps
        /// the id from being serialized a second time under this name.
        /// </summary>
        [JsonIgnore]
        public int Key { get => ShippingSampleRequestDetailId; set => ShippingSampleRequestDetailId = value; }
        /// <summary>
        /// From here down each property carries FieldDenyUpdate instead of Field, which keeps these
        /// request choices and skip-request values apart from the stored columns above.
        /// </summary>
        [FieldDenyUpdate]
        public bool SendAgain { get; set; }
        [FieldDenyUpdate(Name = "Re-make")]
        public bool Remake { get; set; }
        [FieldDenyUpdate(Name = "Skip And Send To Receiving")]
        public bool SkipAndSendToReceiving { get; set; }
        [FieldDenyUpdate(Name = "Keep Current Lot Name")]
        public bool KeepCurrentLotName { get; set; }
        [FieldDenyUpdate(Name = "Change Lot Name")]
        public bool ChangeLotName { get; set; }
        [FieldDenyUpdate(Name = "New Lot Name")]
        public string NewLOT { get; set; }
        /// <summary>
        /// Nullable, unlike ShippingSampleRequestDetailParentId, so a missing child id stays
        /// distinct from 0.
        /// </summary>
        [FieldDenyUpdate]
        public int? ShippingSampleRequestDetailIdChild { get; set; }
        [FieldDenyUpdate]
        public bool SendReceiving { get; set; }
        [FieldDenyUpdate]
        public DateTime? SendReceivingDate { get; set; }
        [JsonConverter(typeof(Utility.Json.DateTimeNullConverter))]
        public DateTime? SendReceivingDateView => SendReceivingDate;
        [FieldDenyUpdate]
        public bool ProcessedFail { get; set; }
        [FieldDenyUpdate]
        public bool Copy { get; set; }
        [FieldDenyUpdate]
        public int LastSkipShippingSampleRequestId { get; set; }
        [FieldDenyUpdate]
        public string LastSkipShippingSampleRequestCode { get; set; }
        [FieldDenyUpdate]
        public SkipShippingSampleRequestStatus LastSkipShippingSampleRequestStatus { get; set; }
    }
}
