/*
 * Maps rows of the [ERP.IPO.Trims.Masters.Groups] table and offers several views of them. There is
 * a plain entity with a filter by master, an updater that recomputes the attachment flag, an
 * editing model, and a receiving list model. Every nested model carries the same table attribute,
 * so each reads the same table and differs only in the columns it joins in. Each query class
 * derives from DataSourceAuto, lists its filters as properties tagged with Where attributes, and
 * adds joined columns in OnBuilding.
 */
using Core.Attributes;
using Core.Business.Entities.ERP.PO;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.Model;
using Core.Utility;
using Core.Utility.Json;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using static Core.Business.Entities.ERP.Configs.Trim;

namespace Core.Business.Entities.ERP.TrimPO
{
    [IpoTrimMasterGroup.Table]
    public class IpoTrimMasterGroup : IpoTrimMasterGroup<IpoTrimMasterGroup>, IModel<int>, ICompanyValidate
    {
        /** <summary>
        /// Key
        /// </summary> **/
        [JsonIgnore]
        public int Key { get => IPOTrimMasterGroupId; set => IPOTrimMasterGroupId = value; }

        /// <summary>
        /// Shared by the entity and by each nested model, so all of them resolve to one table.
        /// </summary>
        public class TableAttribute : TableInfoAttribute
        {
            /// <summary>
            /// The square brackets keep the dotted name as a single SQL Server identifier rather
            /// than a schema-qualified path.
            /// </summary>
            public TableAttribute() { TableName = "[ERP.IPO.Trims.Masters.Groups]"; }
        }

        public class Query : DataSourceAuto<IpoTrimMasterGroup>
        {
            [Where.Equal] public int IPOTrimMasterId { get; set; }
            [Where.Equal] public WorkTypes WorkType { get; set; }
            /// <summary>
            /// Field points the list at the IPOTrimMasterId column, because the property name
            /// itself has no matching column; this lets one query cover several masters.
            /// </summary>
            [Where.In(Field = "IPOTrimMasterId")]
            public List<int> IPOTrimMasterIds { get; set; }
        }

        public class UpdateInfo : DataSourceAuto<IpoTrimMasterGroup>
        {
            [Where.Equal] public int IPOTrimMasterGroupId { get; set; }

            #region Static Methods

            /** <summary>
            /// Hàm Update có file đính kèm 
            /// </summary> **/
            public static ISourceUpdate<IpoTrimMasterGroup> UpdateHasFileAttachmentOf(int iPOTrimMasterGroupId)
            {
                // The flag is computed in SQL by a subquery, not in memory: it is 0 when the group
                // has no attachment rows and 1 otherwise. For example, group 12 with three
                // attachments gets 1. The interpolated id is an int, so it contributes only digits
                // to the statement.
                return new UpdateInfo { IPOTrimMasterGroupId = iPOTrimMasterGroupId }
                    .SetE(e => e.Has_FileAttachment, $"(SELECT CASE "
                               + $" WHEN COUNT(1) = 0 THEN 0 ELSE 1 END  Has_FileAttachment FROM [ERP.IPO.Trims.Masters.Groups.Details.FileAttachments] "
                               + $" WHERE IPOTrimMasterGroupId = {iPOTrimMasterGroupId})");
            }
            #endregion
        }

        /** <summary>
        /// Model _For Edit Attrributes
        /// </summary> **/
        [IpoTrimMasterGroup.Table]
        public class ForEdit : IpoTrimMasterGroup<ForEdit>, IModel<int>, ICompanyValidate, IModelForeign<int, ForEdit>, IEmpty
        {
            public class Query : DataSourceAuto<ForEdit>
            {
                [Where.Equal]
                public int IPOTrimMasterId { get; set; }

                /// <summary>
                /// Adds the joined columns that ForEdit declares but the groups table does not
                /// hold: lead time, photo, customer name, size code and unit code.
                /// </summary>
                protected override void OnBuilding()
                {
                    // Uses Join, not JoinLeft, under the alias "ts", so the next line can reach
                    // TrimSupplier's TrimId.
                    Join<TrimSupplier>("ts").Get(f => f.LeadTimeWithGreigeAvailable, false);
                    // Trim is reached through TrimSupplier.TrimId rather than through the group,
                    // and supplies PhotoFirst.
                    Join<Configs.Trim, TrimSupplier>("t", ts => ts.TrimId).KeyE(t => t.TrimId).Gets(f => f.PhotoFirst);
                    JoinLeft<CRM.Partner>(f => f.CustomerPartnerId).Get(f => f.Name, e => e.CustomerPartnerName, false);
                    JoinLeft<ERP.Configs.Size>().Get(f => f.Code, e => e.SizeCode, false);
                    JoinLeft<ERP.Configs.Unit>().Get(f => f.Code, e => e.UnitCode, false);
                }
            }

            /** <summary>
            /// Key
            /// </summary> **/
            [JsonIgnore]
            public int Key { get => IPOTrimMasterGroupId; set => IPOTrimMasterGroupId = value; }
            /// <summary>
            /// Ties a group to its parent master. GetDetails filters on the same IPOTrimMasterId to
            /// load every group of one master.
            /// </summary>
            [JsonIgnore]
            public int KeyForeign { get => IPOTrimMasterId; set => IPOTrimMasterId = value; }

            public int Stt { get; set; }

            public bool Editted { get; set; }

            [JsonIgnore]
            public bool IsEmpty => false;

            public string CustomerPartnerName { get; set; }

            /// <summary>
            /// Exposes the base MinExpectStockInDate under a second name so it can be serialised
            /// with the nullable date-time converter.
            /// </summary>
            [JsonConverter(typeof(DateTimeNullConverter))]
            public DateTime? MinExpectStockInDate_S { get => MinExpectStockInDate; set => MinExpectStockInDate = value; }

            /// <summary>
            /// FieldDenyUpdate keeps the confirmed stock-in date from being written back when an
            /// edited group is saved.
            /// </summary>
            [FieldDenyUpdate, JsonConverter(typeof(DateTimeNullConverter))]
            public override DateTime? ConfirmExpectStockInDate { get => base.ConfirmExpectStockInDate; set => base.ConfirmExpectStockInDate = value; }

            public string SizeCode { get; set; }
            public string UnitCode { get; set; }

            /// <summary>
            /// Like the confirmed date, the ETA is read-only on save.
            /// </summary>
            [FieldDenyUpdate, JsonConverter(typeof(DateTimeNullConverter))]
            public override DateTime? ETATrimReceivedDate { get => base.ETATrimReceivedDate; set => base.ETATrimReceivedDate = value; }

            /// <summary>
            /// Uses DateNullConverter, unlike the stock-in dates above, which use
            /// DateTimeNullConverter.
            /// </summary>
            [JsonConverter(typeof(DateNullConverter))]
            public DateTime? MinShipDate_S { get => MinShipDate; set => MinShipDate = value; }

            public int LeadTimeWithGreigeAvailable { get; set; }

            /// <summary>
            /// The display label is "Photo", while the value comes from the trim's PhotoFirst join.
            /// </summary>
            [PropertyInfo(Name = "Photo")]
            public string PhotoFirst { get; set; }


            #region Methods

            /** <summary>
            /// PO.Details
            /// </summary> **/
            public List<ForEdit> GetDetails(int key) => new Query { IPOTrimMasterId = key }.PrepairAndGet();
            #endregion
        }

        #region Query for white back

        /** <summary>
        * Model Cho nhập kho, để list Purchase Request PO
        * </summary> **/
        [IpoTrimMasterGroup.Table]
        public class ForReceiving : IpoTrimMasterGroup<ForReceiving>, IModel<int>
        {
            [JsonIgnore]
            public int Key { get => IPOTrimMasterGroupId; set => IPOTrimMasterGroupId = value; }

            /// <summary>
            /// The row number is shown under the label "Stt".
            /// </summary>
            [PropertyInfo(Name = "Stt")]
            public int Row { get; set; }

            [PropertyInfo(Name = "Master PO")]
            public string IPOTrimMasterCode { get; set; }

            [PropertyInfo(Name = "Khách hàng")]
            public string CustomerPartnerName { get; set; }
            [PropertyInfo(Name = "Supplier")]
            public string SupplierPartnerName { get; set; }

            [PropertyInfo(Name = "Size")]
            public string SizeCode { get; set; }

            [PropertyInfo(Name = "Trim Kind")]
            public string KindOfTrimName { get; set; }
            [PropertyInfo(Name = "Trim Type")]
            public string TypeOfTrimName { get; set; }

            [PropertyInfo(Name = "Unit")]
            public string UnitCode { get; set; }

            [PropertyInfo(Name = "PO Status")]
            public string Status
            {
                get
                {
                    // Derived only from Received, and has no setter: false shows "Waiting", true
                    // shows "Received".
                    if (!Received)
                        return "Waiting";
                    else
                        return "Received";
                }
            }

            /** <summary>
            /// Bộ lọc thông tin 
            /// </summary> **/
            public class DataSource : DataSourceAuto<ForReceiving>.ForCompany
            {
                /// <summary>
                /// Inherits ForCompany from DataSourceAuto, so the filter is built per company.
                /// </summary>
                [Where.Equal]
                public WorkTypes WorkType { get; set; }
                /// <summary>
                /// Alias "m" points these filters at the joined IpoTrimMaster, not at the group
                /// table.
                /// </summary>
                [Where.Equal(Alias = "m")]
                public int KindOfTrimId { get; set; }
                [Where.Equal(Alias = "m")]
                public int TypeOfTrimId { get; set; }
                /// <summary>
                /// The private setter fixes this filter at PurchManagerApproved, so callers cannot
                /// list groups whose master is in any other status.
                /// </summary>
                [Where.Equal(Alias = "m")]
                public IpoTrimMasterStatus IPOTrimMasterStatus { get; private set; } = IpoTrimMasterStatus.PurchManagerApproved;
                [Where.In(Field = "IPOTrimMasterGroupId")]
                public List<int> IPOTrimMasterGroupIds { get; set; }

                protected override void OnBuilding()
                {
                    // The alias "m" must match the alias used by the Where filters above, or those
                    // filters would target the wrong table.
                    Join<IpoTrimMaster>("m").Get(e => e.IPOTrimMasterCode, true);
                    JoinLeft<CRM.Partner>(f => f.CustomerPartnerId).Get(f => f.Name, e => e.CustomerPartnerName, true);
                    // Partner is joined twice, once on the customer id and once on the supplier
                    // id, each writing Name into its own property.
                    JoinLeft<CRM.Partner>(f => f.SupplierPartnerId).Get(f => f.Name, e => e.SupplierPartnerName, true);
                    JoinLeft<ERP.Configs.Size>().Get(f => f.Code, e => e.SizeCode, false);
                    JoinLeft<ERP.Configs.Unit>().Get(f => f.Code, e => e.UnitCode, false);
                    // Kind and type of trim are resolved through the master's ids, because the
                    // group holds neither id.
                    JoinLeft<KindOfTrim, IpoTrimMaster>(m => m.KindOfTrimId).Get(f => f.Name, e => e.KindOfTrimName, false);
                    JoinLeft<TypeOfTrim, IpoTrimMaster>(m => m.TypeOfTrimId).Get(f => f.Name, e => e.TypeOfTrimName, false);
                }
            }
            #endregion
        }
    }
}
