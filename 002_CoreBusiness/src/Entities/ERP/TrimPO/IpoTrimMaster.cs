/*
 * Maps trim master purchase orders to their table and supplies the list view for browsing them.
 * ForList adds names for the customer, the suppliers, the combining user, and the trim kind and
 * type. Its DataSource builds SQL filters from its properties and joins the name tables. After
 * loading, it turns the comma-separated supplier id column into supplier names with one extra
 * Partner query. The ForRejectAndResend flag switches between two status and CloneOk conditions
 * that never select the same row.
 */
using Core.Attributes;
using Core.Business.Entities.ERP.PO;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.DataBase.Attributes;
using Core.Extensions;
using Core.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Business.Entities.CRM;
using static Core.Business.Entities.ERP.Configs.Trim;

namespace Core.Business.Entities.ERP.TrimPO
{
    [Table]
    public class IpoTrimMaster : IpoTrimMaster<IpoTrimMaster>
    {
        public class Query : DataSourceAuto<IpoTrimMaster>
        {
            [Equal]
            public int IPOTrimMasterIdParent { get; set; }
        }

        public class TableAttribute : TableInfoAttribute
        {
            public TableAttribute()
            {
                TableName = "[ERP.IPO.Trims.Masters]";
                Name = "Trim Master";
            }
        }

        [Table]
        public class ForList : IpoTrimMaster<IpoTrimMaster.ForList>
        {
            [PropertyInfo(Name = "Customer")]
            public string CustomerPartnerName
            {
                get;
                set;
            }

            [PropertyInfo(Name = "Supplier")]
            public string SupplierPartnerNames
            {
                get;
                set;
            }

            [PropertyInfo(Name = "Status")]
            public string IPOTrimMasterStatusName
            {
                get
                {
                    return IPOTrimMasterStatus != IpoTrimMasterStatus.Unknown
                        ? Singleton<EnumHelper<IpoTrimMasterStatus, IpoTrimMasterStatusAttribute>>.Inst.GetAttribute(IPOTrimMasterStatus).Name
                        : String.Empty;
                }
            }

            [PropertyInfo(Name = "Combined By")]
            public string CombinedByUserName
            {
                get;
                set;
            }

            [PropertyInfo(Name = "Trim Kind")]
            public string KindOfTrimName
            {
                get;
                set;
            }

            [PropertyInfo(Name = "Trim Type")]
            public string TypeOfTrimName
            {
                get;
                set;
            }

            public class DataSource : DataSourceAuto<ForList>.ForCompany
            {
                [Equal]
                public WorkTypes? WorkType { get; set; }
                [Equal]
                public IpoTrimMasterStatus IPOTrimMasterStatus { get; set; }
                [Equal]
                public int CustomerPartnerId { get; set; }
                /// <summary>
                /// Allows several statuses at once through an IN filter on the IPOTrimMasterStatus
                /// column, alongside the single-value equality filter above.
                /// </summary>
                [In(Field = "IPOTrimMasterStatus")]
                public List<IpoTrimMasterStatus> IPOTrimMasterStatuses { get; set; }
                /// <summary>
                /// ForRejectAndResend and SupplierId carry no filter attributes; OnBuilding reads
                /// them to add hand-written Where clauses instead.
                /// </summary>
                public bool ForRejectAndResend { get; set; }

                public int SupplierId { get; set; }

                public DataSource()
                {
                    // Runs after rows load. It collects the distinct supplier ids across all rows,
                    // fetches those partners in one query, and writes each row's names in the
                    // order of that row's own ids. For rows holding 3,5 and 5, partners 3 and 5
                    // are queried once and the first row gets both names joined by a comma. Ids
                    // with no matching partner are dropped from the names.
                    AfterLoadAction = data =>
                    {
                        var supplierIds = data.SelectMany(d => d.SupplierPartnerIds.SplitTo<int>()).Distinct().ToList();

                        // With no ids at all the Partner query is skipped, and
                        // SupplierPartnerNames stays null on every row.
                        if (supplierIds.Count == 0)
                            return;

                        var partners = new Partner.Query()
                        {
                            PartnerIds = supplierIds,
                        }.PrepairAndGet();

                        // mapp supplier name to item result
                        data.ForEach(d => d.SupplierPartnerNames =
                            d.SupplierPartnerIds.SplitTo<int>().Join(partners, id => id, p => p.PartnerId, (id, p) => p.Name).JoinString(n => n, ","));
                    };
                }

                protected override void OnBuilding()
                {
                    // The subquery filters on WorkType only when WorkType is set.
                    if (SupplierId > 0)
                    {
                        // The cast writes the enum's numeric value into the SQL text. The trailing
                        // AND lets the supplier condition follow whether or not this part is
                        // present.
                        var workTypeFilter = this.WorkType.HasValue ? $"WorkType = {(Byte)this.WorkType.Value} AND " : String.Empty;
                        // Keeps masters that have at least one group row for this supplier; a
                        // SupplierId of 0 or below adds no supplier condition.
                        Where($"e.{nameof(IpoTrimMaster.IPOTrimMasterId)} IN (SELECT DISTINCT {nameof(TrimPO.IpoTrimMasterGroup.IPOTrimMasterId)} FROM {ModelBase<IpoTrimMasterGroup>.Inst.GetTableName()} WHERE {workTypeFilter}SupplierPartnerId = {SupplierId})");
                    }

                    // The reject-and-resend view keeps rejected masters and approved masters with
                    // CloneOk = 1. The default view excludes exactly those rows: it drops rejected
                    // masters and requires CloneOk to be null or 0.
                    if (ForRejectAndResend)
                    {
                        var q = new List<string>()
                        {
                            $" e.{nameof(IpoTrimMaster.IPOTrimMasterStatus)} = {(Byte)IpoTrimMasterStatus.PurchManagerRejected}"
                            , $"(e.{nameof(IpoTrimMaster.IPOTrimMasterStatus)} = {(Byte)IpoTrimMasterStatus.PurchManagerApproved} AND e.{nameof(IpoTrimMaster.CloneOk)} = 1)"
                        };
                        Where($"({q.JoinString(" OR ")})");
                    }
                    else
                    {
                        Where($"e.{nameof(IpoTrimMaster.IPOTrimMasterStatus)} <> {(Byte)IpoTrimMasterStatus.PurchManagerRejected}");
                        Where($"(e.CloneOk IS NULL OR e.CloneOk = 0)");
                    }

                    // Name lookups for the list columns. Customer and combining user go through
                    // Join, while trim kind and type go through JoinLeft.
                    Join<Partner>(f => f.CustomerPartnerId)
                        .Get(f => f.Name, e => e.CustomerPartnerName, false);

                    Join<User>(f => f.CombinedByUserId).Get(f => f.UserName, e => e.CombinedByUserName, false);
                    JoinLeft<KindOfTrim>().Get(f => f.Name, e => e.KindOfTrimName, false);
                    JoinLeft<TypeOfTrim>().Get(f => f.Name, e => e.TypeOfTrimName, false);

                }
            }
        }
    }
}
