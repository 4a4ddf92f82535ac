using System.Data;
using System.Linq;
using Core.Business.Entities;
using Core.Business.Entities.ERP.Mockups;
using Core.DataBase.ADOProvider;
using Xunit;

namespace Core.Tests.Erp
{
    public class MockupSectionTests
    {
        /// <summary>Job 69: the sections offered for a mockup follow how many details it already has.</summary>
        [Fact]
        public void GetForMockup_offers_sections_by_the_count_of_existing_details()
        {
            Assert.Equal(new[] { MockupSection.OrderQuantity }, Offered(7));
            Assert.Equal(new[] { MockupSection.Fabric }, Offered(7, MockupSection.OrderQuantity));
            Assert.Equal(new[] { MockupSection.Trim }, Offered(7, MockupSection.OrderQuantity, MockupSection.Fabric));

            var open = new[] { MockupSection.Unknown, MockupSection.Printing, MockupSection.OutSource, MockupSection.EMB, MockupSection.Dyewash };
            Assert.Equal(open.Concat(new[] { MockupSection.CMP, MockupSection.POM }).ToArray(),
                Offered(7, MockupSection.OrderQuantity, MockupSection.Fabric, MockupSection.Trim));
            // CMP and POM can each be added once only.
            Assert.Equal(open.Concat(new[] { MockupSection.POM }).ToArray(),
                Offered(7, MockupSection.OrderQuantity, MockupSection.Fabric, MockupSection.Trim, MockupSection.CMP));
            Assert.Equal(open,
                Offered(7, MockupSection.OrderQuantity, MockupSection.Fabric, MockupSection.Trim, MockupSection.POM, MockupSection.CMP));
        }

        private static MockupSection[] Offered(int mockupId, params MockupSection[] details)
        {
            var rows = new DataTable();
            rows.Columns.Add("MockupId", typeof(int));
            rows.Columns.Add("MockupSection", typeof(byte));
            foreach (var section in details)
            {
                rows.Rows.Add(mockupId, (byte)section);
            }

            // GetForMockup reads through ModelBase<User.Db>.Inst, which is given the stand-in for the call.
            var db = new DataBaseStandIn(rows);
            var inst = ModelBase<User.Db>.Inst;
            inst.SetDataBaseService(db);
            try
            {
                var offered = MockupSectionExtension.GetForMockup(mockupId).ToArray();
                // The details read are those of this mockup, and nothing is written.
                Assert.Contains("e.MockupId = " + mockupId, db.Commands[0].CommandText);
                Assert.All(db.Commands, c => Assert.StartsWith("SELECT", c.CommandText));
                return offered;
            }
            finally
            {
                inst.SetDataBaseService(null);
            }
        }
    }
}
