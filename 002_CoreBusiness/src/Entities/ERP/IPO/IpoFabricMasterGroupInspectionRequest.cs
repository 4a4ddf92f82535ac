/*
 * Describes one fabric inspection request row and the lighter views used to read it. Properties
 * marked Field map to columns of the table named by the nested TableAttribute; properties marked
 * PropertyInfo are display values set elsewhere or computed from other properties. ForSendQA maps
 * only the send-to-QA columns of the same table. ForPrintRoll and ForQuickView each carry a Query
 * that builds joins in OnBuilding and filters on the property marked Where.Equal. ForPrintRoll's
 * Query also fills Pantones after rows are fetched, and FieldDenyUpdateCustom makes the update of
 * two totals depend on NeedUpdateField.
 */
using Core.Attributes;
using Core.Business.Entities.CRM;
using static Core.Business.Entities.ERP.Configs.Fabric;
using Core.Business.Entities.ERP.Inspections;
using Core.Business.Entities.ERP.PO;
using Core.Business.Services;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Utility.Json;
using static Core.DataBase.ADOProvider.Attributes.FieldAttribute;
using static Core.DataBase.ADOProvider.Attributes.FieldDenyUpdateAttribute;
//using Core.Business.Entities.ERP.PO.Packings;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// The nested TableAttribute supplies the table name and delete-validation flag, and the
    /// interfaces are met through Version, Key, CompanyId and Name.
    /// </summary>
    [IpoFabricMasterGroupInspectionRequest.Table]
    public class IpoFabricMasterGroupInspectionRequest : MainDb.EntityAuthor<IpoFabricMasterGroupInspectionRequest>, Core.DataBase.ADOProvider.IVersion, Core.DataBase.ADOProvider.IModel<int>, ICompanyValidate, Core.DataBase.ADOProvider.Attributes.IEntityForLogShowName
    {


        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestId { get; set; }

        [Field]
        public int IPOFabricMasterGroupId { get; set; }

        [Field]
        public int CompanyId { get; set; }

        /// <summary>
        /// Marked as a search field labelled "Request#", and Name returns this value as the row's
        /// display name in logs.
        /// </summary>
        [Core.DataBase.ADOProvider.Attributes.FieldSearch(Name = "Request#")]
        public string RequestCode { get; set; }


        [Field]
        public InspectionTypes RequestType { get; set; }

        [PropertyInfo(Name = "Request Type")]
        public string RequestTypeName
        {
            get
            {
                // Looks up the InspectionTypes attribute on RequestType through a shared
                // EnumHelper instance and returns its Name2; the null-conditional gives null when
                // the enum value has no attribute.
                return Core.Utility.Singleton<Core.Utility.EnumHelper<InspectionTypes, InspectionTypesAttribute>>.Inst.GetAttribute(RequestType)?.Name2;
            }
        }

        [Core.DataBase.ADOProvider.Attributes.Field(Name = "Cut Date")]
        public DateTime? CutDate { get; set; }


        [Field(Name = "Remark")]
        public string Remark { get; set; }


        [Field]
        public int Version { get; set; }


        [Field]
        public CutTestStatus Status { get; set; }


        [Field(Name = "Stock In Qty")]
        public decimal? StockInQty { set; get; }


        [Field(Name = "Stock Out Qty")]
        public decimal? StockOutQty { set; get; }

        [Field(Name = "% Test")]
        public decimal? StationPercent { set; get; }

        /// <summary>
        /// Holds the id of another request of this same table, so requests can form a parent-child
        /// chain.
        /// </summary>
        [Field]
        public int IPOFabricMasterGroupInspectionRequestIdParent { get; set; }

        [PropertyInfo(Name = "Work Type")]
        public WorkTypes WorkType { get; set; }

        [PropertyInfo(Name = "Work Type")]
        public string WorkTypeName
        {
            get
            {
                // Reads Name from the FieldInfoAttribute of WorkType; unlike RequestTypeName there
                // is no null-conditional here.
                return Core.Utility.Singleton<Core.Utility.EnumHelper<WorkTypes, FieldInfoAttribute>>.Inst.GetAttribute(WorkType).Name;
            }
        }

        [PropertyInfo(Name = "Revised Stock-in Date")]
        public DateTime? RevisedStockInDate { get; set; }

        /// <summary>
        /// FieldDenyUpdate marks this total so that ordinary updates of the entity do not write it.
        /// </summary>
        [FieldDenyUpdate(Name = "Total Qty (Arrived)")]
        public decimal TotalQtyArrived { set; get; }

        [FieldDenyUpdate(Name = "Actual Qty (Checked)")]
        public decimal ActualQtyChecked { set; get; }


        [PropertyInfo(Name = "Balance")]
        public decimal? BalanceForAppearanceTesting
        {
            get
            {
                // Subtracts arrived from checked, so checking 80 of 100 arrived gives -20. Both
                // operands are non-nullable, so the nullable result is never null.
                return this.ActualQtyChecked - this.TotalQtyArrived;
            }
        }

        [PropertyInfo(Name = "Balance")]
        public string DisplayBalanceForAppearanceTesting
        {
            get
            {
                // A negative balance is shown in parentheses without its minus sign: -20 becomes
                // "(20)", while 15 stays "15".
                int sign = -1;
                if (this.BalanceForAppearanceTesting >= 0)
                {
                    return string.Format("{0}", this.BalanceForAppearanceTesting);
                }

                return string.Format("({0})", this.BalanceForAppearanceTesting * sign);
            }
        }


        [FieldDenyUpdate(Name = "Total LOT/Request")]
        public int TotalLotsPerRequest { set; get; }

        /// <summary>
        /// Unlike the plain FieldDenyUpdate totals, whether this one is written depends on
        /// FieldDenyUpdateCustom, which reads NeedUpdateField.
        /// </summary>
        [FieldDenyUpdateCustom(Name = "Total Roll/Request")]
        public int TotalRollsPerRequest { set; get; }

        [FieldDenyUpdateCustom(Name = "Total Cut Qty")]
        public decimal TotalCutQty { set; get; }

        [FieldDenyUpdate(Name = "QA Received Cut Test Date")]
        public DateTime? QAReceivedCutTestDate { set; get; }

        [Field]
        public bool ForPhysical { set; get; }
        [Field]
        public bool ForApperance { set; get; }
        [Field]
        public bool ForColorFastness { set; get; }
        [Field]
        public bool ForPrtTest { set; get; }
        [Field]
        public bool ForBasicInsp { set; get; }

        /// <summary>
        /// Ids and names of locations are kept as two separate strings, both labelled "Location".
        /// </summary>
        [Field(Name = "Location")]
        public string LocationIds { set; get; }

        [Field(Name = "Location")]
        public string LocationNames { set; get; }

        /// <summary>
        /// These two columns are also mapped by ForSendQA, which can update them without loading or
        /// writing the rest of the row.
        /// </summary>
        [Field]
        public bool SentToQALab_All { set; get; }

        [Field(Name = "Sent To QA Lab")]
        public DateTime? SentToQALabDate_Last { set; get; }


        /// <summary>
        /// Maps the IModel key onto the identity column, so reading or setting Key reads or sets
        /// IPOFabricMasterGroupInspectionRequestId.
        /// </summary>
        [JsonIgnore]
        public int Key { get => IPOFabricMasterGroupInspectionRequestId; set => IPOFabricMasterGroupInspectionRequestId = value; }

        [JsonIgnore]
        public string Name => RequestCode;
        /// <summary>
        /// Has no Field attribute, so it is not a column; FieldDenyUpdateCustom reads it on each
        /// entity to decide the conditional fields, and leaving it null counts as false.
        /// </summary>
        public bool? NeedUpdateField { get; set; }

        public class FieldDenyUpdateCustom : FieldUpdateByConditionAttribute
        {
            /// <summary>
            /// Casts the model to this entity type and reports NeedUpdateField, with null treated
            /// as false.
            /// </summary>
            public override bool Condition(Core.DataBase.ADOProvider.ModelBase t)
            {
                return (t as IpoFabricMasterGroupInspectionRequest).NeedUpdateField ?? false;
            }
        }

        /// <summary>
        /// Inside this class [Table] resolves to the nested TableAttribute, so this entity maps to
        /// the same table but carries only the identity and the two send-to-QA columns.
        /// </summary>
        [Table]
        public class ForSendQA : Entity<IpoFabricMasterGroupInspectionRequest.ForSendQA>
        {
            [FieldIdentity]
            public int IPOFabricMasterGroupInspectionRequestId { get; set; }

            [Field]
            public bool SentToQALab_All { set; get; }

            [Field]
            public DateTime? SentToQALabDate_Last { set; get; }


        }

        /// <summary>
        /// Sets the bracketed table name, the display name used for the entity and
        /// NeedValidateDelete; it is applied to the main class, ForSendQA and ForPrintRoll.
        /// </summary>
        public class TableAttribute : TableInfoAttribute
        {
            public TableAttribute()
            {
                TableName = "[ERP.IPO.Fabrics.Masters.Groups.InSpectionRequests]";
                Name = "Fabric InSpection Request";
                NeedValidateDelete = true;
            }
        }













        /// <summary>
        /// From here on the properties use PropertyInfo instead of Field, so they are display
        /// values rather than mapped columns of this table.
        /// </summary>
        [PropertyInfo(Name = "Master PO#")]
        public string IPOFabricMasterCode { set; get; }

        [PropertyInfo(Name = "Balance")]
        public decimal? Balance { set; get; }

        [PropertyInfo(Name = "Balance")]
        public string DisplayBalance
        {
            get
            {
                // Same formatting as DisplayBalanceForAppearanceTesting, but Balance itself can be
                // null; then the comparison is false and the null product formats as empty, giving
                // "()".
                int sign = -1;
                if (this.Balance >= 0)
                {
                    return string.Format("{0}", this.Balance);
                }

                return string.Format("({0})", this.Balance * sign);
            }
        }


        [PropertyInfo(Name = "Customer")]
        public int CustomerPartnerId { set; get; }

        [PropertyInfo(Name = "Customer")]
        public string CustomerPartnerName { set; get; }

        [PropertyInfo(Name = "Supplier")]
        public int SupplierPartnerId { set; get; }

        [PropertyInfo(Name = "Supplier")]
        public string SupplierPartnerName { set; get; }

        [PropertyInfo(Name = "PO Combined")]
        public string IPOFabricItemCodeCombined { set; get; }

        [PropertyInfo(Name = "L/D Code")]
        public string LDCode { set; get; }

        [PropertyInfo(Name = "L/D Option")]
        public string LDShadeband { set; get; }

        [PropertyInfo(Name = "L/D Code Option")]
        public string LDCodeOption
        {
            get
            {
                // Joins code and shade band with an underscore: "A1" and "B" give "A1_B". A null
                // part is concatenated as empty, so a null code gives "_B".
                return LDCode + "_" + LDShadeband;
            }
        }

        [PropertyInfo(Name = "Fabric Types")]
        public string GroupFabricTypes { set; get; }

        [PropertyInfo(Name = "Fabric Code")]
        public string FabricSupplierCode { set; get; }

        [PropertyInfo(Name = "Fabric Name")]
        public string FabricSupplierName { set; get; }

        [PropertyInfo]
        public int UnitId { set; get; }

        [PropertyInfo(Name = "Unit")]
        public string UnitName { set; get; }

        [PropertyInfo(Name = "Cut Width")]
        public decimal? CutWidth { set; get; }

        [PropertyInfo(Name = "Treatment")]
        public string TreatmentTypes { get; set; }


        [PropertyInfo(Name = "Act Received Date")]
        public DateTime? ActShippingSampleReceivedDate { set; get; }

        [PropertyInfo(Name = "LOT Roll")]
        public int? TotalRoll { set; get; }

        [PropertyInfo(Name = "LOT Received")]
        public int? LOTReceive { set; get; }

        [PropertyInfo(Name = "Qty Received")]
        public decimal? QtyReceive { set; get; }

        [PropertyInfo(Name = "Total Order Qty")]
        public decimal? TotalOrderQty { set; get; }

        [PropertyInfo(Name = "Actual Order Qty")]
        public decimal? ActualOrderQty { set; get; }

        [PropertyInfo(Name = "Actual L/D Code_Option")]
        public string LDCode_OptionActual { set; get; }

        [PropertyInfo(Name = "Total LOT")]
        public int? TotalLOT { set; get; }

        [PropertyInfo(Name = "Total LOT (S/S)")]
        public int? TotalLotSendReceiving { set; get; }


        [PropertyInfo(Name = "LOT")]
        public string LOT { get; set; }

        [PropertyInfo]
        public int IPOFabricMasterGroupInspectionRequestLOTId { get; set; }

        [PropertyInfo(Name = "Final Result")]
        public bool? FinalResult { get; set; }

        /// <summary>
        /// Also maps through the nested TableAttribute; its fields are filled by the joins in Query
        /// and by the after-fetch handler rather than by Field columns.
        /// </summary>
        [Table]
        public class ForPrintRoll : Entity<IpoFabricMasterGroupInspectionRequest.ForPrintRoll>
        {
            public int IPOFabricMasterGroupId { set; get; }
            public string IPOFabricMasterCode { set; get; }
            public string CustomerPartnerName { set; get; }

            public string LDCode { set; get; }
            public string LDShadeband { set; get; }

            [JsonIgnore]
            public string LDCodeOption
            {
                get
                {
                    return LDCode + "_" + LDShadeband;
                }
            }

            public string FabricSupplierCode { set; get; }
            public string FabricSupplierName { set; get; }
            public string ColorType { set; get; }


            public string Pantones { set; get; }


            public class Query : DataSourceAuto<IpoFabricMasterGroupInspectionRequest.ForPrintRoll>
            {
                /// <summary>
                /// Where.Equal makes the query return only rows whose request id equals this value.
                /// </summary>
                [Where.Equal]
                public int IPOFabricMasterGroupInspectionRequestId { set; get; }
                /// <summary>
                /// Subscribes the handler in the constructor so that every fetch through this query
                /// fills Pantones afterwards.
                /// </summary>
                public Query() => AfterGetEntities += DataSource_AfterGetEntities;

                private void DataSource_AfterGetEntities(List<ForPrintRoll> datas)
                {
                    // Collects each distinct group id once so that all group details are loaded in
                    // one query instead of one query per row.
                    List<int> ipoFabricMasterGroupIds = datas.Select(e => e.IPOFabricMasterGroupId).Distinct().ToList();
                    List<IpoFabricMasterGroupDetail> details = new Entities.ERP.IPO.IpoFabricMasterGroupDetail.Query() { IPOFabricMasterGroupIds = ipoFabricMasterGroupIds }.PrepairAndGet();
                    datas.ForEach(d =>
                    {
                        // Keeps the details that belong to this row's group and joins their
                        // distinct Pantone values with ", "; pantones "X", "Y", "X" give "X, Y".
                        List<IpoFabricMasterGroupDetail> ds = details.Where(dt => dt.IPOFabricMasterGroupId == d.IPOFabricMasterGroupId).ToList();
                        d.Pantones = ds.Select(e => e.Pantone).Distinct().JoinString(f => f, ", ");
                    });
                }

                protected override void OnBuilding()
                {
                    // The group is joined under alias "mg" and provides fabric code, fabric name,
                    // L/D code and shade band.
                    Join<IpoFabricMasterGroup>("mg")
                        .Gets(f => f.FabricSupplierCode, f => f.FabricSupplierName, f => f.LDCode, f => f.LDShadeband);

                    // Links the master through the group's IPOFabricMasterId to the master's own
                    // key and takes its code.
                    Join<IpoFabricMaster, IpoFabricMasterGroup>(mg => mg.IPOFabricMasterId)
                        .KeyE(f => f.IPOFabricMasterId)
                        .Get(f => f.IPOFabricMasterCode);

                    // The partner is matched on the group's CustomerPartnerId, and its Name is
                    // copied into CustomerPartnerName.
                    Join<Entities.CRM.Partner, IpoFabricMasterGroup>(mg => mg.CustomerPartnerId)
                        .Get(f => f.Name, e => e.CustomerPartnerName);

                    // A left join, so a group without a fabric color still returns its row, with
                    // ColorType left null.
                    JoinLeft<FabricColor, IpoFabricMasterGroup>(mg => mg.FabricColorId)
                      .Get(f => f.Name, e => e.ColorType);

                }

            }




        }

        /// <summary>
        /// Names the same table through TableInfo directly, without the display name or the
        /// delete-validation flag set by TableAttribute.
        /// </summary>
        [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InSpectionRequests]")]
        public class ForQuickView : Entity<IpoFabricMasterGroupInspectionRequest.ForQuickView>
        {
            [FieldIdentity]
            public int IPOFabricMasterGroupInspectionRequestId { set; get; }

            [Field]
            public int IPOFabricMasterGroupId { set; get; }



            /// <summary>
            /// The fields below have no Field attribute and are filled from the joined roll,
            /// receiving detail and receiving tables.
            /// </summary>
            public string RequestCode { set; get; }

            public string RollCode { set; get; }

            public decimal? Weight { set; get; }

            public decimal? Width { set; get; }

            public decimal? PLQty { set; get; }

            public string PackingListNo { set; get; }

            /// <summary>
            /// DateTimeNullConverter controls how these nullable dates are written and read as
            /// JSON.
            /// </summary>
            [JsonConverter(typeof(DateTimeNullConverter))]
            public DateTime? CreatedDate { set; get; }

            [JsonConverter(typeof(DateTimeNullConverter))]
            public DateTime? PLReceivedDate { set; get; }

            [JsonConverter(typeof(DateTimeNullConverter))]
            public DateTime? ReceivedDate { set; get; }

            public int RollStt { set; get; }

            public string LOT { set; get; }

            public bool? ShippingSampleInspection { set; get; }

            public int TotalRollsPerRequest { set; get; }

            public int TotalRoll { set; get; }


            public decimal? ReceivedQty { set; get; }

            public string LocationNames { get; set; }

            public class Query : Core.Business.Services.DataSourceAuto<ForQuickView>
            {

                /// <summary>
                /// Where.Equal limits the result to requests of one master group.
                /// </summary>
                [Where.Equal]
                public int IPOFabricMasterGroupId { set; get; }

                protected override void OnBuilding()
                {
                    // Joins rolls under alias "r" on the request id, so a request with several
                    // rolls yields one result row per roll.
                    Join<IpoFabricMasterGroupInspectionRequestRoll>("r", f => f.IPOFabricMasterGroupInspectionRequestId)
                        .KeyE(f => f.IPOFabricMasterGroupInspectionRequestId);

                    // The receiving detail is reached through the roll's
                    // IPOFabricMasterGroupReceivingDetailId and supplies the roll code, measures,
                    // packing list data, dates and RollStt.
                    Join<IpoFabricMasterGroupReceivingDetail, IpoFabricMasterGroupInspectionRequestRoll>("rdt", r => r.IPOFabricMasterGroupReceivingDetailId)
                        .Gets(f => f.RollCode,
                            f => f.Weight,
                            f => f.Width,
                            f => f.PLQty,
                            f => f.PackingListNo,
                            f => f.PLReceivedDate,
                            f => f.ReceivedDate,
                            f => f.RollStt);

                    // The receiving header is reached from the receiving detail, so LOT,
                    // TotalRoll, ReceivedQty and LocationNames repeat on every roll of the same
                    // receiving.
                    Join<IpoFabricMasterGroupReceiving, IpoFabricMasterGroupReceivingDetail>("rc", rdt => rdt.IPOFabricMasterGroupReceivingId)
                        .Gets(f => f.LOT,
                            f => f.ShippingSampleInspection,
                            f => f.TotalRoll,
                            f => f.ReceivedQty,
                            f => f.LocationNames
                            );
                }

            }


        }







    }
}
