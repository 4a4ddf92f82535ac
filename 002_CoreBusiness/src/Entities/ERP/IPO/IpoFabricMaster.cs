/*
 * Defines the concrete fabric master-order entity with two query types. Query filters masters by
 * parent id or code using plain equality. ForList adds display names, and its DataSource builds
 * the list query in OnBuilding. That method joins the customer partner, the combining user and the
 * currency. It registers a post-load step that turns each row's comma-separated supplier ids into
 * supplier names. It then adds a status and CloneOk filter chosen by ForRejectAndResend.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.UI;
using Core.Attributes;
using Core.Business.Entities.ERP.PO;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Utility;
using Core.Utility.Json;
using FieldAttribute = Core.DataBase.ADOProvider.Attributes.FieldAttribute;
using Core.Business.Entities.CRM;
using Core.Business.Entities.Acc;

namespace Core.Business.Entities.ERP.IPO
{
    public class IpoFabricMaster : BaseIpoFabricMaster<IpoFabricMaster>
    {
        #region Queury
        /// <summary>
        /// Each Equal property becomes an equality condition on the column of the same name.
        /// </summary>
        public class Query : DataSourceAuto<IpoFabricMaster>
        {
            [Equal]

            public int IPOFabricMasterIdParent { get; set; }
            [Equal]

            public string IPOFabricMasterCode { get; set; }
        }
        #endregion
        #region ForList
        public class ForList : BaseIpoFabricMaster<ForList>
        {
            [PropertyInfo(Name = "Customer")]
            public string CustomerPartnerName { get; set; }
            [PropertyInfo(Name = "Supplier")]
            public string SupplierPartnerNames { get; set; }
            [PropertyInfo(Name = "Status")]
            public string IPOFabricMasterStatusName
            {
                // A zero status shows as empty; otherwise the label comes from the member's
                // IpoMasterStatusAttribute.
                get { return IPOFabricMasterStatus != default(IpoMasterStatus) ? Singleton<EnumHelper<IpoMasterStatus, IpoMasterStatusAttribute>>.Inst.GetAttribute(IPOFabricMasterStatus).Name : string.Empty; }
            }
            [PropertyInfo(Name = "Combined By")]
            public string CombinedByUserName { get; set; }
            [FieldDenyUpdate(Name = "Deposit")]
            public bool? Deposit { get; set; }
            [FieldDenyUpdate(Name = "Deposit Date")]
            public DateTime? DepositDate { get; set; }
            [PropertyInfo(Name = "Loại tiền")]
            public string CurrencyCode { get; set; }
            #region Datasource
            public class DataSource : DataSourceAuto<ForList>.ForCompany
            {
                [Equal]
                public WorkTypes? WorkType { get; set; }
                [Equal]
                public IpoMasterStatus IPOFabricMasterStatus { get; set; }
                [Equal]
                public int CustomerPartnerId { get; set; }
                /// <summary>
                /// Filters the same status column as IPOFabricMasterStatus above, but against a
                /// list of allowed values.
                /// </summary>
                [In(Field = "IPOFabricMasterStatus")]
                public List<IpoMasterStatus> IPOFabricMasterStatuses { get; set; }
                /// <summary>
                /// Carries no filter attribute; OnBuilding reads it to choose between the two
                /// status conditions.
                /// </summary>
                public bool ForRejectAndResend { get; set; }
                protected override void OnBuilding()
                {
                    Join<Partner>(f => f.CustomerPartnerId).Get(f => f.Name, e => e.CustomerPartnerName);
                    Join<User>(f => f.CombinedByUserId).Get(f => f.UserName, e => e.CombinedByUserName);
                    JoinLeft<Currency>().Get(f => f.Code, e => e.CurrencyCode);
                    // Runs on the loaded rows, so all supplier ids are looked up in one partner
                    // query. Rows holding "3,5" and "5,7" give the ids 3, 5 and 7, and each row
                    // then gets its own names joined with commas. Ids with no matching partner are
                    // dropped, and when no row has ids the names stay unset.
                    ActionList = (data) =>
                    {
                        var supplierPartnerIds = data.SelectMany(d => d.SupplierPartnerIds.SplitTo<int>()).Distinct().ToList();
                        if (supplierPartnerIds.Count == 0)
                            return;

                        var partners = new Partner.Query { PartnerIds = supplierPartnerIds }.PrepairAndGet();
                        data.ForEach(d => d.SupplierPartnerNames = d.SupplierPartnerIds.SplitTo<int>().Join(partners, id => id, p => p.PartnerId, (id, p) => p.Name).JoinString(n => n, ","));
                    };
                    // Reject-and-resend lists masters that are UnReceived, or Received with
                    // CloneOk equal to 1. The enum values are written into the SQL as byte
                    // numbers.
                    if (ForRejectAndResend)
                    {
                        var queryStr = new List<string>(new string[]
                        {
                            $" e.{nameof(IPOFabricMasterStatus)} = {(byte)IpoMasterStatus.UnReceived}",
                            $"(e.{nameof(IPOFabricMasterStatus)} = {(byte)IpoMasterStatus.Received} AND e.{nameof(CloneOk)} = 1)"
                        });
                        Where($"({queryStr.JoinString(" OR ")})");
                    }
                    else
                    {
                        // The normal list does the opposite: UnReceived masters are left out, and
                        // a master is kept only when CloneOk is null or 0.
                        Where($"e.{nameof(IPOFabricMasterStatus)} <> {(byte)IpoMasterStatus.UnReceived}");
                        Where($"(e.{nameof(CloneOk)} IS NULL OR e.{nameof(CloneOk)} = 0)");
                        
                    }
                }
            }
            #endregion
        }
        #endregion

    }
}
