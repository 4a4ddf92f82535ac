using System;
using System.Collections.Generic;
using System.Linq;
using Core.Business.Entities.Acc.Enum;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.Inspections;
using Core.Business.Entities.ERP.IPO;
using Core.Business.Entities.ERP.PO;
using Core.Exceptions;
using Xunit;

namespace Core.Tests.Database
{
    /// <summary>Jobs 56–58: fabric receiving, inspection requests and lots, and a lot's verdict, through MainDb.</summary>
    [Collection("Database")]
    public class ReceivingInspectionTests
    {
        /// <summary>
        /// Job 56: a group's receiving lots with their unit and shipping-sample request, the warehouse receipt of the
        /// pending lots, a lot's weight from its rolls, roll selection and the rolls ready for inspection; locations and
        /// revised stock-in dates by lot and group.
        /// </summary>
        [Fact]
        public void Receiving_lots_are_received_weighed_and_their_rolls_selected()
        {
            const int company = 660;
            var group = Group(company, "M60");
            var other = Group(company, "M60X");
            var unit = new Unit { CompanyId = company, Code = "ROLL60", Name = "Roll", UnitType = Unit.Type.Length, NumberType = Unit.Number.Numeric };
            unit.Insert();
            var request = new ShippingSampleRequest { CompanyId = company, IPOFabricMasterGroupId = group, ShippingSampleRequestCode = "SS60", LDType = LDType.DARK };
            request.Insert();
            var sample = new ShippingSampleRequestDetail { ShippingSampleRequestId = request.ShippingSampleRequestId, IPOFabricMasterGroupId = group, LOT = "L1" };
            sample.Insert();
            var fromSample = Receiving(company, group, "L1", r => { r.ObjectId = sample.ShippingSampleRequestDetailId; r.UnitIdReceived = unit.UnitId; });
            var received = Receiving(company, group, "L2", r => { r.WHReceived = true; r.UnitIdReceived = unit.UnitId; });
            var elsewhere = Receiving(company, other, "L3", null);
            Assert.Equal("LOT", Assert.Throws<ValidatorException>(() => Receiving(company, group, null, null)).PropertyName);

            var lots = new IpoFabricMasterGroupReceiving.Query { IPOFabricMasterGroupId = group }.PrepairAndGet();
            Assert.Equal(new[] { received, fromSample }, lots.Select(l => l.IPOFabricMasterGroupReceivingId));
            Assert.All(lots, l => Assert.Equal("ROLL60", l.UnitNameReceived));
            var forInspection = new IpoFabricMasterGroupReceiving.QueryForInspection { IPOFabricMasterGroupId = group }.PrepairAndGet();
            Assert.Equal(new[] { (LDType.Unknown, 0), (LDType.DARK, request.ShippingSampleRequestId) }, forInspection.Select(l => (l.LDType, l.ShippingSampleRequestId)));

            IpoFabricMasterGroupReceiving.UpdateReceiving.With(group).Exe();
            var after = new IpoFabricMasterGroupReceiving.Query { IPOFabricMasterGroupReceivingIds = new List<int> { fromSample, received, elsewhere } }.PrepairAndGet();
            Assert.Equal(new[] { true, true, false }, after.OrderBy(l => l.LOT).Select(l => l.WHReceived));
            Assert.Equal(new[] { true, false, false }, after.OrderBy(l => l.LOT).Select(l => l.ReceivedDate.HasValue));

            var roll1 = Roll(fromSample, 1, 10.5m, null);
            var roll2 = Roll(fromSample, 2, 4.5m, r => r.SentQA = true);
            var roll3 = Roll(received, 1, null, null);
            Assert.Equal("Width", Assert.Throws<ValidatorException>(() => Roll(received, 2, 1m, r => r.Width = -1)).PropertyName);
            IpoFabricMasterGroupReceiving.UpdateInfo.SetSumWeight(fromSample).Exe();
            IpoFabricMasterGroupReceiving.UpdateInfo.SetSumWeight(received).Exe();
            Assert.Equal(new decimal?[] { 15m, null }, new IpoFabricMasterGroupReceiving.Query { IPOFabricMasterGroupId = group }.PrepairAndGet().OrderBy(l => l.LOT).Select(l => l.Weight));

            IpoFabricMasterGroupReceivingDetail.UpdateSelected.With(fromSample, true).Exe();
            IpoFabricMasterGroupReceivingDetail.UpdateSelected.With(received, true).Exe();
            Assert.Equal(new[] { true, false, true }, new IpoFabricMasterGroupReceivingDetail.DataSource { IPOFabricMasterGroupId = group, FieldOrder = "IPOFabricMasterGroupReceivingDetailId", Dir = "asc" }.PrepairAndGet().Select(r => r.Selected));
            var ready = new IpoFabricMasterGroupReceivingDetail.DataSource { IPOFabricMasterGroupId = group, CanSendInspection = true };
            Assert.Equal(new[] { roll3, roll1 }, ready.PrepairAndGet().Select(r => r.IPOFabricMasterGroupReceivingDetailId));
            Assert.Contains("r.WHReceived = 1", ready.SqlQuery);
            Assert.Equal(new[] { roll1 }, new IpoFabricMasterGroupReceivingDetail.DataSource { IPOFabricMasterGroupId = group, CanSendInspection = true, ExcludeIPOFabricMasterGroupReceivingDetailId = roll3 }.PrepairAndGet().Select(r => r.IPOFabricMasterGroupReceivingDetailId));
            Assert.Equal(new[] { roll2, roll1 }, new IpoFabricMasterGroupReceivingDetail.Query { IPOFabricMasterGroupReceivingId = fromSample }.PrepairAndGet().Select(r => r.IPOFabricMasterGroupReceivingDetailId));

            foreach (var (lot, bin) in new[] { (fromSample, "A-01"), (fromSample, "A-02"), (received, "B-01") })
            {
                new IpoFabricMasterGroupReceivingLocation { IPOFabricMasterGroupReceivingId = lot, IPOFabricMasterGroupId = group, WarehouseLocationId = 1, BinCode = bin }.Insert();
            }

            Assert.Equal(new[] { "A-01", "A-02" }, new IpoFabricMasterGroupReceivingLocation.DataSource { IPOFabricMasterGroupReceivingId = fromSample }.PrepairAndGet().Select(l => l.BinCode).OrderBy(b => b));
            Assert.Equal(3, new IpoFabricMasterGroupReceivingLocation.DataSource { IPOFabricMasterGroupId = group }.PrepairAndGet().Count);
            new IpoFabricMasterGroupRevisedStockinDateHistory { IPOFabricMasterGroupId = group, RevisedStockinDate = new DateTime(2026, 5, 1), RevisedDate = DateTime.Now }.Insert();
            new IpoFabricMasterGroupRevisedStockinDateHistory { IPOFabricMasterGroupId = group, RevisedStockinDate = new DateTime(2026, 6, 1), RevisedDate = DateTime.Now }.Insert();
            new IpoFabricMasterGroupRevisedStockinDateHistory { IPOFabricMasterGroupId = other, RevisedStockinDate = new DateTime(2026, 7, 1), RevisedDate = DateTime.Now }.Insert();
            Assert.Equal(new DateTime?[] { new DateTime(2026, 6, 1), new DateTime(2026, 5, 1) }, new IpoFabricMasterGroupRevisedStockinDateHistory.DataSource { IPOFabricMasterGroupId = group }.PrepairAndGet().Select(h => h.RevisedStockinDate));
        }

        private static int Group(int company, string masterCode)
        {
            var master = new IpoFabricMaster { CompanyId = company, IPOFabricMasterCode = masterCode, WorkType = WorkTypes.Bulk };
            master.Insert();
            var group = new IpoFabricMasterGroup { IPOFabricMasterId = master.IPOFabricMasterId, FabricSupplierCode = "FS-" + masterCode, LDCode = "LD-" + masterCode, LDShadeband = "A" };
            group.Insert();
            return group.IPOFabricMasterGroupId;
        }

        private static int Receiving(int company, int group, string lot, Action<IpoFabricMasterGroupReceiving> set)
        {
            var receiving = new IpoFabricMasterGroupReceiving { CompanyId = company, IPOFabricMasterGroupId = group, LOT = lot };
            set?.Invoke(receiving);
            receiving.Insert();
            return receiving.IPOFabricMasterGroupReceivingId;
        }

        private static int Roll(int receiving, int stt, decimal? weight, Action<IpoFabricMasterGroupReceivingDetail> set)
        {
            var roll = new IpoFabricMasterGroupReceivingDetail { IPOFabricMasterGroupReceivingId = receiving, RollStt = stt, RollCode = $"R{receiving}-{stt}", Weight = weight };
            set?.Invoke(roll);
            roll.Insert();
            return roll.IPOFabricMasterGroupReceivingDetailId;
        }
    }
}
