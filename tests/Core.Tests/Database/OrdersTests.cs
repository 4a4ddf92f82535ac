/*
 * Tests that purchase orders and their change requests, shipping stamps and techpacks are saved
 * and read back correctly. The tests go through entity Insert, Update and GetByKey and through
 * query objects' PrepairAndGet, and check the results against rows read straight from the tables
 * with SqlServerReplacement.Rows. Each test keeps its rows under its own company id (401 to 431),
 * so the counts it asserts are limited to that company. The Order, Color and ProcessType helpers
 * insert valid rows and return what later steps join on. StateAfter takes target states from the
 * flow actions' attributes instead of naming POStatus values directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.PO;
using Core.Business.Enums.ERP;
using Core.Exceptions;
using Core.Utility;
using Xunit;

namespace Core.Tests.Database
{
    /// <summary>Order headers, change requests, shipping and techpacks, through MainDb against the SQL Server replacement.</summary>
    [Collection("Database")]
    public class OrdersTests
    {
        /// <summary>
        /// Two months ahead, so ReceiveDate passes ValidatorDateGreaterNow; the rule test shows
        /// that yesterday fails it.
        /// </summary>
        private static readonly DateTime Later = DateTime.Today.AddMonths(2);

        /// <summary>
        /// Inserts a valid Draft Bulk order and returns it with its new PurchaseOrderId; the CFC is
        /// built from the code, so "PO-420" gets "CFC-PO-420", which the notification query later
        /// returns.
        /// </summary>
        private static PurchaseOrder Order(int company, string code)
        {
            var order = new PurchaseOrder
            {
                CompanyId = company, Code = code, CFC = "CFC-" + code, PartnerId = 1, SeasonId = 1, WorkType = WorkTypes.Bulk, State = POStatus.Draft, ReceiveDate = Later,
            };
            order.Insert();
            return order;
        }

        /// <summary>
        /// Every color goes to company 420, and its Name "Color " + code and its Code come back
        /// later as ColorName and ColorCode through the change-request joins.
        /// </summary>
        private static int Color(string code)
        {
            var color = new Color { CompanyId = 420, Code = code, Name = "Color " + code, NameCode = code + " - Color " + code };
            color.Insert();
            return color.ColorId;
        }

        private static int ProcessType(string name)
        {
            var processType = new ProcessType { Name = name };
            processType.Insert();
            return processType.ProcessTypeId;
        }

        /// <summary>
        /// Reads the ChangeToState of the action's FlowActionAttribute through the shared
        /// EnumHelper; the asserts below show CreateOrder gives Draft, SendToFinancial gives
        /// Waiting and Approved gives Approved.
        /// </summary>
        private static POStatus StateAfter(PurchaseOrder.FlowAction action)
        {
            return Singleton<EnumHelper<PurchaseOrder.FlowAction, PurchaseOrder.FlowActionAttribute>>.Inst.GetAttribute(action).ChangeToState;
        }

        [Fact]
        public void Orders_of_a_company_are_read_by_their_ids()
        {
            var first = Order(401, "PO-401-A");
            // The second order is never asked for by id, so it shows that the id filter leaves it
            // out while the whole-company read counts it.
            Order(401, "PO-401-B");
            var third = new PurchaseOrder
            {
                CompanyId = 401, Code = "PO-401-C", CFC = "CFC-C", PartnerId = 1, SeasonId = 1, WorkType = WorkTypes.Sample, State = POStatus.Waiting,
                MerStatus = MerStatus.Developing, ReceiveDate = Later,
            };
            third.Insert();
            // Belongs to company 402, so the company-wide read must not count it.
            Order(402, "PO-402-A");

            // Ids narrows the company to two orders, and FieldOrder with Dir "desc" sorts them by
            // Code, so "PO-401-C" comes before "PO-401-A"; SqlQuery holds the built statement,
            // with the ids as an IN list.
            var query = new PurchaseOrder.Query { CompanyId = 401, Ids = new List<int> { first.PurchaseOrderId, third.PurchaseOrderId }, FieldOrder = "Code", Dir = "desc" };
            var orders = query.PrepairAndGet();

            Assert.Equal(new[] { "PO-401-C", "PO-401-A" }, orders.Select(o => o.Code));
            Assert.Equal(2, query.Total);
            Assert.Contains($"e.PurchaseOrderId IN ({first.PurchaseOrderId},{third.PurchaseOrderId})", query.SqlQuery);
            // The display names come from the enum values: Waiting shows as "Waiting Accept", and
            // an order with no MerStatus gets an empty MerStatusName instead of null.
            Assert.Equal(new[] { "Waiting Accept", "Draft" }, orders.Select(o => o.StateName));
            Assert.Equal(new[] { "Sample", "Bulk" }, orders.Select(o => o.WorkTypeName));
            Assert.Equal(new[] { "Developing", string.Empty }, orders.Select(o => o.MerStatusName));
            Assert.Equal(Later, orders[1].ReceiveDate);

            // With no ids the whole company is read; the other company's order is not.
            Assert.Equal(3, new PurchaseOrder.Query { CompanyId = 401 }.PrepairAndGet().Count);

            // Only the key is set, and GetByKey returns true when it finds the row and fills the
            // other columns from it.
            var loaded = new PurchaseOrder { PurchaseOrderId = third.PurchaseOrderId };
            Assert.True(loaded.GetByKey());
            Assert.Equal("CFC-C", loaded.CFC);
        }

        [Fact]
        public void An_order_breaking_a_rule_is_not_saved()
        {
            // Each entry pairs the expected "PropertyName Rule" text with a change that breaks
            // exactly one rule; for example, 51 characters is over the Code length limit.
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
                // A fresh valid order in each pass, so the only failure is the rule that breakIt
                // breaks.
                var order = new PurchaseOrder { CompanyId = 403, Code = "PO-403", CFC = "CFC", PartnerId = 1, SeasonId = 1, WorkType = WorkTypes.Bulk, ReceiveDate = Later };
                breakIt(order);
                var error = Assert.Throws<ValidatorException>(() => order.Insert());
                Assert.Equal(rule, error.PropertyName + " " + error.Rule);
            }

            // Insert throws before anything is written, so no attempt leaves a row; COUNT(*) comes
            // back as a long, hence 0L.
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

            // Reads State from the table itself, not from the entity, so the assert shows what
            // each Update really wrote.
            Func<POStatus> stored = () => (POStatus)Convert.ToByte(SqlServerReplacement.Rows("SELECT State FROM [ERP.PurchaseOrders] WHERE PurchaseOrderId = @p0", order.PurchaseOrderId).Rows[0][0]);
            Assert.Equal(POStatus.Draft, stored());

            // A save changes the state but neither the role the order was created with nor the approval columns.
            order.State = StateAfter(PurchaseOrder.FlowAction.SendToFinancial);
            order.RoleType = RoleType.Finance;
            order.ApprovedUserId = 9;
            // A plain Update reports one affected row and writes State (Waiting), but it leaves
            // RoleType at Mer and ApprovedUserId at 0 even though the entity now holds Finance and
            // 9.
            Assert.Equal(1, order.Update());
            Assert.Equal(POStatus.Waiting, stored());
            var row = SqlServerReplacement.Rows("SELECT RoleType, ApprovedUserId FROM [ERP.PurchaseOrders] WHERE PurchaseOrderId = @p0", order.PurchaseOrderId).Rows[0];
            Assert.Equal((int)RoleType.Mer, Convert.ToInt32(row["RoleType"]));
            Assert.Equal(0, Convert.ToInt32(row["ApprovedUserId"]));

            // The approval action writes its own columns.
            order.State = StateAfter(PurchaseOrder.FlowAction.Approved);
            order.ApprovedDate = DateTime.Today;
            // An Update given field names writes only those columns; ApprovedUserId is still 9 on
            // the entity from the earlier step, so it is stored now.
            order.Update(nameof(PurchaseOrder.State), nameof(PurchaseOrder.ApprovedUserId), nameof(PurchaseOrder.ApprovedDate));
            var approved = new PurchaseOrder { PurchaseOrderId = order.PurchaseOrderId };
            approved.GetByKey();
            Assert.Equal(POStatus.Approved, approved.State);
            // The Approved state's display name is "Accepted", not "Approved".
            Assert.Equal("Accepted", approved.StateName);
            Assert.Equal(9, approved.ApprovedUserId);
            Assert.Equal(DateTime.Today, approved.ApprovedDate);
        }

        [Fact]
        public void A_change_request_lists_its_styles_beside_their_old_values_and_its_sizes()
        {
            // Two colors and two process types, so the edited style's new and old values resolve
            // to different names.
            int red = Color("RED"), blue = Color("BLU"), sample = ProcessType("Sample"), proto = ProcessType("Proto");
            var drop = new Drop { CompanyId = 420, Code = "D-420" };
            drop.Insert();
            var order = Order(420, "PO-420");
            // The order's style with a drop; the edited change line points at it through StyleId.
            var style = new PurchaseOrder.Style { CompanyId = 420, PurchaseOrderId = order.PurchaseOrderId, SkuNo = "SKU-1", ColorId = red, DropId = drop.DropId };
            style.Insert();
            var request = new PurchaseOrder.RequestChange { CompanyId = 420, PurchaseOrderId = order.PurchaseOrderId, Code = "RC-420", State = POStatus.Draft };
            request.Insert();
            // An edit of the existing style from red/Sample/100 to blue/Proto/120, with the old
            // value kept beside each new one.
            var changed = new PurchaseOrder.RequestChange.Style
            {
                PurchaseOrderRequestChangeId = request.PurchaseOrderRequestChangeId, StyleId = style.StyleId, PurchaseOrderId = order.PurchaseOrderId, CompanyId = 420,
                SkuNo = "SKU-1", SkuNoOld = "SKU-1", ColorId = blue, ColorIdOld = red, ProcessTypeId = proto, ProcessTypeIdOld = sample, Total = 120, TotalOld = 100,
            };
            changed.Insert();
            // A change line with no StyleId and no old values, so there is no drop or old color
            // for it to join to.
            new PurchaseOrder.RequestChange.Style { PurchaseOrderRequestChangeId = request.PurchaseOrderRequestChangeId, PurchaseOrderId = order.PurchaseOrderId, CompanyId = 420, SkuNo = "SKU-NEW", ColorId = red }.Insert();
            // Size 1 is cut from 5 to 0 and size 2 is new at 10, with no old quantity.
            foreach (var (sizeId, quantity, old) in new (int, decimal?, decimal?)[] { (1, 0m, 5m), (2, 10m, null) })
            {
                new PurchaseOrder.RequestChange.Style.Size
                {
                    PurchaseOrderRequestChangeId = request.PurchaseOrderRequestChangeId, PurchaseOrderRequestChangeStyleId = changed.PurchaseOrderRequestChangeStyleId,
                    PurchaseOrderId = order.PurchaseOrderId, StyleId = style.StyleId, SizeId = sizeId, Quantity = quantity, QuantityOld = old,
                }.Insert();
            }

            // GetDetails lists the request's styles with joined names; the later-inserted style
            // comes first.
            var styles = new PurchaseOrder.RequestChange.Style().GetDetails(request.PurchaseOrderRequestChangeId);

            Assert.Equal(new[] { "SKU-NEW", "SKU-1" }, styles.Select(s => s.SkuNo));
            var edited = styles[1];
            // Names and codes for both the new and the old color come from the Color rows.
            Assert.Equal(("Color BLU", "BLU", "Color RED", "RED"), (edited.ColorName, edited.ColorCode, edited.ColorNameOld, edited.ColorCodeOld));
            Assert.Equal(("Proto", "Sample"), (edited.ProcessTypeName, edited.ProcessTypeNameOld));
            Assert.Equal("D-420", edited.DropCode);
            Assert.Equal((120m, 100m), (edited.Total, edited.TotalOld));
            // The new line has no StyleId, so it has no drop, and it has no old color, so both
            // joins give null.
            Assert.Null(styles[0].DropCode);
            Assert.Null(styles[0].ColorNameOld);

            var sizes = new PurchaseOrder.RequestChange.Style.Size().GetDetails(request.PurchaseOrderRequestChangeId);
            // Sizes come back newest first, and both belong to the edited change line.
            Assert.Equal(new[] { 2, 1 }, sizes.Select(s => s.SizeId));
            Assert.All(sizes, s => Assert.Equal(changed.PurchaseOrderRequestChangeStyleId, s.PurchaseOrderRequestChangeStyleId));
            // A size cut from 5 to 0 is still a change; one with neither quantity is not.
            Assert.False(sizes[1].IsEmpty);
            // An empty size has a Quantity of 0 and no QuantityOld; size 1 has an old quantity of
            // 5, so it does not count as empty.
            Assert.True(new PurchaseOrder.RequestChange.Style.Size { SizeId = 3, Quantity = 0 }.IsEmpty);

            // Points at an order id that is never inserted, to show the notification read with
            // nothing to join.
            var orphan = new PurchaseOrder.RequestChange { CompanyId = 420, PurchaseOrderId = 999999, Code = "RC-ORPHAN" };
            orphan.Insert();
            // DataSourceForNoti joins the request to its order for CFC; for the orphan it still
            // returns one row, with CFC null.
            var noti = new PurchaseOrder.RequestChange.DataSourceForNoti { CompanyId = 420, PurchaseOrderRequestChangeId = request.PurchaseOrderRequestChangeId }.PrepairAndGet();
            Assert.Equal(("RC-420", "CFC-PO-420"), (noti.Single().Code, noti.Single().CFC));
            Assert.Null(new PurchaseOrder.RequestChange.DataSourceForNoti { CompanyId = 420, PurchaseOrderRequestChangeId = orphan.PurchaseOrderRequestChangeId }.PrepairAndGet().Single().CFC);
        }

        [Fact]
        public void A_change_request_needs_its_order_and_is_rejected_with_a_note_only_by_the_flow()
        {
            // A PurchaseOrderId left at 0 fails ValidatorDenyValue0 before the Code is checked.
            var missingOrder = Assert.Throws<ValidatorException>(() => new PurchaseOrder.RequestChange { CompanyId = 421, Code = "RC-421" }.Insert());
            Assert.Equal("PurchaseOrderId ValidatorDenyValue0", missingOrder.PropertyName + " " + missingOrder.Rule);
            var longCode = Assert.Throws<ValidatorException>(() => new PurchaseOrder.RequestChange { CompanyId = 421, PurchaseOrderId = 1, Code = new string('R', 51) }.Insert());
            Assert.Equal("Code ValidatorLength", longCode.PropertyName + " " + longCode.Rule);

            var request = new PurchaseOrder.RequestChange { CompanyId = 421, PurchaseOrderId = Order(421, "PO-421").PurchaseOrderId, Code = "RC-421", State = POStatus.Waiting };
            request.Insert();
            // Attributes on the request's own flow actions; ShowNote on Rejected means that action
            // takes a note.
            var reject = Singleton<EnumHelper<PurchaseOrder.RequestChange.FlowAction, PurchaseOrder.RequestChange.FlowActionAttribute>>.Inst
                .GetAttribute(PurchaseOrder.RequestChange.FlowAction.Rejected);
            Assert.True(reject.ShowNote);

            request.State = reject.ChangeToState;
            request.RejectedReason = "Wrong sizes";
            // A plain Update writes the Reject state but leaves RejectedReason NULL in the table.
            request.Update();
            Func<object[]> stored = () => SqlServerReplacement.Rows("SELECT State, RejectedReason FROM [ERP.PurchaseOrders.RequestChanges] WHERE PurchaseOrderRequestChangeId = @p0",
                request.PurchaseOrderRequestChangeId).Rows[0].ItemArray;
            // State is read as an int, so the enum value is cast to compare.
            Assert.Equal(new object[] { (int)POStatus.Reject, DBNull.Value }, stored());

            // Naming RejectedReason is the only way shown to store the note.
            request.Update(nameof(request.State), nameof(request.RejectedReason));
            Assert.Equal(new object[] { (int)POStatus.Reject, "Wrong sizes" }, stored());
        }

        [Fact]
        public void Sending_an_order_to_shipping_stamps_that_order_only()
        {
            var sent = Order(430, "PO-430-A");
            var other = Order(430, "PO-430-B");

            // Sent() builds the stamp statement for this order id, and Exe runs it.
            var store = new PurchaseOrder.StoreSent { PurchaseOrderId = sent.PurchaseOrderId };
            store.Sent().Exe();
            // With no order given the filter is "= 0", which stamps nothing.
            new PurchaseOrder.StoreSent().Sent().Exe();

            Assert.Contains($"e.PurchaseOrderId = {sent.PurchaseOrderId}", store.SqlQuery);
            // Sorted by id, so the first row is the order that was sent, because it was inserted
            // first.
            var rows = SqlServerReplacement.Rows("SELECT PurchaseOrderId, SentShippingDate FROM [ERP.PurchaseOrders] WHERE CompanyId = @p0 ORDER BY PurchaseOrderId", 430).Rows;
            Assert.Equal(sent.PurchaseOrderId, rows[0][0]);
            // SentShippingDate is set by the statement at run time, so the check allows one minute
            // either way.
            Assert.InRange((DateTime)rows[0][1], DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            Assert.Equal(other.PurchaseOrderId, rows[1][0]);
            // The other order of the same company is left with no stamp.
            Assert.Equal(DBNull.Value, rows[1][1]);
        }

        [Fact]
        public void Techpacks_are_listed_by_order_with_the_order_code()
        {
            var first = Order(431, "PO-431-A");
            var second = Order(431, "PO-431-B");
            // Three techpacks on real orders and one on order 999999, which does not exist.
            foreach (var (order, file) in new[] { (first.PurchaseOrderId, "a1.pdf"), (first.PurchaseOrderId, "a2.pdf"), (second.PurchaseOrderId, "b1.pdf"), (999999, "lost.pdf") })
            {
                new PurchaseOrder.Techpack { CompanyId = 431, PurchaseOrderId = order, FileName = file, FilePath = "/techpacks/" + file }.Insert();
            }

            // PurchaseOrderId filters to one order, and each row carries the Code of the order it
            // joins to.
            var ofFirst = new PurchaseOrder.Techpack.DataSource { CompanyId = 431, PurchaseOrderId = first.PurchaseOrderId, FieldOrder = "FileName" }.PrepairAndGet();
            Assert.Equal(new[] { "a1.pdf", "a2.pdf" }, ofFirst.Select(t => t.FileName));
            Assert.All(ofFirst, t => Assert.Equal("PO-431-A", t.PurchaseOrderCode));

            var all = new PurchaseOrder.Techpack.DataSource { CompanyId = 431, FieldOrder = "FileName" };
            // With no order filter all four rows come back, sorted a1, a2, b1, lost; the techpack
            // on the missing order has a null code.
            Assert.Equal(new[] { "PO-431-A", "PO-431-A", "PO-431-B", null }, all.PrepairAndGet().Select(t => t.PurchaseOrderCode));
            // The PurchaseOrderIds list leaves out the techpack on the missing order, and Total
            // matches the three rows returned.
            var both = new PurchaseOrder.Techpack.DataSource { CompanyId = 431, PurchaseOrderIds = new List<int> { first.PurchaseOrderId, second.PurchaseOrderId } };
            Assert.Equal(3, both.PrepairAndGet().Count);
            Assert.Equal(3, both.Total);

            // A techpack with a file name but no FilePath fails ValidatorRequire.
            var noFile = Assert.Throws<ValidatorException>(() => new PurchaseOrder.Techpack { CompanyId = 431, PurchaseOrderId = first.PurchaseOrderId, FileName = "x.pdf" }.Insert());
            Assert.Equal("FilePath ValidatorRequire", noFile.PropertyName + " " + noFile.Rule);
        }
    }
}
