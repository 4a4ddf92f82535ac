/*
 * Tests trim purchasing against the database. The data flows from trim PO lines on a purchase
 * order into masters whose groups combine them, then into receivings of a group with inspection
 * stations, stock-in and bin labels. Further tests cover the inspection setup of AQLs, stations,
 * criteria and matrices, and files attached to lines. Names inserts the partners and trim kind and
 * type that masters, groups and lines point at. Master and Group fill defaults and let a caller's
 * change action override them before the statically imported Insert stores the row and returns it
 * with its key. Lines and Labdip re-read rows by key, so assertions see stored values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Business;
using Core.Business.Entities;
using Core.Business.Entities.CRM;
using Core.Business.Entities.CRM.TrimPO;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.Costings;
using Core.Business.Entities.ERP.IPO;
using Core.Business.Entities.ERP.PO;
using Core.Business.Entities.ERP.TrimPO;
using Core.Business.Entities.ERP.TrimPO.AQLs;
using Core.Business.Entities.ERP.TrimPO.Inspections;
using Core.Business.Enums.ERP;
using Core.DataBase.ADOProvider;
using Xunit;
using static Core.Business.Entities.ERP.Configs.Trim;
using GrayScale = Core.Business.Entities.ERP.ShippingSample.QALabs.ShippingSample.QALabs.GrayScale;
using Receiving = Core.Business.Entities.ERP.TrimPO.IpoTrimMasterGroupReceiving;
using ShippingTypes = Core.Business.Entities.ERP.Configs.Fabric.FabricSupplier.Detail.ShippingTypes;
using State = Core.Business.Entities.ERP.TrimPO.IpoTrimMasterGroupReceiving.InspectionState;
using static Core.Tests.SqlServerReplacement;

namespace Core.Tests.Database
{
    /// <summary>Trim purchase orders, their receiving and inspection, through MainDb against the SQL Server replacement.</summary>
    [Collection("Database")]
    public class TrimPoTests
    {
        /// <summary>The names a trim master, its groups and lines point at.</summary>
        private sealed class Names
        {
            /// <summary>
            /// Filled once by the constructor. Tests use the generated ids for foreign keys and
            /// expect the names back in joined list columns.
            /// </summary>
            public Partner Customer;
            public Partner Supplier;
            public KindOfTrim Kind;
            public TypeOfTrim Type;

            /// <summary>
            /// Inserts in dependency order, because the type needs the kind's id. Each name ends in
            /// code, so code "64" gives "Customer 64", "Button 64" and so on.
            /// </summary>
            public Names(int company, string code)
            {
                Customer = Insert(new Partner { CompanyId = company, Name = "Customer " + code });
                Supplier = Insert(new Partner { CompanyId = company, Name = "Supplier " + code });
                Kind = Insert(new KindOfTrim { CompanyId = company, Name = "Button " + code, IsActivate = true });
                Type = Insert(new TypeOfTrim { CompanyId = company, KindOfTrimId = Kind.KindOfTrimId, Name = "Snap " + code });
            }
        }

        /// <summary>
        /// Builds a bulk master of the company tied to the names' customer, kind, type and
        /// supplier. SupplierPartnerIds holds partner ids as text; the second test stores two of
        /// them comma-separated.
        /// </summary>
        private static IpoTrimMaster Master(int company, string code, Names names, IpoTrimMasterStatus status, Action<IpoTrimMaster> change = null)
        {
            var master = new IpoTrimMaster
            {
                CompanyId = company, IPOTrimMasterCode = code, IPOTrimMasterStatus = status, WorkType = WorkTypes.Bulk, CustomerPartnerId = names.Customer.PartnerId,
                KindOfTrimId = names.Kind.KindOfTrimId, TypeOfTrimId = names.Type.TypeOfTrimId, SupplierPartnerIds = names.Supplier.PartnerId.ToString(),
            };
            // Runs before Insert, so a value set here is the one validated and stored.
            change?.Invoke(master);
            return Insert(master);
        }

        /// <summary>
        /// Takes company, master id and work type from the master, so a group follows its master
        /// unless change overrides them. TrimSupplierCode and TrimSupplierName derive from code:
        /// "G64" gives "TS-G64" and "Trim G64".
        /// </summary>
        private static IpoTrimMasterGroup Group(IpoTrimMaster master, string code, Names names, Action<IpoTrimMasterGroup> change = null)
        {
            var group = new IpoTrimMasterGroup
            {
                CompanyId = master.CompanyId, IPOTrimMasterId = master.IPOTrimMasterId, IPOTrimMasterGroupCode = code, WorkType = master.WorkType,
                CustomerPartnerId = names.Customer.PartnerId, SupplierPartnerId = names.Supplier.PartnerId, TrimSupplierCode = "TS-" + code, TrimSupplierName = "Trim " + code,
            };
            change?.Invoke(group);
            return Insert(group);
        }

        [Fact]
        public void Trim_po_lines_are_listed_and_draft_lines_take_costing_and_labdip_changes()
        {
            // Company 711 is this test's. The style of company 712 sits on the same purchase order
            // id 7641, so the line list must filter by company as well as by order.
            var names = new Names(711, "64");
            var style = Insert(new PurchaseOrder.Style { CompanyId = 711, PurchaseOrderId = 7641, SkuNo = "SKU-64", StyleName = "Jacket 64", StyleNoInternal = "ST-64" });
            var otherCompany = Insert(new PurchaseOrder.Style { CompanyId = 712, PurchaseOrderId = 7641, SkuNo = "SKU-64b" });
            var merch = Insert(new User { CompanyId = 711, UserName = "merch64" });
            var reason = Insert(new IpoReason { CompanyId = 711, ReasonCode = "C64", ReasonName = "Style dropped", ReasonType = IpoReasonType.AddMore });
            // Inserts a trim line on a style, taking company, style and purchase order from that
            // style. The line on the 712 style therefore lands in company 712.
            IpoTrimItem Line(string code, IpoTrimStatus status, int styleTrimId, PurchaseOrder.Style onStyle, Action<IpoTrimItem> change = null)
            {
                var line = new IpoTrimItem
                {
                    CompanyId = onStyle.CompanyId, StyleId = onStyle.StyleId, PurchaseOrderId = onStyle.PurchaseOrderId, IPOTrimItemCode = code, IPOTrimStatus = status,
                    StyleTrimId = styleTrimId, KindOfTrimId = names.Kind.KindOfTrimId, TypeOfTrimId = names.Type.TypeOfTrimId, CustomerPartnerId = names.Customer.PartnerId,
                };
                change?.Invoke(line);
                return Insert(line);
            }

            // Style trim 7601 carries the costing lines, 7602 the two cancelled lines and 7603 the
            // labdip line.
            var draft = Line("T64-1", IpoTrimStatus.Draft, 7601, style);
            // Already holds a unit price of 2 and ship mode SEA, which the costing update below
            // must keep.
            var priced = Line("T64-2", IpoTrimStatus.Draft, 7601, style, l => { l.UnitPrice = 2m; l.ActualShipMode = ShippingTypes.SEA; });
            // Already sent and Waiting, with a sender and reason. The draft-only updates below
            // pass it by, and the list joins its user name.
            var sent = Line("T64-3", IpoTrimStatus.Waiting, 7601, style, l => { l.SentPurByUserId = merch.UserId; l.IPOReasonId = reason.IPOReasonId; });
            Line("T64-4", IpoTrimStatus.MerchCancelled, 7602, style, l => { l.MerCancelByUserId = merch.UserId; l.IPOCancellationId = reason.IPOReasonId; });
            Line("T64-5", IpoTrimStatus.PurchCancelled, 7602, style);
            var labdip = Line("T64-6", IpoTrimStatus.Draft, 7603, style);
            Line("T64-9", IpoTrimStatus.Draft, 7609, otherCompany);

            // The status filter drops the purch-cancelled T64-5, and T64-9 belongs to company 712.
            // The remaining five come in reverse insert order.
            var list = new IpoTrimItemForList.DataSource { CompanyId = 711, PurchaseOrderId = 7641, NotIpoTrimStatuses = new List<IpoTrimStatus> { IpoTrimStatus.PurchCancelled } }.PrepairAndGet();
            Assert.Equal(new[] { "T64-6", "T64-4", "T64-3", "T64-2", "T64-1" }, list.Select(l => l.IPOTrimItemCode));
            Assert.All(list, l => Assert.Equal(("SKU-64", "Jacket 64", "Button 64", "Snap 64", "Customer 64"), (l.SkuNo, l.StyleName, l.KindOfTrimName, l.TypeOfTrimName, l.CustomerPartnerName)));
            // list[1] is T64-4, the merch-cancelled line. Its canceller and cancellation reason
            // names are joined in, and its status shows as "Merch Cancel".
            var cancelled = list[1];
            Assert.Equal(("merch64", "Style dropped", "Merch Cancel"), (cancelled.MerCancelByUserName, cancelled.IPOCancellationName, cancelled.IPOTrimStatusName));
            // Draft and merch-cancelled lines are not selectable; merch may cancel a line not cancelled yet.
            Assert.Equal(new[] { false, false, true, false, false }, list.Select(l => l.Selected));
            Assert.Equal(new[] { true, false, true, true, true }, list.Select(l => l.EnableCancelPOButtonByMer));
            // With IsPOTypeNew and no status filter, five of the six lines the company has on this
            // order are still returned, so that flag also leaves one out.
            Assert.Equal(5, new IpoTrimItemForList.DataSource { CompanyId = 711, PurchaseOrderId = 7641, IsPOTypeNew = true }.PrepairAndGet().Count);

            // A draft master with one group takes the two draft lines of style trim 7601 as group
            // details.
            var master = Master(711, "MT-64", names, IpoTrimMasterStatus.Draft);
            var group = Group(master, "G64", names);
            foreach (var line in new[] { draft, priced })
            {
                Insert(new IpoTrimMasterGroupDetail
                {
                    CompanyId = 711, IPOTrimMasterId = master.IPOTrimMasterId, IPOTrimMasterGroupId = group.IPOTrimMasterGroupId, IPOTrimItemId = line.IPOTrimItemId,
                    IPOTrimItemCode = line.IPOTrimItemCode, StyleId = style.StyleId, KindOfTrimId = names.Kind.KindOfTrimId,
                });
            }

            // Grid rows join the line's style SKU and kind name and list the later detail first.
            // GetDetails returns the same order.
            var grid = new IpoTrimMasterGroupDetail.GridItem.DataSource { CompanyId = 711, IPOTrimMasterId = master.IPOTrimMasterId }.PrepairAndGet();
            Assert.Equal(new[] { "T64-2 SKU-64 Button 64", "T64-1 SKU-64 Button 64" }, grid.Select(d => $"{d.IPOTrimItemCode} {d.SkuNo} {d.KindOfTrimName}"));
            Assert.Equal(new[] { priced.IPOTrimItemId, draft.IPOTrimItemId }, new IpoTrimMasterGroupDetail().GetDetails(master.IPOTrimMasterId).Select(d => d.IPOTrimItemId));

            // The style trim and status filter picks the two draft 7601 lines and leaves out the
            // Waiting T64-3 on the same style trim.
            Assert.Equal(new[] { "T64-2", "T64-1" }, new IpoTrimItem.Query { StyleTrimId = 7601, IPOTrimStatus = IpoTrimStatus.Draft }.PrepairAndGet().Select(l => l.IPOTrimItemCode));
            var lines = new IpoTrimItem.Query { IPOTrimItemIds = new List<int> { draft.IPOTrimItemId, sent.IPOTrimItemId } }.PrepairAndGet();
            // A line not sent yet has an empty sender name, hence the trailing space in "T64-1 ".
            Assert.Equal(new[] { "T64-3 merch64", "T64-1 " }, lines.Select(l => $"{l.IPOTrimItemCode} {l.SentPurByUserName}"));
            // OnlyRoot narrows the two requested ids to T64-1 alone.
            Assert.Equal("T64-1", new IpoTrimItem.Query { IPOTrimItemIds = new List<int> { draft.IPOTrimItemId, sent.IPOTrimItemId }, OnlyRoot = true }.PrepairAndGet().Single().IPOTrimItemCode);

            // The style trim's costing reaches its draft lines only; a ship mode or price already on a line stays.
            IpoTrimItem.Query.UpdateCosting(new TrimCostingSheet.ForPOItem { StyleTrimId = 7601, CostingSheetId = 7611, TrimCostingSheetId = 7612, ShippingType = ShippingTypes.AIR, BulkPriceToUSD = 1.25m }).Exe();
            // Trace of the costing update: T64-1 gets sheets 7611 and 7612 and AIR 1.25 in both
            // costing and actual fields. T64-2 takes the costing fields but keeps actual SEA 2.00.
            // The Waiting T64-3 stays at 0, Unknown and no price.
            var costed = Lines(draft, priced, sent);
            Assert.Equal(new[] { "7611 7612 AIR 1.25 AIR 1.25", "7611 7612 AIR 1.25 SEA 2.00", "0 0 Unknown  Unknown " },
                costed.Select(l => $"{l.CostingSheetId} {l.TrimCostingSheetId} {l.CSShipMode} {l.CSPrice:0.00} {l.ActualShipMode} {l.UnitPrice:0.00}"));

            // Targets the lines of style trim 7603 not sent yet, here only T64-6. UpdateLabdip
            // sets code, shade band and lab dip id, and leaves the ref id at 0.
            IpoTrimItem.Query.GetUpdaterWhenNotSend(7603).UpdateLabdip(7631, "LD64", "A").Exe();
            Assert.Equal("LD64 A 7631 0", Labdip(labdip));
            // Overwrites code and shade band with the ref's values and adds ref id 7632, while the
            // lab dip id 7631 stays.
            IpoTrimItem.Query.GetUpdaterWhenNotSend(7603).UpdateLabdipRef(7632, "LDR64", "B").Exe();
            Assert.Equal("LDR64 B 7631 7632", Labdip(labdip));
            // Called with no arguments, it clears code, shade band and ref back to empty and 0,
            // while 7631 is kept.
            IpoTrimItem.Query.GetUpdaterWhenNotSend(7603).UpdateLabdipRef().Exe();
            Assert.Equal("  7631 0", Labdip(labdip));

            // Marks the two draft lines Combined under master code MT-64. T64-3 keeps Waiting and
            // an empty master code.
            IpoTrimItem.Query.UpdateStatus(new List<int> { draft.IPOTrimItemId, priced.IPOTrimItemId }, IpoTrimStatus.Combined, "MT-64").Exe();
            Assert.Equal(new[] { "Combined MT-64", "Combined MT-64", "Waiting " }, Lines(draft, priced, sent).Select(l => $"{l.IPOTrimStatus} {l.IPOTrimMasterCode}"));
        }

        [Fact]
        public void Trim_masters_and_groups_are_listed_for_edit_and_receiving_along_the_status_flow()
        {
            // Company 713 holds this test's masters. The master of company 714 must not appear in
            // any list.
            var names = new Names(713, "65");
            var second = Insert(new Partner { CompanyId = 713, Name = "Supplier 65b" });
            var combiner = Insert(new User { CompanyId = 713, UserName = "pur65" });
            // Each master made here records combiner as its combiner before the caller's change
            // runs, so the list can join the user name.
            IpoTrimMaster NewMaster(string code, IpoTrimMasterStatus status, Action<IpoTrimMaster> change = null) => Master(713, code, names, status, m =>
            {
                m.CombinedByUserId = combiner.UserId;
                change?.Invoke(m);
            });
            // Lists two suppliers as comma-separated ids. The list shows them as "Supplier
            // 65,Supplier 65b".
            var draft = NewMaster("MT65-1", IpoTrimMasterStatus.Draft, m => m.SupplierPartnerIds = $"{names.Supplier.PartnerId},{second.PartnerId}");
            var rejected = NewMaster("MT65-2", IpoTrimMasterStatus.PurchManagerRejected);
            // An approved master with CloneOk, which puts it in the reject-and-resend list next to
            // the rejected one.
            var cloned = NewMaster("MT65-3", IpoTrimMasterStatus.PurchManagerApproved, m => m.CloneOk = true);
            var approved = NewMaster("MT65-4", IpoTrimMasterStatus.PurchManagerApproved);
            Master(714, "MT65-9", names, IpoTrimMasterStatus.Draft);

            List<IpoTrimMaster.ForList> Masters(Action<IpoTrimMaster.ForList.DataSource> filter = null)
            {
                var source = new IpoTrimMaster.ForList.DataSource { CompanyId = 713 };
                filter?.Invoke(source);
                return source.PrepairAndGet();
            }

            // The default list returns MT65-4 and MT65-1, the later one first. The rejected MT65-2
            // and the cloned MT65-3 are left out.
            var masters = Masters();
            Assert.Equal(new[] { "MT65-4 Approved", "MT65-1 Draft" }, masters.Select(m => $"{m.IPOTrimMasterCode} {m.IPOTrimMasterStatusName}"));
            Assert.Equal(("Customer 65", "pur65", "Button 65", "Snap 65", "Supplier 65,Supplier 65b"),
                (masters[1].CustomerPartnerName, masters[1].CombinedByUserName, masters[1].KindOfTrimName, masters[1].TypeOfTrimName, masters[1].SupplierPartnerNames));
            // ForRejectAndResend returns the cloned approved master and the rejected one instead.
            Assert.Equal(new[] { "MT65-3", "MT65-2" }, Masters(f => f.ForRejectAndResend = true).Select(m => m.IPOTrimMasterCode));
            // Rejected is among the requested statuses, yet MT65-2 is not returned; only MT65-1
            // comes back.
            Assert.Equal(new[] { "MT65-1" }, Masters(f => f.IPOTrimMasterStatuses = new List<IpoTrimMasterStatus> { IpoTrimMasterStatus.Draft, IpoTrimMasterStatus.PurchManagerRejected })
                .Select(m => m.IPOTrimMasterCode));

            // The trim and its supplier record supply the photo and the lead time of 21 that the
            // edit grid joins through a group's TrimSupplierId.
            var trim = Insert(new Trim { CompanyId = 713, Code = "TR65", KindOfTrimId = names.Kind.KindOfTrimId, TypeOfTrimId = names.Type.TypeOfTrimId, TrimCompositionId = 1, UnitId = 1, ColorId = 1, PhotoFirst = "snap65.jpg" });
            var trimSupplier = Insert(new TrimSupplier { CompanyId = 713, TrimId = trim.TrimId, PartnerId = second.PartnerId, NationalityId = 1, LeadTimeWithGreigeAvailable = 21, PriceQuotedDate = new DateTime(2025, 1, 1) });
            // Ordered from the second supplier and not received yet.
            var ordered = Group(approved, "G65-1", names, g => { g.SupplierPartnerId = second.PartnerId; g.TrimSupplierId = trimSupplier.TrimSupplierId; });
            var received = Group(approved, "G65-2", names, g => { g.TrimSupplierId = trimSupplier.TrimSupplierId; g.Received = true; });
            // A Sample group under the draft master, used by the work type filters below.
            var drafted = Group(draft, "G65-3", names, g => g.WorkType = WorkTypes.Sample);

            // Both filters together return only MT65-4. The draft MT65-1 names the second supplier
            // in its ids, but its only group is a Sample group under the first supplier.
            Assert.Equal(new[] { "MT65-4" }, Masters(f => { f.SupplierId = second.PartnerId; f.WorkType = WorkTypes.Bulk; }).Select(m => m.IPOTrimMasterCode));
            Assert.Equal(new[] { "MT65-4", "MT65-1" }, Masters(f => f.SupplierId = names.Supplier.PartnerId).Select(m => m.IPOTrimMasterCode));
            // The groups of one master come with the later group first.
            Assert.Equal(new[] { received.IPOTrimMasterGroupId, ordered.IPOTrimMasterGroupId }, new IpoTrimMasterGroup.Query { IPOTrimMasterId = approved.IPOTrimMasterId }.PrepairAndGet().Select(g => g.Key));
            // Across two masters, the Sample work type leaves only G65-3.
            Assert.Equal(new[] { drafted.IPOTrimMasterGroupId }, new IpoTrimMasterGroup.Query
            {
                IPOTrimMasterIds = new List<int> { draft.IPOTrimMasterId, approved.IPOTrimMasterId }, WorkType = WorkTypes.Sample,
            }.PrepairAndGet().Select(g => g.Key));

            // Edit rows join the supplier record's lead time and the trim's photo through
            // TrimSupplierId, plus the customer name.
            var edit = new IpoTrimMasterGroup.ForEdit().GetDetails(approved.IPOTrimMasterId);
            Assert.Equal(new[] { "G65-2 21 snap65.jpg Customer 65", "G65-1 21 snap65.jpg Customer 65" },
                edit.Select(g => $"{g.IPOTrimMasterGroupCode} {g.LeadTimeWithGreigeAvailable} {g.PhotoFirst} {g.CustomerPartnerName}"));

            // Lists groups ready for receiving. Before the flow runs, the draft master's G65-3 is
            // absent. Status reads "Received" for a group with Received set and "Waiting"
            // otherwise.
            List<IpoTrimMasterGroup.ForReceiving> Receivable() => new IpoTrimMasterGroup.ForReceiving.DataSource { CompanyId = 713 }.PrepairAndGet();
            Assert.Equal(new[] { "G65-2 MT65-4 Supplier 65 Button 65 Received", "G65-1 MT65-4 Supplier 65b Button 65 Waiting" },
                Receivable().Select(g => $"{g.IPOTrimMasterGroupCode} {g.IPOTrimMasterCode} {g.SupplierPartnerName} {g.KindOfTrimName} {g.Status}"));

            // The draft master goes through the flow to approval; its group then waits for receiving.
            foreach (var flow in new[] { IpoTrimMasterStatusFlow.SentToPurchManager, IpoTrimMasterStatusFlow.PurchManagerAcepted, IpoTrimMasterStatusFlow.PurchManagerApproved })
            {
                // A step's attribute gives the status it expects, the status it sets and the label
                // key of its confirm message. The check below needs the stored status to match, so
                // the steps must run in this order.
                var step = Core.Utility.EnumHelper<IpoTrimMasterStatusFlow, IpoTrimMasterStatusFlowAttribute>.Inst.GetAttribute(flow);
                // Re-reads the master by key each round, so it sees the status the previous step
                // wrote.
                var current = new IpoTrimMaster { IPOTrimMasterId = draft.IPOTrimMasterId }.GetOneByKey();
                Assert.Equal(step.StatusOlder, current.IPOTrimMasterStatus);
                // The confirm text is a label format with the master code as its argument.
                Assert.StartsWith("Are you sure you want to", string.Format(Const.Data[step.ConfirmMessage].Value, current.IPOTrimMasterCode));
                // Update(null) stores the new status before the next step's check.
                current.Set(m => m.IPOTrimMasterStatus, step.StatusNew).Update(null);
            }

            // Both masters now read Approved.
            Assert.Equal(new[] { "MT65-4 Approved", "MT65-1 Approved" }, Masters().Select(m => $"{m.IPOTrimMasterCode} {m.IPOTrimMasterStatusName}"));
            // Once its master is approved, the Sample group G65-3 joins the receivable list and
            // comes first as the latest group.
            Assert.Equal(new[] { "G65-3", "G65-2", "G65-1" }, Receivable().Select(g => g.IPOTrimMasterGroupCode));
            // The Sample work type filter on receiving keeps G65-3 alone.
            Assert.Equal(new[] { "G65-3" }, new IpoTrimMasterGroup.ForReceiving.DataSource { CompanyId = 713, WorkType = WorkTypes.Sample }.PrepairAndGet().Select(g => g.IPOTrimMasterGroupCode));
        }

        [Fact]
        public void Trim_receivings_are_inspected_reported_stocked_in_and_labelled()
        {
            var names = new Names(715, "66");
            var size = Insert(new Size { CompanyId = 715, Code = "S66", Name = "Size 66", SizeTypeId = 1, Stt = 1 });
            var unit = Insert(new Unit { CompanyId = 715, Code = "PCS66", Name = "Pieces", UnitType = Unit.Type.Volume, NumberType = Unit.Number.Numeric });
            var master = Master(715, "MT66", names, IpoTrimMasterStatus.PurchManagerApproved);
            // Every receiving row and label of this group joins in its size, unit, pantone and
            // ordered quantity of 100.
            var group = Group(master, "G66", names, g => { g.SizeId = size.SizeId; g.UnitId = unit.UnitId; g.Pantone = "P66"; g.TotalOrderQty = 100m; });
            // A second master and group. Their receiving stays out of the per-master list but
            // shows in the stock and label queries.
            var otherMaster = Master(715, "MT66b", names, IpoTrimMasterStatus.PurchManagerApproved);
            var otherGroup = Group(otherMaster, "G66b", names);
            var binA = Insert(new Core.Business.Entities.ERP.WH.Locations.WarehouseLocation { CompanyId = 715, WarehouseId = 1, BinCode = "A-66", BinNumber = 1, Shelf = 1, Rack = "R" });
            // Inserts a receiving of a group under a request code. Unlike Master and Group, change
            // is required here.
            Receiving Arrive(IpoTrimMasterGroup of, string code, Action<Receiving> change)
            {
                var receiving = new Receiving { CompanyId = 715, IPOTrimMasterGroupId = of.IPOTrimMasterGroupId, IPOTrimMasterId = of.IPOTrimMasterId, RequestCode = code };
                change(receiving);
                return Insert(receiving);
            }

            // Physical passed and metal detection done without a result; testing still going on.
            var passed = Arrive(group, "R66-1", r =>
            {
                r.PhysicalInspection = true; r.PhysicalInspection_State = State.Done; r.PhysicalInspection_Result = true;
                r.MetaDetection = true; r.MetaDetection_State = State.Done;
                r.TestingForStockin = true; r.TestingForStockin_State = State.Doing; r.TestingForStockin_Result = true;
                // Stocked 95 against the 100 ordered, so the balance is -5, shown later as
                // "(5.000000)".
                r.FinalResult = true; r.StockinDate = r.ActualStockinDate = new DateTime(2025, 4, 1); r.StockinQuantity = 95m; r.Balance = -5m;
                r.WarehouseLocationId = binA.WarehouseLocationId; r.IdQRCode = "QR66-1";
            });
            // Physical switched off, so metal detection is the first station: not started there reads Waiting, on testing nothing.
            var failed = Arrive(group, "R66-2", r =>
            {
                r.PhysicalInspection = false; r.PhysicalInspection_State = State.Close;
                r.MetaDetection = true; r.TestingForStockin = true; r.MetaDetection_Result = false; r.FinalResult = false;
            });
            // No station switched on: none is first.
            var waiting = Arrive(group, "R66-3", r => { r.TestingForStockin_State = State.Waiting; r.MetaDetection_State = State.Close; r.MetaDetection_Result = false; });
            // Stocked into the same bin with final pass and no stations set. Its balance is 2.
            var stocked = Arrive(otherGroup, "R66-4", r =>
            {
                r.FinalResult = true; r.StockinDate = r.ActualStockinDate = new DateTime(2025, 4, 2); r.StockinQuantity = 10m; r.Balance = 2m;
                r.WarehouseLocationId = binA.WarehouseLocationId; r.IdQRCode = "QR66-4";
            });

            // Returns only this master's three receivings, the latest first. R66-4 belongs to the
            // other master.
            var receivings = new Receiving.DataSource { CompanyId = 715, IPOTrimMasterId = master.IPOTrimMasterId }.PrepairAndGet();
            Assert.Equal(new[] { "R66-3", "R66-2", "R66-1" }, receivings.Select(r => r.RequestCode));
            Assert.All(receivings, r => Assert.Equal(("G66", "MT66", "Customer 66", "Supplier 66", "Button 66", "Snap 66", "S66", "PCS66", "P66", 100m),
                (r.IPOTrimMasterGroupCode, r.IPOTrimMasterCode, r.CustomerPartnerName, r.SupplierPartnerName, r.KindOfTrimName, r.TypeOfTrimName, r.SizeCode, r.UnitCode, r.Pantone, r.TotalOrderQty)));
            // While a station is Doing or Waiting its status waits whatever result is stored; after that the result decides.
            Assert.Equal(new[] { "Waiting Return to Supplier Waiting", "Waiting Return to Supplier Waiting", "Sent to next step Waiting Waiting" },
                receivings.Select(r => $"{r.PhysicalInspection_Status} {r.MetaDetection_Status} {r.TestingForStockin_Status}"));
            // R66-1 shows state names Done and Doing. R66-3's testing state Waiting shows as empty
            // text.
            Assert.Equal(("Done", "Doing", string.Empty), (receivings[2].MetaDetection_StateName, receivings[2].TestingForStockin_StateName, receivings[0].TestingForStockin_StateName));
            // The state filter takes a list of states; only R66-1 has physical Done.
            Assert.Equal(new[] { "R66-1" }, new Receiving.DataSource { CompanyId = 715, PhysicalInspection_State = new List<State> { State.Done } }.PrepairAndGet().Select(r => r.RequestCode));
            // The MetaDetection filter finds the two receivings that switch it on.
            Assert.Equal(new[] { "R66-2", "R66-1" }, new Receiving.DataSource { CompanyId = 715, MetaDetection = true }.PrepairAndGet().Select(r => r.RequestCode));

            var report = new Receiving.ForTrimInspectionReport.Query { CompanyId = 715, WorkType = WorkTypes.Bulk, IPOTrimMasterGroupId = group.IPOTrimMasterGroupId }.PrepairAndGet();
            // Rows come R66-3, R66-2, R66-1. R66-3 shows only its Waiting testing state and no
            // final result. R66-2 shows Waiting on metal, its first switched-on station, with
            // final FAIL and return to supplier. R66-1 reads PASS, FAIL for metal done without a
            // result, Waiting, and final PASS.
            Assert.Equal(new[] { "  Waiting  False", " Waiting  FAIL True", "PASS FAIL Waiting PASS False" },
                report.Select(r => $"{r.PhysicalResultForReport} {r.MetaDetectionResultForReport} {r.TestingForStockinResultForReport} {r.FinalResultDisplay} {r.ReturnToSupplier}"));

            // Final-pass receivings of the customer span both masters, the latest first. Balance
            // shows six decimals with a negative in brackets: 2 gives "2.000000" and -5 gives
            // "(5.000000)".
            var stock = new Receiving.ForStockIn.Query { CompanyId = 715, FinalResult = true, CustomerPartnerId = names.Customer.PartnerId }.PrepairAndGet();
            Assert.Equal(new[] { "R66-4 A-66 PASS 2.000000", "R66-1 A-66 PASS (5.000000)" }, stock.Select(r => $"{r.RequestCode} {r.WarehouseLocationName} {r.FinalResultDisplay} {r.BalanceDisplay}"));
            // The size filter keeps R66-1, since only group G66 carries that size.
            Assert.Equal("R66-1", new Receiving.ForStockIn.Query { CompanyId = 715, FinalResult = true, SizeId = size.SizeId }.PrepairAndGet().Single().RequestCode);

            // A label list of bin A holds the first receiving; the labels still to print at A are the others stocked there.
            var labels = Insert(new IpoTrimMasterGroupReceivingListNumber { CompanyId = 715, ListNumber = "LIST-66", WarehouseLocationId = binA.WarehouseLocationId, TotalItems = 1 });
            // A list number without a bin is refused on WarehouseLocationId.
            var noBin = Assert.Throws<Core.Exceptions.ValidatorException>(() => Insert(new IpoTrimMasterGroupReceivingListNumber { CompanyId = 715, ListNumber = "LIST-66b" }));
            Assert.Equal("WarehouseLocationId", noBin.PropertyName);
            // The list item row and the receiving's own ListNumberId are written separately.
            // Update is given the ListNumberId column name to store the link on the receiving.
            Insert(new IpoTrimMasterGroupReceivingListNumberItem { ListNumberId = labels.ListNumberId, IPOTrimMasterGroupReceivingId = passed.IPOTrimMasterGroupReceivingId });
            new Receiving.ForUpdateLocation { IPOTrimMasterGroupReceivingId = passed.IPOTrimMasterGroupReceivingId, ListNumberId = labels.ListNumberId }.Update("ListNumberId");
            // Lists of bin A show their number with the bin code joined in.
            Assert.Equal("LIST-66 A-66", new IpoTrimMasterGroupReceivingListNumber.DataSource { CompanyId = 715, WarehouseLocationId = binA.WarehouseLocationId }.PrepairAndGet()
                .Select(l => $"{l.ListNumber} {l.BinCode}").Single());
            Assert.Equal(passed.IPOTrimMasterGroupReceivingId, new IpoTrimMasterGroupReceivingListNumberItem.Query { ListNumberId = labels.ListNumberId }.PrepairAndGet().Single().IPOTrimMasterGroupReceivingId);
            Assert.Equal(labels.ListNumberId, new IpoTrimMasterGroupReceivingListNumberItem.DataSource { IPOTrimMasterGroupReceivingId = passed.IPOTrimMasterGroupReceivingId }.PrepairAndGet().Single().ListNumberId);

            // NotListNumberId leaves out receivings already on LIST-66. In bin A that leaves
            // R66-4, which has an empty list number, hence the trailing space.
            var toPrint = new Receiving.ForTrimLabel.DataSource { CompanyId = 715, WarehouseLocationId = binA.WarehouseLocationId, NotListNumberId = labels.ListNumberId }.PrepairAndGet();
            Assert.Equal("QR66-4 A-66 G66b Supplier 66 Button 66 Snap 66 ", toPrint.Select(l => $"{l.IdQRCode} {l.BinCode} {l.IPOTrimMasterGroupCode} {l.SupplierName} {l.KindOfTrimName} {l.TypeOfTrimName} {l.ListNumber}").Single());
            // ListNumberId selects R66-1. Its label joins the group's size, unit, pantone and
            // ordered quantity.
            var onList = new Receiving.ForTrimLabel.DataSource { CompanyId = 715, WarehouseLocationId = binA.WarehouseLocationId, ListNumberId = labels.ListNumberId }.PrepairAndGet();
            Assert.Equal("QR66-1 LIST-66 S66 PCS66 P66 100", onList.Select(l => $"{l.IdQRCode} {l.ListNumber} {l.SizeCode} {l.UnitCode} {l.Pantone} {l.TotalOrderQty:0}").Single());
            // Without a bin there is nothing to label.
            Assert.Empty(new Receiving.ForTrimLabel.DataSource { CompanyId = 715, ListNumberId = labels.ListNumberId }.PrepairAndGet());

            // With UpdateLocation only R66-4 and R66-1, the two stocked into bin A, come back.
            // Without it all four receivings of the customer do.
            var movable = new Receiving.ForUpdateLocation.DataSource { CompanyId = 715, CustomerPartnerId = names.Customer.PartnerId, UpdateLocation = true }.PrepairAndGet();
            Assert.Equal(new[] { "QR66-4 MT66b A-66 ", "QR66-1 MT66 A-66 LIST-66" }, movable.Select(r => $"{r.IdQRCode} {r.IPOTrimMasterCode} {r.WarehouseLocationName} {r.ListNumber}"));
            Assert.Equal(4, new Receiving.ForUpdateLocation.DataSource { CompanyId = 715, CustomerPartnerId = names.Customer.PartnerId }.PrepairAndGet().Count);
        }

        [Fact]
        public void Trim_inspection_setup_and_a_receivings_results_are_read()
        {
            var names = new Names(716, "67");
            // aql gets three quantity ranges and a sample size per kind; bare gets neither.
            var aql = Insert(new AQL { CompanyId = 716, Name = "AQL 2.5" });
            var bare = Insert(new AQL { CompanyId = 716, Name = "AQL 4.0" });
            var noName = Assert.Throws<Core.Exceptions.ValidatorException>(() => Insert(new AQL { CompanyId = 716 }));
            Assert.Equal("Name", noName.PropertyName);
            // Each tuple is (from quantity, to quantity, sample size, fail at or above). A to
            // quantity of null leaves the last range open: 2-8 samples 2, 9-15 samples 3, 16 and
            // up samples 5.
            var ranges = new (int, int?, decimal, int)[] { (2, 8, 2m, 1), (9, 15, 3m, 1), (16, null, 5m, 2) }
                .Select(r => Insert(new AQL.AQLDetail { AqlId = aql.AqlId, FromQty = r.Item1, ToQty = r.Item2, SampleSize = r.Item3, FailGreaterThanOrEqual = r.Item4 })).ToList();

            Assert.Equal(3, new AQL.AQLDetail().GetDetails(aql.AqlId).Count);
            // A quantity of 12 falls in 9-15, so the sample is 3. A quantity of 5000 falls in the
            // open range from 16, so the sample is 5.
            Assert.Equal(3m, new AQL.AQLDetail.DataSourceAqlDetail { AqlId = aql.AqlId, TotalOrderQty = 12m }.PrepairAndGet().Single().SampleSize);
            Assert.Equal(5m, new AQL.AQLDetail.DataSourceAqlDetail { AqlId = aql.AqlId, TotalOrderQty = 5000m }.PrepairAndGet().Single().SampleSize);
            // An AQL is flagged while an active kind of trim of its company has no sample size under it; another
            // company's kinds do not count.
            new Names(717, "67");
            // Gives aql a sample size of 2 for each active kind of company 716, covering them all.
            foreach (var kind in new KindOfTrim.DataSource { CompanyId = 716, IsActivate = true }.PrepairAndGet())
            {
                Insert(new AQL.AQLSampleSize { AqlId = aql.AqlId, KindOfTrimId = kind.KindOfTrimId, IsAqlSample = true, SampleSize = 2m });
            }

            // bare, with no sample sizes, reads true. aql, covered for each active kind, reads
            // null rather than false.
            Assert.Equal(new bool?[] { true, null }, new AQL.DataSource { CompanyId = 716, Activated = true }.PrepairAndGet().Select(a => a.IsShowAlert));
            // The sample size joins its kind's name.
            Assert.Equal("Button 67", new AQL.AQLSampleSize.DataSourceSampleSize { AqlId = aql.AqlId, KindOfTrimId = names.Kind.KindOfTrimId }.PrepairAndGet().Single().KindOfTrimName);

            // Inserts a station of company 716 with a type and group. change sets the
            // group-specific field before insert.
            TrimInspectionStation Station(StationType type, StationGroup group, Action<TrimInspectionStation> change = null)
            {
                var station = new TrimInspectionStation { CompanyId = 716, StationType = type, StationGroup = group };
                change?.Invoke(station);
                return Insert(station);
            }

            // The AQL-group station points at aql through AqlSampleSizeId. The standard group
            // takes a percent instead.
            var physical = Station(StationType.PHYSICAL_INSPECTION, StationGroup.AQL, st => st.AqlSampleSizeId = aql.AqlId);
            var metal = Station(StationType.METAL_DETECTION_INSPECTION, StationGroup.STANDARD, st => st.StandardPercent = 10m);
            var testing = Station(StationType.TESTING_FOR_TRIM, StationGroup.SAMPLE_SIZE);
            // A station of Unknown type is refused on StationType.
            Assert.Equal("StationType", Assert.Throws<Core.Exceptions.ValidatorException>(() => Station(StationType.Unknown, StationGroup.AQL)).PropertyName);
            // Stations come the latest first. Only the AQL station shows an AQL name; the others
            // end in a space.
            Assert.Equal(new[] { "Testing for trims Sample Size ", "Metal detection inspection Standard ", "Physical inspection AQL AQL 2.5" },
                new TrimInspectionStation.Query { CompanyId = 716 }.PrepairAndGet().Select(st => $"{st.StationTypeName} {st.StationGroupName} {st.AqlSampleSizeName}"));
            Assert.Equal(metal.Key, new TrimInspectionStation.Query { CompanyId = 716, StationType = StationType.METAL_DETECTION_INSPECTION }.PrepairAndGet().Single().Key);

            // Inserts a criterion of a type at a station, active unless told otherwise.
            TrimInspectionCriteria Criterion(TrimInspectionType type, TrimInspectionStation station, bool active = true) => Insert(new TrimInspectionCriteria
            {
                CompanyId = 716, TrimInspectionType = type, InspectionStationId = station.InspectionStationId, Activated = active,
            });
            var color = Criterion(TrimInspectionType.Color, physical);
            var measurement = Criterion(TrimInspectionType.Measurement, physical);
            var metalCheck = Criterion(TrimInspectionType.MetalDetectionInspection, metal);
            // Inactive, so the Activated filter drops it while the Types filter still returns it.
            var printing = Criterion(TrimInspectionType.Printing, testing, false);
            // Activated together with the physical station type gives the two physical criteria,
            // the later first.
            Assert.Equal(new[] { "Measurement Physical inspection", "Color Physical inspection" }, new TrimInspectionCriteria.Query { CompanyId = 716, Activated = true, StationType = StationType.PHYSICAL_INSPECTION }
                .PrepairAndGet().Select(c => $"{c.TrimInspectionTypeName} {c.InspectionStationName}"));
            Assert.Equal(new[] { printing.Key, color.Key }, new TrimInspectionCriteria.Query
            {
                CompanyId = 716, Types = new List<TrimInspectionType> { TrimInspectionType.Printing, TrimInspectionType.Color },
            }.PrepairAndGet().Select(c => c.Key));

            // A detail hangs under a criterion through TrimInspectionId. The Color type filter
            // below finds Shade alone.
            var shade = Insert(new TrimInspectionDetail { CompanyId = 716, TrimInspectionId = color.InspectionCriteriaId, Name = "Shade", Activated = true });
            var detector = Insert(new TrimInspectionDetail { CompanyId = 716, TrimInspectionId = metalCheck.InspectionCriteriaId, Name = "Needle detector", Activated = true });
            Assert.Equal("Shade Color", new TrimInspectionDetail.Query { CompanyId = 716, TrimInspectionType = TrimInspectionType.Color }.PrepairAndGet().Select(d => $"{d.Name} {d.TrimInspectionTypeName}").Single());

            // MX67 applies to all types of the kind and shows "ALL". MX67b names the Snap type and
            // gets no details.
            var matrix = Insert(new TrimInspectionMatrix { CompanyId = 716, Code = "MX67", KindOfTrimId = names.Kind.KindOfTrimId, TrimTypeApplyAll = true });
            Insert(new TrimInspectionMatrix { CompanyId = 716, Code = "MX67b", KindOfTrimId = names.Kind.KindOfTrimId, TypeOfTrimId = names.Type.TypeOfTrimId });
            // Measurement is stored unchecked, so MX67 reads False for it. Staining gets no detail
            // and reads empty.
            foreach (var (criterion, check) in new[] { (color, true), (measurement, false), (metalCheck, true) })
            {
                Insert(new TrimInspectionMatrix.Detail { TrimInspectionMatrixId = matrix.TrimInspectionMatrixId, InspectionCriteriaId = criterion.InspectionCriteriaId, IsChecked = check });
            }

            // The checks of a matrix come from its details; a check without a detail stays unset.
            Assert.Equal(new[] { "MX67b Snap 67    ", "MX67 ALL True False True " }, new TrimInspectionMatrix.DataSource { CompanyId = 716, KindOfTrimId = names.Kind.KindOfTrimId }
                .PrepairAndGet().Select(m => $"{m.Code} {m.TypeOfTrimNameDisplay} {m.Color} {m.Measurement} {m.MetalDetectionInspection} {m.Staining}"));
            // NotEqualTrimInspectionMatrixId leaves out MX67, so MX67b remains.
            Assert.Equal("MX67b", new TrimInspectionMatrix.DataSource { CompanyId = 716, NotEqualTrimInspectionMatrixId = matrix.TrimInspectionMatrixId }.PrepairAndGet().Single().Code);
            // Details come the latest first, each with its criterion's type name, station name and
            // station group.
            Assert.Equal(new[] { "Metal Detection Inspection Metal detection inspection STANDARD", "Measurement Physical inspection AQL", "Color Physical inspection AQL" },
                new TrimInspectionMatrix.Detail().GetDetails(matrix.TrimInspectionMatrixId).Select(d => $"{d.TrimInspectionTypeName} {d.InspectionStationName} {d.StationGroup}"));

            // A receiving's results: physical and quality checks by criterion, metal detection and printing by the standard's detail.
            var master = Master(716, "MT67", names, IpoTrimMasterStatus.PurchManagerApproved);
            // The group picks the 9-15 range, the middle of the three, as its physical sample.
            var group = Group(master, "G67", names, g => g.Physical_AQLDetailId = ranges[1].AqlDetailId);
            var receiving = Insert(new Receiving { CompanyId = 716, IPOTrimMasterGroupId = group.IPOTrimMasterGroupId, IPOTrimMasterId = master.IPOTrimMasterId, RequestCode = "R67" });
            // A second receiving on the same group. Its color result must not show under R67.
            var other = Insert(new Receiving { CompanyId = 716, IPOTrimMasterGroupId = group.IPOTrimMasterGroupId, IPOTrimMasterId = master.IPOTrimMasterId, RequestCode = "R67b" });
            var id = receiving.IPOTrimMasterGroupReceivingId;
            // The physical sample size the receiving's group chose.
            var chosen = new Receiving.DataSource { CompanyId = 716, IPOTrimMasterGroupReceivingId = id }.PrepairAndGet().Single().Physical_AQLDetailId.Value;
            // The chosen 9-15 range samples 3.
            Assert.Equal(3m, new AQL.AQLDetail { AqlDetailId = chosen }.GetOneByKey().SampleSize);
            var grade = Insert(new GrayScale { CompanyId = 716, GrayScaleName = "4-5", DisplayOrder = 1 });
            // A quality-agreement standard line ties a criterion to one of its details. Metal
            // detection and printing results read their detail name through it.
            TrimQualityAgreementStandardDetail Standard(TrimInspectionCriteria criterion, TrimInspectionDetail detail) => Insert(new TrimQualityAgreementStandardDetail
            {
                CompanyId = 716, InspectionCriteriaId = criterion.InspectionCriteriaId, UnitOfMeasurementId = 1, DetailId = detail.TrimInspectionDetailId,
            });
            var shadeStandard = Standard(color, shade);
            var detectorStandard = Standard(metalCheck, detector);

            var colorCheck = Insert(new IpoTrimMasterGroupReceivingInspectionPhysicalDetail { IPOTrimMasterGroupReceivingId = id, TrimQualityAgreementStandardDetailId = shadeStandard.TrimQualityAgreementStandardDetailId, TrimInspectionType = TrimInspectionType.Color, Result = true });
            // A failed measurement carries fail quantity 3 and a reason. Rows come the later
            // first, and a passed check with no fail quantity prints nothing there.
            Insert(new IpoTrimMasterGroupReceivingInspectionPhysicalDetail { IPOTrimMasterGroupReceivingId = id, TrimInspectionType = TrimInspectionType.Measurement, Result = false, FailQty = 3m, FailReason = "Too short" });
            Insert(new IpoTrimMasterGroupReceivingInspectionPhysicalDetail { IPOTrimMasterGroupReceivingId = other.IPOTrimMasterGroupReceivingId, TrimInspectionType = TrimInspectionType.Color, Result = true });
            Assert.Equal(new[] { "Measurement False 3", "Color True " }, new IpoTrimMasterGroupReceivingInspectionPhysicalDetail.DataSource { IPOTrimMasterGroupReceivingId = id }
                .PrepairAndGet().Select(d => $"{d.TrimInspectionTypeName} {d.Result} {d.FailQty:0}"));
            // A gray-scale grade hangs under the color check through its Key. It is read back by
            // receiving id with the grade name joined.
            Insert(new IpoTrimMasterGroupReceivingInspectionPhysicalDetailGrayScale { IPOTrimMasterGroupReceivingId = id, IPOTrimMasterGroupReceivingInspectionPhysicalDetailId = colorCheck.Key, GrayScaleId = grade.GrayScaleId, CheckQty = 5m, Result = true });
            Assert.Equal("4-5 5", new IpoTrimMasterGroupReceivingInspectionPhysicalDetailGrayScale().GetDetails(id).Select(g => $"{g.GrayScaleName} {g.CheckQty:0}").Single());

            // A fail reason of 501 characters is refused on FailReason.
            var tooLong = Assert.Throws<Core.Exceptions.ValidatorException>(() => Insert(new IpoTrimMasterGroupReceivingInspectionMetalDetectionDetail { IPOTrimMasterGroupReceivingId = id, FailReason = new string('x', 501) }));
            Assert.Equal("FailReason", tooLong.PropertyName);
            Insert(new IpoTrimMasterGroupReceivingInspectionMetalDetectionDetail { IPOTrimMasterGroupReceivingId = id, TrimQualityAgreementStandardDetailId = detectorStandard.TrimQualityAgreementStandardDetailId, Result = false, FailQty = 1m, FailReason = "Needle found" });
            Assert.Equal("Needle detector False Needle found", new IpoTrimMasterGroupReceivingInspectionMetalDetectionDetail.DataSource { IPOTrimMasterGroupReceivingId = id }.PrepairAndGet()
                .Select(d => $"{d.Name} {d.Result} {d.FailReason}").Single());

            // The printing result reads the name Shade through the shade standard.
            var print = Insert(new IpoTrimMasterGroupReceivingInspectionTestingPrintingDetail { IPOTrimMasterGroupReceivingId = id, TrimQualityAgreementStandardDetailId = shadeStandard.TrimQualityAgreementStandardDetailId, Result = true, IsCheckByGrayScale = true });
            Assert.Equal("Shade True", new IpoTrimMasterGroupReceivingInspectionTestingPrintingDetail.DataSource { IPOTrimMasterGroupReceivingId = id }.PrepairAndGet().Select(d => $"{d.Name} {d.IsCheckByGrayScale}").Single());
            Insert(new IpoTrimMasterGroupReceivingInspectionTestingPrintingDetailGrayScale { IPOTrimMasterGroupReceivingId = id, IPOTrimMasterGroupReceivingInspectionTestingPrintingDetailId = print.Key, GrayScaleId = grade.GrayScaleId, Result = true });
            Assert.Equal("4-5", new IpoTrimMasterGroupReceivingInspectionTestingPrintingDetailGrayScale().GetDetails(id).Single().GrayScaleName);

            // A quality result by criterion type, with a gray-scale note under it.
            var quality = Insert(new IpoTrimMasterGroupReceivingInspectionTestingQualityDetail { IPOTrimMasterGroupReceivingId = id, TrimInspectionType = TrimInspectionType.MaterialQuality, Result = true });
            Assert.Equal("Material Quality", new IpoTrimMasterGroupReceivingInspectionTestingQualityDetail.DataSource { IPOTrimMasterGroupReceivingId = id }.PrepairAndGet().Single().TrimInspectionTypeName);
            Insert(new IpoTrimMasterGroupReceivingInspectionTestingQualityDetailGrayScale { IPOTrimMasterGroupReceivingId = id, IPOTrimMasterGroupReceivingInspectionTestingQualityDetailId = quality.Key, GrayScaleId = grade.GrayScaleId, Note = "Even" });
            Assert.Equal("4-5 Even", new IpoTrimMasterGroupReceivingInspectionTestingQualityDetailGrayScale().GetDetails(id).Select(g => $"{g.GrayScaleName} {g.Note}").Single());
        }

        [Fact]
        public void Files_attached_to_trim_lines_are_found_by_line_group_and_detail()
        {
            var names = new Names(717, "68");
            var master = Master(717, "MT68", names, IpoTrimMasterStatus.Draft);
            var group = Group(master, "G68", names);
            // A group with no details or attachments, whose flag must come out false.
            var bare = Group(master, "G68b", names);
            // Three lines, of which only the first two become details of G68. The file of the
            // third line therefore stays out of every group query.
            var lines = new[] { "T68-1", "T68-2", "T68-3" }.Select(code => Insert(new IpoTrimItem { CompanyId = 717, IPOTrimItemCode = code, IPOTrimStatus = IpoTrimStatus.Combined })).ToList();
            var details = lines.Take(2).Select(line => Insert(new IpoTrimMasterGroupDetail
            {
                CompanyId = 717, IPOTrimMasterId = master.IPOTrimMasterId, IPOTrimMasterGroupId = group.IPOTrimMasterGroupId, IPOTrimItemId = line.IPOTrimItemId, IPOTrimItemCode = line.IPOTrimItemCode,
            })).ToList();
            // Inserts a file attached to a line. Its path is made from the file name.
            IpoTrimItemFileAttachment Attach(IpoTrimItem line, string file) => Insert(new IpoTrimItemFileAttachment { CompanyId = 717, IPOTrimItemId = line.IPOTrimItemId, FileName = file, FilePath = "/files/" + file });
            var spec = Attach(lines[0], "spec.pdf");
            var photo = Attach(lines[0], "photo.jpg");
            var artwork = Attach(lines[1], "artwork.ai");
            Attach(lines[2], "other.pdf");
            // A file is stored by its path.
            var noPath = Assert.Throws<Core.Exceptions.ValidatorException>(() => Insert(new IpoTrimItemFileAttachment { CompanyId = 717, IPOTrimItemId = lines[0].IPOTrimItemId, FileName = "empty.pdf" }));
            Assert.Equal("FilePath", noPath.PropertyName);
            // Links each file to the detail of its own line: two to the first detail, one to the
            // second.
            foreach (var (file, detail) in new[] { (spec, details[0]), (photo, details[0]), (artwork, details[1]) })
            {
                Insert(new IpoTrimMasterGroupDetailFileAttachment
                {
                    IPOTrimItemFileAttachmentId = file.IPOTrimItemFileAttachmentId, IPOTrimMasterGroupDetailId = detail.IPOTrimMasterGroupDetailId, IPOTrimItemId = detail.IPOTrimItemId,
                    IPOTrimMasterGroupId = group.IPOTrimMasterGroupId,
                });
            }

            // The files of a line come the later first, with the line code joined in.
            Assert.Equal(new[] { "T68-1 photo.jpg", "T68-1 spec.pdf" }, new IpoTrimItemFileAttachment.Query { IPOTrimItemId = lines[0].IPOTrimItemId }.PrepairAndGet().Select(f => $"{f.IPOTrimItemCode} {f.FileName}"));
            // The group query returns the three files linked to its details, but not other.pdf.
            Assert.Equal(new[] { "artwork.ai", "photo.jpg", "spec.pdf" }, new IpoTrimItemFileAttachment.Query { IPOTrimMasterGroupId = group.IPOTrimMasterGroupId }.PrepairAndGet().Select(f => f.FileName));
            Assert.Equal("artwork.ai", new IpoTrimItemFileAttachment.Query { IPOTrimMasterGroupDetailId = details[1].IPOTrimMasterGroupDetailId }.PrepairAndGet().Single().FileName);
            // Line ids pick files attached directly to those lines: three across the first two.
            Assert.Equal(3, new IpoTrimItemFileAttachment.DataSource { IPOTrimItemIds = lines.Take(2).Select(l => l.IPOTrimItemId).ToList() }.PrepairAndGet().Count);
            // The link rows of the first detail, the later first.
            Assert.Equal(new[] { photo.IPOTrimItemFileAttachmentId, spec.IPOTrimItemFileAttachmentId }, new IpoTrimMasterGroupDetailFileAttachment.Query { IPOTrimMasterGroupDetailId = details[0].IPOTrimMasterGroupDetailId }
                .PrepairAndGet().Select(f => f.IPOTrimItemFileAttachmentId));

            // The group's flag follows its attachment rows.
            IpoTrimMasterGroup.UpdateInfo.UpdateHasFileAttachmentOf(group.IPOTrimMasterGroupId).Exe();
            IpoTrimMasterGroup.UpdateInfo.UpdateHasFileAttachmentOf(bare.IPOTrimMasterGroupId).Exe();
            Assert.Equal(new[] { false, true }, new IpoTrimMasterGroup.Query { IPOTrimMasterId = master.IPOTrimMasterId }.PrepairAndGet().Select(g => g.Has_FileAttachment));
        }

        /// <summary>
        /// Re-reads each line by key in the order given, so assertions see stored values rather
        /// than the objects inserted.
        /// </summary>
        private static List<IpoTrimItem> Lines(params IpoTrimItem[] lines)
        {
            return lines.Select(l => new IpoTrimItem { IPOTrimItemId = l.IPOTrimItemId }.GetOneByKey()).ToList();
        }

        /// <summary>
        /// Formats the stored code, shade band, lab dip id and ref id. An unset text shows empty
        /// and an unset id shows 0.
        /// </summary>
        private static string Labdip(IpoTrimItem line)
        {
            var read = Lines(line).Single();
            return $"{read.LDCode} {read.LDShadeband} {read.StyleTrimLabDipId} {read.Ref_StyleFabricLabDipId}";
        }
    }
}
