using System;
using System.Collections.Generic;
using System.Linq;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.CuttingDockets;
using Core.Business.Entities.ERP.PO;
using Core.Exceptions;
using Core.Utility;
using Xunit;

namespace Core.Tests.Database
{
    /// <summary>Jobs 73–75: cutting dockets, warehouse masters and stock documents, QA-lab standards, through MainDb against the SQL Server replacement.</summary>
    [Collection("Database")]
    public class CuttingWarehouseTests
    {
        [Fact]
        public void Cutting_dockets_are_counted_by_state_for_a_work_type_and_a_user()
        {
            // Company 873 is this test's own: the counts take every docket of a company.
            var bulk = NewOrder(873, WorkTypes.Bulk);
            var sample = NewOrder(873, WorkTypes.Sample);
            var style = new PurchaseOrder.Style { CompanyId = 873, PurchaseOrderId = bulk.PurchaseOrderId, StyleNoInternal = "ST-873" };
            style.Insert();
            CuttingDocket Docket(PurchaseOrder order, CuttingDocket.FlowAction action, int user, int company = 873)
            {
                var docket = new CuttingDocket
                {
                    CompanyId = company, Code = "CD-" + action, PurchaseOrderId = order.PurchaseOrderId, StyleId = style.StyleId, ContactTo = "Cutting room", CreatedByUserId = 8731,
                };
                docket.Insert();
                // The flow action moves the docket to its state; who acted is written with it.
                docket.State = EnumHelper<CuttingDocket.FlowAction, CuttingDocket.FlowActionAttribute>.Inst.GetAttribute(action).ChangeToState;
                docket.SentTechnicalBy = action == CuttingDocket.FlowAction.SendToTech ? user : 0;
                docket.TechnicalReceivedBy = action == CuttingDocket.FlowAction.Approved ? user : 0;
                docket.SentMerDate = action == CuttingDocket.FlowAction.Approved ? new DateTime(2025, 5, 2) : (DateTime?)null;
                docket.Update("State", "SentTechnicalBy", "TechnicalReceivedBy", "SentMerDate");
                return docket;
            }

            Docket(bulk, CuttingDocket.FlowAction.Create, 0);
            Docket(bulk, CuttingDocket.FlowAction.SendToTech, 8732);
            Docket(bulk, CuttingDocket.FlowAction.SendToTech, 8733);
            var approved = Docket(bulk, CuttingDocket.FlowAction.Approved, 8734);
            Docket(sample, CuttingDocket.FlowAction.SendToTech, 8732);
            Docket(bulk, CuttingDocket.FlowAction.Rejected, 0);
            Docket(bulk, CuttingDocket.FlowAction.SendToTech, 8732, company: 874);

            Assert.Equal(new[] { (CuttingDocketStatus.Draft, 1), (CuttingDocketStatus.Waiting, 2), (CuttingDocketStatus.Approved, 1), (CuttingDocketStatus.Reject, 1) },
                Counts(WorkTypes.Bulk, 0));
            Assert.Equal(new[] { (CuttingDocketStatus.Draft, 1), (CuttingDocketStatus.Waiting, 3), (CuttingDocketStatus.Approved, 1), (CuttingDocketStatus.Reject, 1) },
                Counts(WorkTypes.Unknown, 0));
            // A user's dockets: those they sent or received; the creator of all counts all.
            Assert.Equal(new[] { (CuttingDocketStatus.Waiting, 1) }, Counts(WorkTypes.Bulk, 8732));
            Assert.Equal(new[] { (CuttingDocketStatus.Approved, 1) }, Counts(WorkTypes.Bulk, 8734));
            Assert.Equal(5, Counts(WorkTypes.Bulk, 8731).Sum(c => c.Item2));

            // The style's dockets for the process view, with their states and the date sent back.
            var forProcess = new CuttingDocket.ForProcess.DataSource { StyleId = style.StyleId }.PrepairAndGet();
            Assert.Equal(7, forProcess.Count);
            Assert.Equal((CuttingDocketStatus.Approved, new DateTime(2025, 5, 2)),
                forProcess.Where(d => d.CuttingDocketId == approved.CuttingDocketId).Select(d => (d.State, d.SentMerDate.Value)).Single());

            // A docket without whom to contact is refused.
            Assert.Throws<ValidatorException>(() => new CuttingDocket { CompanyId = 873, Code = "CD-X", StyleId = style.StyleId }.Insert());

            (CuttingDocketStatus, int)[] Counts(WorkTypes workType, int user) =>
                CuttingDocket.ForState.Get(873, workType, user).Select(c => (c.State, c.Total)).ToArray();
        }

        [Fact]
        public void Fabrics_of_a_docket_carry_the_names_of_their_style_fabrics()
        {
            var supplier = new Partner { CompanyId = 800, Code = "S873", Name = "Supplier 873" };
            supplier.Insert();
            var fabric = MockupTests.NewFabric("FB-73", MockupTests.NewUnit("KG").UnitId);
            var fabricSupplier = MockupTests.NewFabricSupplier(fabric.FabricId, supplier.PartnerId, "Twill of S873");
            var twill = new Fabric.FabricType { CompanyId = 800, Code = "TW", Name = "Twill 2x1" };
            twill.Insert();
            var nominated = new Fabric.FabricNomination { CompanyId = 800, Code = "N73", Name = "Nominated 73" };
            nominated.Insert();
            var styleFabric = new PurchaseOrder.Style.Fabric
            {
                CompanyId = 800, Name = "Shell", FabricTypeId = twill.FabricTypeId, PartnerId = supplier.PartnerId, FabricId = fabric.FabricId, FabricSupplierId = fabricSupplier.FabricSupplierId,
                CutWidth = 145, ShadeBandName = "SB-1", ColorExt = "Black", HasSubstitute = true,
            };
            styleFabric.Insert();
            var docket = NewDocket();
            var other = NewDocket();
            foreach (var (docketId, styleFabricId, net) in new[] { (docket, styleFabric.StyleFabricId, 120m), (docket, 999999, 30m), (other, styleFabric.StyleFabricId, 50m) })
            {
                new CuttingDocket.Fabric { CompanyId = 800, CuttingDocketId = docketId, StyleFabricId = styleFabricId, FabricNominationId = nominated.FabricNominationId, NET = net, CutWidth = 140 }.Insert();
            }

            // A style fabric no longer there leaves its names empty.
            var fabrics = new CuttingDocket.Fabric().GetDetails(docket).OrderByDescending(f => f.NET).ToList();
            Assert.Equal(new[] { 120m, 30m }, fabrics.Select(f => f.NET.Value));
            var shell = fabrics[0];
            Assert.Equal(("Twill 2x1", "Twill x", "FB-73-S873", "Twill of S873", "KG", "Nominated 73", 145m, "SB-1", "Black", true),
                (shell.FabricTypeName, shell.FabricTypeNameNonDigit, shell.FabricCodeBySupplier, shell.FabricNameOfSupplier, shell.UnitCode, shell.FabricNominationName, shell.CutWidth.Value,
                    shell.ShadeBandName, shell.ColorExt, shell.HasSubstitute));
            Assert.Equal(("", null, "Nominated 73"), (fabrics[1].FabricCodeBySupplier, fabrics[1].FabricTypeName, fabrics[1].FabricNominationName));

            // The fabric card names the fabric by its supplier's code and name.
            Assert.Equal(new[] { "FB-73-S873Twill of S873", "" },
                new CuttingDocket.Fabric.FabricCard().GetDetails(docket).OrderBy(f => f.CuttingDocketFabricId).Select(f => f.FabricCardName));

            // The lots of the docket's fabrics.
            foreach (var (lot, net) in new[] { ("LOT-1", 70m), ("LOT-2", 50m) })
            {
                new CuttingDocket.Fabric.Detail { CompanyId = 800, CuttingDocketId = docket, CuttingDocketFabricId = fabrics[0].CuttingDocketFabricId, Lot = lot, NET = net }.Insert();
            }

            Assert.Equal(new[] { "LOT-1", "LOT-2" }, new CuttingDocket.Fabric.Detail.DataSource { CompanyId = 800, CuttingDocketId = docket, FieldOrder = "Lot" }.PrepairAndGet().Select(d => d.Lot));
        }

        private static int NewDocket()
        {
            var docket = new CuttingDocket { CompanyId = 800, Code = "CD-800", ContactTo = "Cutting room" };
            docket.Insert();
            return docket.CuttingDocketId;
        }

        private static PurchaseOrder NewOrder(int company, WorkTypes workType)
        {
            var customer = new Partner { CompanyId = company, Code = "C" + company, Name = "Customer " + company };
            customer.Insert();
            var order = new PurchaseOrder
            {
                CompanyId = company, Code = "PO-" + company, CFC = "EXT-" + company, PartnerId = customer.PartnerId, SeasonId = 1, WorkType = workType, ReceiveDate = DateTime.Today.AddDays(30),
            };
            order.Insert();
            return order;
        }
    }
}
