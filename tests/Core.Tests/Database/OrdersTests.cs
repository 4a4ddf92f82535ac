using System;
using System.Collections.Generic;
using System.Linq;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.PO;
using Core.Business.Enums.ERP;
using Core.Exceptions;
using Core.Utility;
using Xunit;

namespace Core.Tests.Database
{
    /// <summary>Jobs 41–43: order headers, change requests, shipping and techpacks, through MainDb against the SQL Server replacement.</summary>
    [Collection("Database")]
    public class OrdersTests
    {
        private static readonly DateTime Later = DateTime.Today.AddMonths(2);

        private static PurchaseOrder Order(int company, string code, WorkTypes workType = WorkTypes.Bulk, int partnerId = 1)
        {
            var order = new PurchaseOrder
            {
                CompanyId = company, Code = code, CFC = "CFC-" + code, PartnerId = partnerId, SeasonId = 1, WorkType = workType,
                State = POStatus.Draft, ReceiveDate = Later,
            };
            order.Insert();
            return order;
        }

        private static POStatus StateAfter(PurchaseOrder.FlowAction action)
        {
            return Singleton<EnumHelper<PurchaseOrder.FlowAction, PurchaseOrder.FlowActionAttribute>>.Inst.GetAttribute(action).ChangeToState;
        }

        [Fact]
        public void Orders_of_a_company_are_read_by_their_ids()
        {
            var first = Order(401, "PO-401-A");
            Order(401, "PO-401-B");
            var third = new PurchaseOrder
            {
                CompanyId = 401, Code = "PO-401-C", CFC = "CFC-C", PartnerId = 1, SeasonId = 1, WorkType = WorkTypes.Sample, State = POStatus.Waiting,
                MerStatus = MerStatus.Developing, ReceiveDate = Later,
            };
            third.Insert();
            Order(402, "PO-402-A");

            var query = new PurchaseOrder.Query { CompanyId = 401, Ids = new List<int> { first.PurchaseOrderId, third.PurchaseOrderId }, FieldOrder = "Code", Dir = "desc" };
            var orders = query.PrepairAndGet();

            Assert.Equal(new[] { "PO-401-C", "PO-401-A" }, orders.Select(o => o.Code));
            Assert.Equal(2, query.Total);
            Assert.Contains($"e.PurchaseOrderId IN ({first.PurchaseOrderId},{third.PurchaseOrderId})", query.SqlQuery);
            Assert.Equal(new[] { "Waiting Accept", "Draft" }, orders.Select(o => o.StateName));
            Assert.Equal(new[] { "Sample", "Bulk" }, orders.Select(o => o.WorkTypeName));
            Assert.Equal(new[] { "Developing", string.Empty }, orders.Select(o => o.MerStatusName));
            Assert.Equal(Later, orders[1].ReceiveDate);

            // With no ids the whole company is read; the other company's order is not.
            Assert.Equal(3, new PurchaseOrder.Query { CompanyId = 401 }.PrepairAndGet().Count);

            var loaded = new PurchaseOrder { PurchaseOrderId = third.PurchaseOrderId };
            Assert.True(loaded.GetByKey());
            Assert.Equal("CFC-C", loaded.CFC);
        }

        [Fact]
        public void An_order_breaking_a_rule_is_not_saved()
        {
            var broken = new (string, Action<PurchaseOrder>)[]
            {
                ("CFC ValidatorRequire", o => o.CFC = " "),
                ("Code ValidatorLength", o => o.Code = new string('C', 51)),
                ("PartnerId ValidatorDenyValue0", o => o.PartnerId = 0),
                ("WorkType ValidatorDenyValue0", o => o.WorkType = WorkTypes.Unknown),
                ("ReceiveDate ValidatorDateGreaterNow", o => o.ReceiveDate = DateTime.Today.AddDays(-1)),
                ("ReceiveDate ValidatorRequire", o => o.ReceiveDate = null),
            };

            foreach (var (rule, breakIt) in broken)
            {
                var order = new PurchaseOrder { CompanyId = 403, Code = "PO-403", CFC = "CFC", PartnerId = 1, SeasonId = 1, WorkType = WorkTypes.Bulk, ReceiveDate = Later };
                breakIt(order);
                var error = Assert.Throws<ValidatorException>(() => order.Insert());
                Assert.Equal(rule, error.PropertyName + " " + error.Rule);
            }

            Assert.Equal(0L, SqlServerReplacement.Rows("SELECT COUNT(*) FROM [ERP.PurchaseOrders] WHERE CompanyId = @p0", 403).Rows[0][0]);
        }

        [Fact]
        public void An_order_moves_through_its_flow_and_only_the_flow_writes_approval_and_role()
        {
            var order = new PurchaseOrder
            {
                CompanyId = 404, Code = "PO-404", CFC = "CFC-404", PartnerId = 1, SeasonId = 1, WorkType = WorkTypes.Bulk, ReceiveDate = Later,
                State = StateAfter(PurchaseOrder.FlowAction.CreateOrder), RoleType = RoleType.Mer,
            };
            order.Insert();

            Func<POStatus> stored = () => (POStatus)Convert.ToByte(SqlServerReplacement.Rows("SELECT State FROM [ERP.PurchaseOrders] WHERE PurchaseOrderId = @p0", order.PurchaseOrderId).Rows[0][0]);
            Assert.Equal(POStatus.Draft, stored());

            // A save changes the state but neither the role the order was created with nor the approval columns.
            order.State = StateAfter(PurchaseOrder.FlowAction.SendToFinancial);
            order.RoleType = RoleType.Finance;
            order.ApprovedUserId = 9;
            Assert.Equal(1, order.Update());
            Assert.Equal(POStatus.Waiting, stored());
            var row = SqlServerReplacement.Rows("SELECT RoleType, ApprovedUserId FROM [ERP.PurchaseOrders] WHERE PurchaseOrderId = @p0", order.PurchaseOrderId).Rows[0];
            Assert.Equal((int)RoleType.Mer, Convert.ToInt32(row["RoleType"]));
            Assert.Equal(0, Convert.ToInt32(row["ApprovedUserId"]));

            // The approval action writes its own columns.
            order.State = StateAfter(PurchaseOrder.FlowAction.Approved);
            order.ApprovedDate = DateTime.Today;
            order.Update(nameof(PurchaseOrder.State), nameof(PurchaseOrder.ApprovedUserId), nameof(PurchaseOrder.ApprovedDate));
            var approved = new PurchaseOrder { PurchaseOrderId = order.PurchaseOrderId };
            approved.GetByKey();
            Assert.Equal(POStatus.Approved, approved.State);
            Assert.Equal("Accepted", approved.StateName);
            Assert.Equal(9, approved.ApprovedUserId);
            Assert.Equal(DateTime.Today, approved.ApprovedDate);
        }
    }
}
