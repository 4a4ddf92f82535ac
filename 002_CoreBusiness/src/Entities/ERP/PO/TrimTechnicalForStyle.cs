/*
 * Describes one trim technical request row, linked to a style and a purchase order, with the dates
 * and user ids for sending it to technical and back to merchandising, plus a reject reason and a
 * remark. Status text and colour are computed from attributes on the State enum value. The nested
 * DataSource adds the two user names through joins on Users and filters the rows by style.
 */
using Core.Business.Entities.ERP.Configs;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility.Json;
using Newtonsoft.Json;
using System;

namespace Core.Business.Entities.ERP.PO
{
    [TableInfo(TableName = "[ERP.PurchaseOrders.Trims.Technicals]", Name = "Trim Technical Request")]
    public class TrimTechnicalForStyle : MainDb.Entity<TrimTechnicalForStyle>, IModel<int>
    {
        [FieldIdentity]
        public int TrimTechnicalId { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldSearch(Name = "Request#")]
        public string RequestCode { get; set; }

        [FieldAttribute(Name = "Style# (Internal)")]
        public int StyleId { get; set; }

        [FieldAttribute(Name = "Order# (Internal)")]
        public int PurchaseOrderId { get; set; }


        [FieldAttribute(Name = "Sent Date")]
        [JsonConverter(typeof(DateTimeNullConverter))]
        public DateTime? SentTechnicalDate { get; set; }

        /// <summary>
        /// Only the user id is stored here; the DataSource's first Users join turns it into
        /// SentToTechnicalByUserName.
        /// </summary>
        [FieldAttribute(Name = "Sent By")]
        public int? SentToTechnicalByUserId { get; set; }

        [FieldAttribute(Name = "Sent To Mer Date")]
        [JsonConverter(typeof(DateTimeNullConverter))]
        public DateTime? SentMerDate { get; set; }

        [FieldAttribute(Name = "Sent To Mer By")]
        public int? SentToMerByUserId { get; set; }

        [FieldAttribute(Name = "Reject Reason")]
        public string ReasonOfReject { get; set; }

        [FieldDenyUpdate]
        public bool Deactived { get; set; }



        /// <summary>
        /// This has no column of its own; the DataSource join fills it by aliasing UserName to this
        /// property's name.
        /// </summary>
        [Core.Attributes.PropertyInfo(Name = "Sent By")]
        public string SentToTechnicalByUserName { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Sent To Mer By")]
        public string SentToMerByUserName { get; set; }

        [TrimTechnical.FieldStatusAttribute]
        public Core.Business.Entities.ERP.PO.PurchaseOrder.Style.Status State { get; set; }

        /// <summary>
        /// Looks up the StatusAttribute on the current State value through a shared EnumHelper
        /// instance and returns its Name; the ?. gives null when the lookup returns no attribute.
        /// </summary>
        [Core.Attributes.PropertyInfo(Name = "Status")]
        public string StateName => Utility.Singleton<Utility.EnumHelper<Core.Business.Entities.ERP.PO.PurchaseOrder.Style.Status, Core.Business.Entities.ERP.PO.PurchaseOrder.Style.StatusAttribute>>.Inst.GetAttribute(State)?.Name;

        /// <summary>
        /// Reads BgColor from the same StatusAttribute lookup that StateName uses.
        /// </summary>
        [Core.Attributes.PropertyInfo]
        public string StateColor => Utility.Singleton<Utility.EnumHelper<Core.Business.Entities.ERP.PO.PurchaseOrder.Style.Status, Core.Business.Entities.ERP.PO.PurchaseOrder.Style.StatusAttribute>>.Inst.GetAttribute(State).BgColor;


        [FieldDenyUpdate(Name = "Received Date"), JsonConverter(typeof(DateTimeNullConverter))]
        public DateTime? ReceiveDateOfTechnical { get; set; }

        /// <summary>
        /// This date uses DateNullConverter, while the other dates here use DateTimeNullConverter.
        /// </summary>
        [FieldDenyUpdate(Name = "Expect Receive Date"), JsonConverter(typeof(DateNullConverter))]
        public DateTime? ExpectReceiveDate { get; set; }

        [Core.DataBase.ADOProvider.Attributes.Field]
        public string Remark { get; set; }

        public TrimTechnical.InputBy TechnicalInputBy { get; set; }

        /// <summary>
        /// Returns an empty string for InputBy.None without calling EnumHelper; any other value
        /// yields the Name of the FieldInfoAttribute on that enum member.
        /// </summary>
        [Core.Attributes.PropertyInfo(Name = "Process By")]
        public string TechnicalInputByName => TechnicalInputBy == TrimTechnical.InputBy.None ? "" : Utility.Singleton<Utility.EnumHelper<TrimTechnical.InputBy, Core.Attributes.FieldInfoAttribute>>.Inst.GetAttribute(TechnicalInputBy).Name;


        /// <summary>
        /// Serves TrimTechnicalId as the IModel&lt;int&gt; key; JsonIgnore keeps this second copy
        /// of the id out of the JSON output.
        /// </summary>
        [JsonIgnore]
        public int Key { get => TrimTechnicalId; set => TrimTechnicalId = value; }

        #region Datasource
        /// <summary>
        /// Two left joins to the same Users table, each matched on a different user-id column and
        /// each aliasing UserName into its own property, so a row whose sender ids are null still
        /// loads with empty names.
        /// </summary>
        [Core.Business.Services.Join(Table = "[Users]", JoinType = Core.Business.Services.JoinType.Left, KeyJoin = nameof(TrimTechnicalForStyle.SentToTechnicalByUserId), KeyJoinRight = nameof(Core.Business.Entities.User.UserId), FieldSelect = "UserName SentToTechnicalByUserName")]
        [Core.Business.Services.Join(Table = "[Users]", JoinType = Core.Business.Services.JoinType.Left, KeyJoin = nameof(TrimTechnicalForStyle.SentToMerByUserId), KeyJoinRight = nameof(Core.Business.Entities.User.UserId), FieldSelect = "UserName SentToMerByUserName")]
        public class DataSource : DataSourceAuto<TrimTechnicalForStyle>
        {
            /// <summary>
            /// The filter is an equality test, so a query returns the requests of one style.
            /// </summary>
            [Core.Business.Services.Where.Equal]
            public int StyleId { get; set; }
        }

        #endregion
    }

}
